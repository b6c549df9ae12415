/*
 * A taunt status effect, the subclass whose IsTaunt is true, shown with a fixed icon from the
 * skill sprite sheet.
 */
using UnityEngine;
using System;

[Serializable]
public class Taunt : StatusEffect {
    public override Sprite GetSprite
    {
        get
        {

            Sprite[] imgLists = Resources.LoadAll<Sprite>("Icon/skill");
            return Array.Find(imgLists, sprite => sprite.name.Equals("skill_197"));
        }
    }

    public override bool IsAura {
        get {
            return false;
        }
    }

    public override bool IsTaunt {
        get {
            return true;
        }
    }
}
