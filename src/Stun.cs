/*
 * A stun status effect that is neither an aura nor a taunt, shown with a fixed icon from the skill
 * sprite sheet.
 */
using UnityEngine;
using System;

[Serializable]
public class Stun : StatusEffect {
    public override Sprite GetSprite
    {
        get
        {

            Sprite[] imgLists = Resources.LoadAll<Sprite>("Icon/skill");
            return Array.Find(imgLists, sprite => sprite.name.Equals("skill_89"));
        }
    }

    public override bool IsAura {
        get {
            return false;
        }
    }

    public override bool IsTaunt {
        get {
            return false;
        }
    }
}
