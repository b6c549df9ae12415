/*
 * Holds the Text component that shows a notification's message.
 */
using UnityEngine;
using UnityEngine.UI;

public class Nortification : MonoBehaviour {

	public Text description;
}
