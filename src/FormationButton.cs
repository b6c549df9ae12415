/*
 * A formation slot button that shows a player's name, race and level on three lines, with the
 * player's sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class FormationButton : MonoBehaviour {
    
    public Player player;
    public Text info;
    public Image playerImage;
    public int position;

    public void Initialize(Player p)
    {
        player = p;
        
        info.text = p.Name + "\nRace:" + p.Race + "\nLevel:" + p.Level;
        playerImage.sprite = p.GetSprite;
    }
    
}
