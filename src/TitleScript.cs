/*
 * Runs the title screen: it plays music at the saved volume and fades out the intro panel while
 * text tweens run, and GoMenu loads the Camp scene in the background, showing progress dots before
 * it activates the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;


public class TitleScript : MonoBehaviour {

	//anim
	public GameObject leftPanel;
	public GameObject rightPanel;
	public Text sm;
	public Text smjp;
	public Text tapStart;
	public ParticleSystem lightning;

	//loading bar
	public Text loading;
	public AudioSource audioSource;
	public AudioClip button;
	private float bgm;

	// Use this for initialization
	void Start () {

		LoadVolume ();
		audioSource.volume = bgm;
		audioSource.Play ();

        
        
        leftPanel.transform.parent.gameObject.SetActive(true);
		Sequence seqB = DOTween.Sequence ();
		seqB.Append (leftPanel.transform.parent.gameObject.GetComponent<CanvasGroup> ().DOFade (0f, 3f));
		// The smjp tween is joined to this callback at the 3 s mark, so it starts with the
		// lightning, and tapStart is appended after it, starting at 8 s.
		seqB.AppendCallback (() => {
			lightning.gameObject.SetActive(true);});

		seqB.Join (smjp.DOText ("SOUL\r\r\r", 5f, true, ScrambleMode.None, null));
		seqB.Append(tapStart.DOText ("神洛汉化组\r\r\r\r", 5f, true, ScrambleMode.None, null));

	}
	
	public void GoMenu(){
		audioSource.PlayOneShot (button,bgm);
		lightning.gameObject.SetActive (false);
		loading.transform.parent.gameObject.SetActive (true);
		StartCoroutine (AsyncLoad ());
	}

	IEnumerator AsyncLoad(){
		AsyncOperation async = Application.LoadLevelAsync ("Camp");
		// While activation is held, Unity's reported progress stops at 0.9, and that is what ends
		// the loop below.
		async.allowSceneActivation = false;	

		while (async.progress < 0.9f) {
			yield return new WaitForEndOfFrame ();

			// The dots grow with progress, so 0.6 shows "Loading..".
			if(async.progress > 0.7f){
				loading.text = "Loading...";
			}else if(async.progress > 0.5){
				loading.text = "Loading..";
			}else if(async.progress >0.3){
				loading.text = "Loading.";
			}else{
				loading.text = "Loading";
			}
		}

		loading.text = "Loading....";
		async.allowSceneActivation = true;
	}

	private void LoadVolume(){
		string saved = GameDataManager.Read ();
		// With no saved data the volume defaults to 0.8.
		if (saved == null) {
			bgm = 0.8f;
		} else {
			SaveGamedata gameData = GameDataManager.ToObject<SaveGamedata> (saved);
			bgm = gameData.bgm;
		}
	}
}
