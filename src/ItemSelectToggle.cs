/*
 * Fills one equipment entry with the item's stats, effects, rarity, owner and favorite state, and
 * lets the player flip the favorite flag, which is saved at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

public class ItemSelectToggle : MonoBehaviour {

	public Equip equip;

	public Text itemName;
	public Text  rarity;
	public Text effectDescription;
	public Image image;
	public GameObject star;
	public Image equipped;
	public List<Image> background;


	public void Initialize(Equip e){
		this.equip = e;
		itemName.text = e.Name + "\nHP" + e.TotalHP + " ATK" + e.TotalATK + " DEF" + e.TotalDEF ;

		effectDescription.text = string.Empty;
		bool isFirst = true;
		// isFirst puts a newline between descriptions but none before the first, so effects A and
		// B give "A\nB".
		foreach (EquipEffect ef in e.effects) {
			if (isFirst) {
				isFirst = false;
			} else {
				effectDescription.text += "\n";
			}
			effectDescription.text += ef.Description;
		}

		rarity.text = e.rarity.ToString();
		image.sprite = e.GetSprite;
		// An EquipPlayerID of -1 means no owner; otherwise the owner's sprite comes from the
		// managed player whose Id matches.
		if(e.EquipPlayerID != -1){
			equipped.gameObject.SetActive(true);
			Player p = GameManager.instance.playerManager.players.FirstOrDefault(pp => pp.Id == e.EquipPlayerID);
			equipped.sprite = p.GetSprite;
		}

		// Initialize only hides the star and never shows it, so it relies on the star starting
		// active.
		if(!e.IsFavorite){
			star.SetActive(false);
		}

		// background needs four entries, indexed 0 to 3 from Normal to Legend.
		switch (e.rarity) {
		case Equip.Rarity.Normal:
			background [0].gameObject.SetActive (true);
			break;
		case Equip.Rarity.Magic:
			background [1].gameObject.SetActive (true);
			break;
		case Equip.Rarity.Rare:
			background [2].gameObject.SetActive (true);
			break;
		case Equip.Rarity.Legend:
			background [3].gameObject.SetActive (true);
			break;
		}
	}

	public void ToggleFavorite(){
		equip.IsFavorite = !equip.IsFavorite;
		star.SetActive(equip.IsFavorite);
		GameManager.instance.Save (false);
	}
}
