/*
 * Starts a window's close animation through the Animator's Close trigger, while DeactiveMe hides
 * the GameObject.
 */
using UnityEngine;

public class MenuWindow : MonoBehaviour {

	public void CloseWindow(){
		gameObject.GetComponent<Animator>().SetTrigger("Close");
	}

	public void DeactiveMe(){	
		gameObject.SetActive (false);
	}
}
