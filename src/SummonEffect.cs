/*
 * Plays the summon reveal: it hides the characters, may play a particle effect chosen by
 * HireCtrl.instance.mostPotential, then shows the characters again through a DOTween sequence.
 */
using DG.Tweening;
using UnityEngine;

public class SummonEffect : MonoBehaviour {

	public CanvasGroup  characters;
	public ParticleSystem potential23particle;
	public ParticleSystem potential20particle;


	public void Do(){

		characters.alpha = 0;
		int mostPotential = HireCtrl.instance.mostPotential;


		Sequence summon = DOTween.Sequence ();
		// The 23 check comes first, so a potential of 25 plays only the 23 particle and 21 plays
		// the 20 particle; below 20 the sequence holds just the reveal callback.
		if (mostPotential >= 23) {
			print("Potential>=23:"+mostPotential);
			potential23particle.gameObject.SetActive(true);
			// The particle scales to 3 over 5 seconds and is deactivated when done; the reveal
			// callback waits for it.
			summon.Append (potential23particle.transform.DOScale (3f, 5f).OnComplete (() => {
				potential23particle.gameObject.SetActive(false);
			}));

		} else if (mostPotential >= 20) {
			print("Potential>=20:"+mostPotential);
			potential20particle.gameObject.SetActive(true);
			summon.Append (potential20particle.transform.DOScale (3f, 5f).OnComplete (() => {
				potential20particle.gameObject.SetActive(false);
			}));
		}

		summon.AppendCallback (() => {
			characters.alpha = 1;
		});

	}

	public void CancelSummon(){
		// Hides the characters and deactivates this object.
		characters.alpha = 0;
		gameObject.SetActive(false);
	}
}
