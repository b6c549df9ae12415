/*
 * Shows a status effect's sprite in its Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusEffectIcon : MonoBehaviour {

    public Image icon;

    public void Initialize(Sprite s) {
        icon.sprite = s;    
    }

}
