/*
 * Holds one piece of equipment or a soul: base stats, a multiplier driven by rarity, and a list of
 * rolled effects. Table-loaded items take their kind from the table's kind string, while the
 * name-based constructor always builds a Soul with ID -1. Stat totals scale base values by Uprate
 * and truncate the result. Each bonus stat is the sum of that stat over the effects. Rarity picks
 * the color tag used by NameWithColor, and kind picks which sprite folder GetSprite searches.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Equip
{

    public enum Kind
    {
        Weapon,
        Armor,
        Accessory,
        Soul,
        Unknown
    }
    
    public enum Rarity
    {
        Normal,
        Magic,
        Rare,
        Legend
    }

    public List<EquipEffect> effects = new List<EquipEffect>();
    public Kind kind;
    public Rarity rarity;
    
    public Equip()
    {
    }
    
    public Equip( Entity_Equip.Param e)
    {
        ID = e.id;
        // -1 marks the item as equipped by no player; the other constructor takes this as a
        // parameter with the same default.
        EquipPlayerID = -1;
        Name = e.name;
        Image = e.image;
        Price = e.price;
        kind = SetKind(e.kind);
        BaseHP = e.hp;
        BaseATK = e.atk;
        BaseDEF = e.def;
        // Uprate 1 leaves stats unscaled until a rarity changes it; rarity stays at its default
        // value, Normal.
        Uprate = 1;
        IsFavorite = false;
    }
    
    public Equip(string name, int hp, int atk, int def, bool isFav = false, int equipPlayerId = -1)
    {
        ID = -1;
        EquipPlayerID = equipPlayerId;
        Name = name;
        Image = "skill_233";
        Price = 0;
        kind = Kind.Soul;
        BaseHP = hp;
        BaseATK = atk;
        BaseDEF = def;
        Uprate = 1;
        IsFavorite = isFav;
    }

    public int ID { get; set; }
    public int EquipPlayerID { get; set; }
    public string Name { get; set; }
    public string Image { get; set; }
    public int Price { get; set; }
    public int BaseHP { get; set; }
    public int BaseATK { get; set; }
    public int BaseDEF { get; set; }
    public double BaseGuard { private get; set; }
    public double BaseEvade { private get; set; }
    public double Uprate { get; set; }
    public bool IsFavorite { get; set;}

    /// <summary>
    /// Loads every sprite in the folder on each access and returns the first one whose name equals
    /// Image, or null if none match.
    /// </summary>
    public Sprite GetSprite
    {
        get
        {
            Sprite[] sprites;

            if (IsSoul)
            {
                sprites = Resources.LoadAll<Sprite>("Icon/skill");
            }
            else
            {
                sprites = Resources.LoadAll<Sprite>("Icon/equip");
            }
            return System.Array.Find<Sprite>(sprites, sprite => sprite.name.Equals(Image));
        }
    }

    /// <summary>
    /// Only these three lowercase strings are recognised. Any other value, including null, logs and
    /// yields Unknown, so this method never produces Soul.
    /// </summary>
    public Kind SetKind(string s)
    {
        if (s == "weapon") return Kind.Weapon;
        if (s == "armor") return Kind.Armor;
        if (s == "accessory") return Kind.Accessory;

        Debug.Log("Unexpected error:Kind.Unexpected");
        return Kind.Unknown;
    }
    
    public bool IsWeapon
    {
        get { return kind == Kind.Weapon; }
    }
    
    public bool IsArmor
    {
        get { return kind == Kind.Armor; }
    }

    public bool IsAccessory
    {
        get { return kind == Kind.Accessory; }
    }

    public bool IsSoul
    {
        get { return kind == Kind.Soul; }
    }

    /// <summary>
    /// The cast truncates: BaseHP 25 with Uprate 1.3 gives 32.5, which becomes 32.
    /// </summary>
    public int TotalHP
    {
        get { return (int)(BaseHP * Uprate);}
    }

    /// <summary>
    /// Sums over effects; an empty list gives 0, as do the other effect totals.
    /// </summary>
    public double TotalHPModifier
    {
        get { return effects.Sum(e => e.HP); }
    }
    
    public int TotalATK
    {
        get { return (int)(BaseATK * Uprate); }
    }

    public double TotalATKModifier
    {
        get { return effects.Sum(e => e.ATK); }
    }
    
    public int TotalDEF
    {
        get { return (int)(BaseDEF * Uprate); }
    }
    
    public double TotalDEFModifier
    {
        get { return effects.Sum(e => e.DEF); }
    }

    public int TotalPower
    {
        // Integer division halves HP: TotalHP 25, ATK 10 and DEF 8 give 12 + 10 + 8 = 30.
        get { return (TotalHP / 2) + TotalATK + TotalDEF; }
    }

    public double TotalGuard
    {
        get { return effects.Sum(e => e.Guard); }
    }

    public double TotalEvade
    {
        get { return effects.Sum(e => e.Evade); }
    }

    public double TotalCritPercent
    {
        get { return effects.Sum(e => e.CritPercent); }
    }

    public double TotalCritDmg
    {
        get { return effects.Sum(e => e.CritDmg); }       
    }

    public double TotalDrop
    {
        get { return effects.Sum(e => e.DropBoost); }
    }

    public double TotalEXP
    {
        get { return effects.Sum(e => e.EXPBoost); }
    }

    public double TotalMoney
    {
        get { return effects.Sum(e => e.MoneyBoost); }
    }

    /// <summary>
    /// Normal rarity gets no tags, so the plain name is returned; the other rarities wrap Name in a
    /// rich-text color tag.
    /// </summary>
    public string NameWithColor()
    {
        var startTag = string.Empty;
        var endTag = string.Empty;
            
        if (rarity == Rarity.Magic)
        {
            startTag = "<color=" + TextMaster.COLOR_Magic + ">";
            endTag = "</color>";
        }
        else if (rarity == Rarity.Rare)
        {
            startTag = "<color=" + TextMaster.COLOR_Rare + ">";
            endTag = "</color>";
        }
        else if (rarity == Rarity.Legend)
        {
            startTag = "<color=" + TextMaster.COLOR_LEGEND + ">";
            endTag = "</color>";
        }

        return  startTag + Name + endTag;
    }
}
