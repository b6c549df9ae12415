/*
 * Shows a candidate player's profile and skill, and on confirmation adds that player through the
 * player manager, closes the popup, flags the status screen and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PlayerChoiceButton : MonoBehaviour {
	private Player player;
	public Text description;
	[HideInInspector]
	public GameObject popupPlayerSelect;
	public Image characterImg;

	public void Initialize(Player p){
		this.player = p;
		this.description.text = p.Name + "\n职业:" + p.Race + "\n资质:" + p.PotentialWithColor();

		foreach(string s in p.Attribute){
			description.text += "\n" + s;
		}


		description.text += "\n\n技能:\r" + p.activeSkill.Name;
		description.text += "\n" + p.activeSkill.Description;
		description.text += "\n发动回合数:" + p.activeSkill.ActiveTurn;

		characterImg.sprite = p.GetSprite;
	}

	public void Tap(){
		// popupPlayerSelect is hidden from the Inspector, so it must be assigned in code before
		// Tap runs.
		Confirm confirmation = GameManager.instance.Confirmation(player.Name + TextMaster.ADDPLAYER);

		confirmation.OK.onClick.AddListener (() => {

			transform.parent.GetComponent<CanvasGroup>().alpha = 0;
			// When AddPlayer returns false, the max-player notification is shown, but the popup
			// still closes and the game still saves.
			if(!GameManager.instance.playerManager.AddPlayer(player)){
				print("UNKNOWN ERROR");
				GameManager.instance.Nortification(TextMaster.MAXPLAYER);
			}			
			popupPlayerSelect.SetActive (false);
			if (StatusCtrl.instance != null) {
				StatusCtrl.instance.changedState = true;
			}	
			GameManager.instance.Save(false);

		});
	}
}
