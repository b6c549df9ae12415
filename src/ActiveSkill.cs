/*
 * Builds an active skill from a data row, turning its status text into an optional StatusEffect or
 * a heal flag, and loads the skill's sprite by image name on demand.
 */
using UnityEngine;

public class ActiveSkill{

    public Target.Range Range;
    public StatusEffect statusEffect;
	public bool isHeal;

	public ActiveSkill(){}

	public ActiveSkill(Entity_ActiveSkill.Param p){
		this.ID = p.id;
		this.Name = p.name;
		this.ActiveTurn = p.activateTurn;
		DamageMultiplier = p.damageMultiplier;
        Range = Target.RangeFromString(p.range);

        this.Description = p.description;

        // The status "none" leaves statusEffect null and isHeal false, while "heal" sets only
        // isHeal, so a heal skill carries no StatusEffect.
        if (p.status != "none") {
            if (p.status == "aura") {
                Aura a = new Aura();
                // The aura reuses damageMultiplier as its own Multiplier, so a row with 1.2 gives
                // an aura Multiplier of 1.2.
                a.Initialize(p.auraType, p.damageMultiplier);
                a.Name = "光环" + "\r";
                a.RemainTurn = p.validTurn;
                this.statusEffect = a;
            }else if (p.status == "heal") {
                this.isHeal = true;
            } else {
                StatusEffect s = StatusEffect.GenerateFromString(p.status);
                if (p.status == "taunt") {
                    s.Name = "嘲讽" + "\r\r";
                } else if(p.status == "stun"){
                    s.Name = "眩晕" + "\r";
                }else {
                    s.Name = "unknown";
                }
                s.RemainTurn = p.validTurn;
                this.statusEffect = s;
            }
        }
    }

	public int ID { get; set; }

	public string Name { get; set; }

	public string Description { get; set; }

	public string Image { get; set; }

	public int ActiveTurn { get; set; }

    public double DamageMultiplier { get; set; }

    /// <summary>
    /// Neither constructor sets Image, and the sprite is loaded from Resources again on every read.
    /// </summary>
    public Sprite GetSprite {
		get { 
			return Resources.Load<Sprite>("ActiveSkill/" + Image);
		} 
	}
}
