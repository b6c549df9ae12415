/*
 * Holds owned equipment and soul counts in three slots: index 0 weak, 1 normal, 2 strong. Each Add
 * method adds to its own slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryManager : MonoBehaviour
{
    public List<Equip> equips = new List<Equip>();
    //小 中 大
    public List<int> souls = new List<int> { 0, 0, 0 };

    public void AddSoulWeak(int num)
    {
        souls[0] += num;
    }

    public void AddSoulNormal(int num)
    {
        souls[1] += num;
    }

    public void AddSoulStrong(int num)
    {
        souls[2] += num;
    }
}
