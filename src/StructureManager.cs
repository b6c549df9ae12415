/*
 * Levels up four structures by index, paying money and weak souls from a cost table indexed by the
 * structure's current level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StructureLevelupCosts
{
    public int money;
    public int weakSoul;
}

public class StructureManager : MonoBehaviour
{
    //index: level
    public List<StructureLevelupCosts> levelupCosts;
    [HideInInspector]
    public List<int> structureLevels = new List<int> { 0, 0, 0, 0 };

    public StructureLevelupCosts FindLevelupCost(int level)
    {
        // Levels past the table get null; with Camp's five costs, a structure at level 5 cannot
        // rise.
        if (level < levelupCosts.Count)
        {
            return levelupCosts[level];
        }
        return null;
    }

    public bool Levelup(int i)
    {
        StructureLevelupCosts cost = FindLevelupCost(structureLevels[i]);
        InventoryManager inventory = GameManager.instance.inventoryManager;

        // Souls are checked before UseMoney, so money is spent only when the souls suffice; at
        // level 2, Camp's costs take 10000 money and 60 weak souls.
        if (cost == null || inventory.souls[0] < cost.weakSoul || !GameManager.instance.UseMoney(cost.money))
        {
            return false;
        }
        inventory.souls[0] -= cost.weakSoul;
        structureLevels[i]++;
        return true;
    }
}
