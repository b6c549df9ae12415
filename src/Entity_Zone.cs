/*
 * Holds zone rows of id, name and difficult, which Camp hands to MapDatabase.
 */
using System.Collections.Generic;
using UnityEngine;

// data table imported from Excel
public class Entity_Zone : ScriptableObject
{
    public List<Param> param = new List<Param>();

    [System.SerializableAttribute]
    public class Param
    {
        public int id;
        public string name;
        public int difficult;
    }
}
