/*
 * Holds base character rows; Player's first constructor copies hp, atk, def, guard, evade, race
 * and image from a row and looks up its skill by activeSkillId.
 */
using System.Collections.Generic;
using UnityEngine;

// data table imported from Excel
public class Entity_Player : ScriptableObject
{
    public List<Param> param = new List<Param>();

    [System.SerializableAttribute]
    public class Param
    {
        public int id;
        public bool IsMale;
        public string race;
        public string image;
        public int hp;
        public int atk;
        public int def;
        public double guard;
        public double evade;
        public int activeSkillId;
    }
}
