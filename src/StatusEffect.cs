/*
 * Base for timed status effects: subclasses supply the icon sprite and the aura and taunt flags,
 * and GenerateFromString creates a new subclass instance from a status name.
 */
using UnityEngine;
using System;

[Serializable]
public abstract class StatusEffect {
    public string Name { get; set; }

    //時限はturn数で
    public int RemainTurn { get; set; }

    public static StatusEffect GenerateFromString(string s) {
        switch (s) {
            case "aura":
                return new Aura();
            case "stun":
                return new Stun();
            case "taunt":
                return new Taunt();
            // Any other name logs and returns null.
            default:
                Debug.Log("Unexpected: range:" + s);
                return null;
        }
    }

    [NonSerialized]
    public GameObject icon;

    public abstract Sprite GetSprite {
		get;
	} 

	public abstract bool IsAura {
		get;
	}

    public abstract bool IsTaunt {
        get;
    }
}
