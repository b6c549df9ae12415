/*
 * Holds a confirmation dialog's message label and OK button for callers.
 */
using UnityEngine;
using UnityEngine.UI;

public class Confirm : MonoBehaviour {

	public Text description;
	public Button OK;
}
