/*
 * Holds the equipment table, one row per item with price, kind and whole-number hp, atk and def;
 * Camp hands it to EquipDatabase.
 */
using System.Collections.Generic;
using UnityEngine;

// data table imported from Excel
public class Entity_Equip : ScriptableObject
{
    public List<Param> param = new List<Param>();

    [System.SerializableAttribute]
    public class Param
    {
        public int id;
        public string name;
        public string image;
        public int price;
        public string kind;
        public int hp;
        public int atk;
        public int def;
    }
}
