/*
 * Fills a player selection entry with the player's name, level and sprite, and turns on the party
 * marker when the party holds a player with the same Id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

public class PlayerSelectToggleScript : MonoBehaviour {

	public Player player;
	public Text NameAndLevel;
	public Image PImage;
	public GameObject inParty;

	public void Initialize(Player p){
		this.player = p;

		//すでにパーティに入っているプレイヤーならparty表示
		if (GameManager.instance.playerManager.Party().Any(per => per.Id == p.Id)) {
			// Only ever switches the marker on; it is never hidden here.
			inParty.SetActive (true);
		}

		// The newline puts the level on a second line under the name.
		NameAndLevel.text = player.Name + "\nLv " + player.Level;
		PImage.sprite = player.GetSprite;
	}
}
