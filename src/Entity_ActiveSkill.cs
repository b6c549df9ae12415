/*
 * Holds the active-skill table as a serialized list of rows, one Param per skill; the Camp scene
 * loads it from Resources/Data and hands it to PlayerDatabase.
 */
using System.Collections.Generic;
using UnityEngine;

// data table imported from Excel
public class Entity_ActiveSkill : ScriptableObject
{
    public List<Param> param = new List<Param>();

    [System.SerializableAttribute]
    public class Param
    {
        public int id;
        public string name;
        public string description;
        public int activateTurn;
        public double damageMultiplier;
        public string range;
        public string status;
        public string auraType;
        public int validTurn;
    }
}
