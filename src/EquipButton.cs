/*
 * Shows an equipment icon: a null Equip hides the image; otherwise the image is shown with that
 * item's sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipButton : MonoBehaviour
{
    public Equip equip;
    public Image image;

    public void Initialize(Equip e)
    {
        equip = e;
        
        if (e == null)
        {

            image.gameObject.SetActive(false);
        }
        else
        {
            image.gameObject.SetActive(true);   
            image.sprite = e.GetSprite;
        }
    }
}
