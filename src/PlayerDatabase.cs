/*
 * Creates players from the player table, each with a random name matching its gender and five
 * rolled attributes. Both list builders pick random table rows and pass their ids to GenerateById.
 * GenerateById finds the row again and rolls the attributes with a soul type that selects the
 * rarity distribution. GenerateRandom uses soul type 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One rolled attribute: its text, its potential, and the hp, atk and def values copied from the
/// attribute table.
/// </summary>
public class LevelUprate
{
    public string description;
    public int potential;
    public double hp;
    public double atk;
    public double def;
}

public class PlayerDatabase : MonoBehaviour
{
    private const int ATTRIBUTE_NUM = 5;
    [SerializeField]
    Entity_Player playerEntity;
    [SerializeField]
    Entity_Attribute attributeEntity;
    [SerializeField]
    Entity_CharacterName nameEntity;
    [SerializeField]
    Entity_ActiveSkill skillEntity;
    
    public List<Player> GenerateRandom(int generateNum)
    {
        var list = new List<Player>();

        for (int i = 0; i < generateNum; i++)
        {
            list.Add(GenerateById(Enhancer.Random(playerEntity.param).id));
        }
        
        return list;
    }

    public List<Player> GenerateFromSoulType(int generateNum, int soulType = 0)
    {
        var list = new List<Player>();

        for (int i = 0; i < generateNum; i++)
        {
            list.Add(GenerateById(Enhancer.Random(playerEntity.param).id, soulType));
        }
        
        return list;
    }

    /// <summary>
    /// Returns null when no row has the id; the row's IsMale picks the name pool.
    /// </summary>
    public Player GenerateById(int id, int soulType = 0)
    {
        foreach (var player in playerEntity.param)
        {
            if (player.id == id)
            {
                var att = new List<LevelUprate>();

                for (int i = 0; i < ATTRIBUTE_NUM; i++)
                {
                    att.Add(GenerateRandomAttribute(soulType));
                }
                return new Player(player,GenerateRandomNameByGender(player.IsMale), att);
            }
        }

        return null;
    }

    /// <summary>
    /// Picks a random name from the entries whose gender matches.
    /// </summary>
    public string GenerateRandomNameByGender(bool isMale)
    {
        return Enhancer.Random(nameEntity.param.Where((p) => p.isMale == isMale)).name;
    }
    
    public ActiveSkill GenerateSkillByID(int id)
    {
        foreach (var param in skillEntity.param)
        {
            if (id == param.id)
            {
                return new ActiveSkill(param);
            }
        }

        print("Not found skill id:" + id);
        return null;
    }

    public LevelUprate GenerateRandomAttribute(int soulType = 0)
    {
        int rarity = 1;
        
        // 0 uses the Weak distribution and 1 the Normal one. Any other value, such as 2 or -1,
        // uses Strong, so the initial 1 is always overwritten.
        if (soulType == 0) rarity = ProbabilityCalculator.DecideRarityForAttributeWeak();
        else if(soulType == 1) rarity = ProbabilityCalculator.DecideRarityForAttributeNormal();
        else rarity = ProbabilityCalculator.DecideRarityForAttributeStrong();

        var uprates = new LevelUprate();

        // Only attributes whose rarity equals the rolled value are candidates.
        var at = Enhancer.Random(attributeEntity.param.Where((a) => a.rarity == rarity));
        uprates.description = at.name + " " + at.description;
        uprates.potential = at.potential;
        uprates.hp = at.hp;
        uprates.atk = at.atk;
        uprates.def = at.def;

        if (uprates == null)
        {
            print("LEVELUPRATE NULL");   
        }
        return uprates;
    }
}
