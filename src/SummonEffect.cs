using DG.Tweening;
using UnityEngine;

public class SummonEffect : MonoBehaviour {

	public CanvasGroup  characters;
	public ParticleSystem potential23particle;
	public ParticleSystem potential20particle;


	public void Do(){

		characters.GetComponent<CanvasGroup>().alpha = 0;
		int PreDate = HireCtrl.instance.mostPotential;


		Sequence summon = DOTween.Sequence ();
		if (PreDate >= 23) {
			print("Potential>=23:"+PreDate);
			potential23particle.gameObject.SetActive(true);
			summon.Append (potential23particle.transform.DOScale (3f, 5f).OnComplete (() => {
				potential23particle.gameObject.SetActive(false);
			}));

		} else if (PreDate >= 20) {
			print("Potential>=20:"+PreDate);
			potential20particle.gameObject.SetActive(true);
			summon.Append (potential20particle.transform.DOScale (3f, 5f).OnComplete (() => {
				potential20particle.gameObject.SetActive(false);
			}));
		}

		summon.AppendCallback (() => {
			characters.GetComponent<CanvasGroup>().alpha = 1;
		});

	}

	public void CancelSummon(){
		characters.GetComponent<CanvasGroup>().alpha = 0;
		gameObject.SetActive(false);
	}
}
