/*
 * Holds the stat and boost values of one equipment effect, copied field by field from an
 * Entity_EquipEffect.Param row, and resolves the effect's icon by name.
 */
using UnityEngine;

public class EquipEffect
{
	public int ID{ get; set; }

	public string Name { get; set; }

	public int Rarity { get; set; }

	public string Image { get; set; }

	public string Description { get; set; }

	public double HP { get; set; }

	public double ATK { get; set; }

	public double DEF { get; set; }

	public double Guard { get; set; }

	public double Evade { get; set; }

	public double CritPercent { get; set; }

	public double CritDmg { get; set; }

	//道具
	public double DropBoost { get; set; }

	//经验
	public double EXPBoost { get; set; }

	//金钱
	public double MoneyBoost { get; set; }

	public EquipEffect(){}

	public EquipEffect(Entity_EquipEffect.Param e){
		ID = e.id;
		Name = e.name;
		Rarity = e.rarity;
		Image = e.image;
		Description = e.description;
		HP = e.hp;
		ATK = e.atk;
		DEF = e.def;
		Guard = e.guard;
		Evade = e.evade;
		// The param's drop, exp and money values map to DropBoost, EXPBoost and MoneyBoost.
		CritDmg = e.critDmg;
		CritPercent = e.critPercent;
		DropBoost = e.drop;
		EXPBoost = e.exp;
		MoneyBoost = e.money;
	}

	public Sprite GetSprite {
		get {

			// Loads every sprite under Resources "Icon/equip" on each access and returns the first
			// one whose name equals Image, or null if none matches.
			Sprite[] imgLists = Resources.LoadAll<Sprite> ("Icon/equip");
			return System.Array.Find(imgLists, sprite => sprite.name.Equals(Image));
		} 
	}
}
