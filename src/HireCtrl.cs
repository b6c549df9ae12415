/*
 * Runs a hire. It draws three random candidates for the soul type and records the highest
 * potential among them. It then opens the select popup and replaces the old buttons under the
 * summon effect's characters group with one per candidate. Last, it plays the summon effect.
 */
using System.Linq;
using UnityEngine;

public class HireCtrl : MonoBehaviour
{
    private const int CANDIDATE_NUM = 3;

    public static HireCtrl instance = null;
    public GameObject popupPlayerSelect;
    public SummonEffect summonEffect;
    public GameObject playerChoiceButton;
    [HideInInspector]
    public int mostPotential;

    void Awake()
    {
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }
    }

    //soulType 0:小 1:中 2:大
    public void Hire(int soulType)
    {
        var candidates = GameManager.instance.playerManager.CreateRandomPlayers(CANDIDATE_NUM, soulType);
        // Max needs at least one candidate; an empty list would throw InvalidOperationException.
        mostPotential = candidates.Max(p => p.Potential);

        popupPlayerSelect.SetActive(true);
        Transform characters = summonEffect.characters.transform;
        foreach (Transform child in characters)
        {
            Destroy(child.gameObject);
        }

        foreach (var p in candidates)
        {
            PlayerChoiceButton button = Instantiate(playerChoiceButton, characters).GetComponent<PlayerChoiceButton>();
            // Each button is given its popup before Initialize fills it from the candidate.
            button.popupPlayerSelect = popupPlayerSelect;
            button.Initialize(p);
        }

        summonEffect.gameObject.SetActive(true);
        summonEffect.Do();
    }
}
