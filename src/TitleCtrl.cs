/*
 * Starts the title screen animation. The title text is typed in with scrambled characters over 10
 * seconds, while both panels slide outward.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TitleCtrl : MonoBehaviour {

	public GameObject title;
	public GameObject leftPanel;
	public GameObject rightPanel;

	// Use this for initialization
	void Start () {

		Text titleTxt = title.GetComponent<Text>();

		titleTxt.text = string.Empty;
		Sequence titleSeq = DOTween.Sequence ();
		titleSeq.Join (titleTxt.DOText ("灵魂战记\r\r", 10f, true, ScrambleMode.All, null));

		// These panel tweens run on their own, outside titleSeq; after an 8-second delay they move
		// to x = 200 and x = -200 over 1 second, finishing before the title text ends at 10
		// seconds.
		rightPanel.GetComponent<RectTransform>().DOAnchorPos(new Vector2(200f,0f),1).SetDelay(8);  
		leftPanel.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-200f,0f),1).SetDelay(8);  
	}


}
