/*
 * Holds the equipment-effect table. Unlike Entity_Equip, its stat columns are doubles, and it adds
 * guard, evade, critical, drop, exp and money columns. Camp hands it to EquipDatabase alongside
 * Entity_Equip.
 */
using System.Collections.Generic;
using UnityEngine;

// data table imported from Excel
public class Entity_EquipEffect : ScriptableObject
{
    public List<Param> param = new List<Param>();

    [System.SerializableAttribute]
    public class Param
    {
        public int id;
        public string name;
        public int rarity;
        public string image;
        public string description;
        public double hp;
        public double atk;
        public double def;
        public double guard;
        public double evade;
        public double critPercent;
        public double critDmg;
        public double drop;
        public double exp;
        public double money;
    }
}
