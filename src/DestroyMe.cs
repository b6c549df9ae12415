/*
 * Destroys its own GameObject when Exec is called.
 */
using UnityEngine;

public class DestroyMe : MonoBehaviour {

	public void Exec(){
		Destroy (gameObject);
	}

}
