/*
 * Holds the pool of character names, each marked male or not, for PlayerDatabase in Camp.
 */
using System.Collections.Generic;
using UnityEngine;

// data table imported from Excel
public class Entity_CharacterName : ScriptableObject
{
    public List<Param> param = new List<Param>();

    [System.SerializableAttribute]
    public class Param
    {
        public string name;
        public bool isMale;
    }
}
