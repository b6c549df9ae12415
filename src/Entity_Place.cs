/*
 * Holds the place table that Camp hands to MapDatabase; unlike the other tables, its enemy and
 * three drop-item columns are lists of ids, and destination is a float.
 */
using System.Collections.Generic;
using UnityEngine;

// data table imported from Excel
public class Entity_Place : ScriptableObject
{
    public List<Param> param = new List<Param>();

    [System.SerializableAttribute]
    public class Param
    {
        public int id;
        public string name;
        public int zoneId;
        public int localId;
        public int openRequireId;
        public string sceneName;
        public List<int> enemyId;
        public int bossId;
        public List<int> dropItemId;
        public List<int> dropRareItemId;
        public List<int> dropLegendItemId;
        public float destination;
    }
}
