/*
 * A timed status effect that carries one stat type and a multiplier: Initialize maps a lowercase
 * type string to the enum, and GetSprite maps the enum to an icon in the skill sprite sheet.
 */
using UnityEngine;
using System;

[Serializable]
public class Aura : StatusEffect {
    
	public enum StatusType
	{
		ATK,
		DEF,
		CRITDMG,
		CRITPERCENT,
		EVADE,
		GUARD,
	}

	public StatusType statusType;

	public double Multiplier { get; set; }

	public override Sprite GetSprite {
		get { 

			// Each type maps to a fixed sprite name, and a value with no branch logs and returns
			// null.
			if (statusType == StatusType.ATK) {
				return  getImg("skill_160");
			} else if (statusType == StatusType.DEF) {
				return  getImg("skill_161");
			} else if (statusType == StatusType.CRITDMG) {
				return  getImg("skill_52");
			}else if (statusType == StatusType.CRITPERCENT) {
				return  getImg("skill_40");
			}else if (statusType == StatusType.GUARD) {
				return  getImg("skill_166");
			}else if (statusType == StatusType.EVADE) {
				return  getImg("skill_167");
			}

			Debug.Log ("Not found");
			return null;
		}
	}

	private Sprite getImg(string name){
		// Every call loads the whole Icon/skill set and searches it by exact name, returning null
		// when no sprite matches.
		Sprite[] imgLists = Resources.LoadAll<Sprite> ("Icon/skill");
		return System.Array.Find (imgLists, sprite => sprite.name.Equals (name));
	}

	public void Initialize(string type, double m){
		if (type == "atk") {
			statusType = StatusType.ATK;
		} else if (type == "def") {
			statusType = StatusType.DEF;
		}else if (type == "critdmg") {
			statusType = StatusType.CRITDMG;
		}else if (type == "critpercent") {
			statusType = StatusType.CRITPERCENT;
		}else if (type == "guard") {
			statusType = StatusType.GUARD;
		}else if (type == "evade") {
			statusType = StatusType.EVADE;
		}else {
			Debug.Log ("unknown");
			statusType = StatusType.DEF;
		}
		this.Multiplier = m;
	}

	public override bool IsAura {
		get {
			return true;
		}
	}

    public override bool IsTaunt {
        get {
            return false;
        }
    }
}
