/*
 * Holds the attribute table: rows of rarity, text and potential, with hp, atk and def as
 * fractional values; Camp hands it to PlayerDatabase.
 */
using System.Collections.Generic;
using UnityEngine;

// data table imported from Excel
public class Entity_Attribute : ScriptableObject
{
    public List<Param> param = new List<Param>();

    [System.SerializableAttribute]
    public class Param
    {
        public int rarity;
        public string name;
        public string description;
        public int potential;
        public double hp;
        public double atk;
        public double def;
    }
}
