/*
 * Models one character, built either new from a base row plus rolled attributes or restored from
 * save data. Both paths look up the active skill through GameManager.instance, so the game manager
 * must exist first. LevelUp raises stats by the summed uprates. Strength and the drop, exp and
 * money modifiers add in the inventory equipment whose EquipPlayerID matches this Id. Potential
 * decides the text colour.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Player
{
    const int MAX_PARTY = 5;

    public double hpUprate;
    public double atkUprate;
    public double defUprate;
    public ActiveSkill activeSkill;

    public Player(Entity_Player.Param p, string name, List<LevelUprate> attributes)
    {
        // This constructor leaves Id at 0, so Equips() matches equipment with EquipPlayerID 0
        // until Id is set.
        Name = name;
        Level = 1;
        HP = p.hp;
        ATK = p.atk;
        DEF = p.def;
        Guard = p.guard;
        Evade = p.evade;
        Race = p.race;
        Image = p.image;
        // -1 marks a player outside the party, since IsParty accepts only positions 0 to 4.
        Position = -1;
        Attribute = attributes.Select(a => a.description).ToList();
        Potential = attributes.Sum(a => a.potential);
        // Attributes are summed: two attributes with potential 10 and 12 give Potential 22, and hp
        // rates of 1.5 and 2.0 give hpUprate 3.5.
        hpUprate = attributes.Sum(a => a.hp);
        atkUprate = attributes.Sum(a => a.atk);
        defUprate = attributes.Sum(a => a.def);
        activeSkill = GameManager.instance.playerManager.playerDB.GenerateSkillByID(p.activeSkillId);
    }

    public Player(PlayerSavedata psd)
    {
        Id = psd.id;
        Name = psd.nm;
        Level = psd.lv;
        CurrentExp = psd.ce;
        HP = psd.hp;
        ATK = psd.atk;
        DEF = psd.def;
        Guard = psd.gd;
        Evade = psd.ev;
        Race = psd.race;
        Image = psd.img;
        Potential = psd.pot;
        Position = psd.pos;
        Attribute = psd.attr;
        hpUprate = psd.hpur;
        atkUprate = psd.aur;
        defUprate = psd.dur;
        activeSkill = GameManager.instance.playerManager.playerDB.GenerateSkillByID(psd.asi);
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public int Level { get; set; }
    public int CurrentExp { get; set; }
    public int HP { get; set; }
    public int ATK { get; set; }
    public int DEF { get; set; }
    public double Guard { get; set; }
    public double Evade { get; set; }
    public string Race { get; set; }
    public string Image { get; set; }
    public int Potential { get; set; }
    public int Position { get; set; }
    public List<string> Attribute { get; set; }

    public void LevelUp()
    {
        // Each uprate is truncated on every level, so an hpUprate of 3.5 adds 3 HP per level and
        // the fraction never accumulates.
        Level++;
        HP += (int)hpUprate;
        ATK += (int)atkUprate;
        DEF += (int)defUprate;
    }

    public bool IsParty()
    {
        return Position >= 0 && Position < MAX_PARTY;
    }

    public bool IsAlive()
    {
        return HP > 0;
    }

    List<Equip> Equips()
    {
        // Scans the whole inventory on each call, and every modifier property below calls it
        // again.
        return GameManager.instance.inventoryManager.equips.Where(e => e.EquipPlayerID == Id).ToList();
    }

    public int TotalStrength()
    {
        // HP counts half, by integer division: HP 101, ATK 20, DEF 10 and equipment power 15 give
        // 50 + 20 + 10 + 15 = 95.
        return HP / 2 + ATK + DEF + Equips().Sum(e => e.TotalPower);
    }

    public double DropModifier
    {
        get { return Equips().Sum(e => e.TotalDrop); }
    }

    public double ExpModifier
    {
        get { return Equips().Sum(e => e.TotalEXP); }
    }

    public double MoneyModifier
    {
        get { return Equips().Sum(e => e.TotalMoney); }
    }

    string WithPotentialColor(string s)
    {
        // The 23 check comes first, so 23 and up get the legend colour, 20 to 22 the rare colour,
        // and lower values stay plain.
        if (Potential >= 23) return s.WithColor(TextMaster.COLOR_LEGEND);
        if (Potential >= 20) return s.WithColor(TextMaster.COLOR_Rare);
        return s;
    }

    public string NameWithColor
    {
        get { return WithPotentialColor(Name); }
    }

    public string PotentialWithColor()
    {
        return WithPotentialColor(Potential.ToString());
    }

    public Sprite GetSprite
    {
        get { return Resources.Load<Sprite>("Player/" + Image); }
    }
}
