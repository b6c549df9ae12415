/*
 * Builds Equip instances from the equipment table and attaches randomly rolled effects from the
 * effect table. Generate chains three steps on one instance: it looks up the base item by id,
 * rolls a rarity that sets Uprate, then adds a number of effects that grows with rarity.
 */
using System.Linq;
using UnityEngine;

public class EquipDatabase : MonoBehaviour
{
    [SerializeField]
    Entity_Equip equipEntity;
    [SerializeField]
    Entity_EquipEffect effectEntity;
    
    public Equip Generate(int id)
    {
        Equip equip = GenerateById(id);

        Equip uprateEquip = AddRarity(equip, ProbabilityCalculator.DecideEquipRarity());
        
        return AddEffects(uprateEquip);
    }

    /// <summary>
    /// Searches the table row by row; an id with no matching row logs a message and returns null.
    /// </summary>
    public Equip GenerateById(int id)
    {
        foreach (var param in equipEntity.param)
        {
            if (id == param.id)
            {
                return new Equip(param);
            }
        }
        
        print("Not found equip id:" + id);
        return null;
    }

    /// <summary>
    /// Magic adds 1 effect, Rare 2 and Legend 3, while Normal adds none. Each effect's own rarity
    /// is rolled separately, and an entry of that rarity is picked at random. The same instance is
    /// changed and returned.
    /// </summary>
    public Equip AddEffects(Equip e)
    {
        int num = 0;

        if (e.rarity == Equip.Rarity.Magic) num = 1;
        else if (e.rarity == Equip.Rarity.Rare) num = 2;
        else if (e.rarity == Equip.Rarity.Legend) num = 3;

        for (int i = 0; i < num; i++)
        {
            int rarity = ProbabilityCalculator.DecideRarityForEquipEffect();
            var param = Enhancer.Random(effectEntity.param.Where((effect) =>
            {
                return effect.rarity == rarity;
            }));

            e.effects.Add(new EquipEffect(param));
        }
        
        return e;
    }

    public EquipEffect GenerateEffectByID(int id)
    {
        foreach (var param in effectEntity.param)
        {
            if (id == param.id)
            {
                return new EquipEffect(param);
            }
        }

        print("Not found equip effecct id:" + id);
        return null;
    }

    public Equip AddRarity(Equip e, Equip.Rarity rarity)
    {
        e.rarity = rarity;
        
        switch (rarity)
        {
            case Equip.Rarity.Normal :
                e.Uprate = 1;
                break;
            
            case Equip.Rarity.Magic:
                // Multiplier10 floors to tenths: 1.37 becomes 13.7, then 13, and dividing by 10
                // gives 1.3, so Uprate keeps one decimal place.
                e.Uprate = Multiplier10(Random.Range(1f, 1.5f)) / 10;
                break;
            
            case Equip.Rarity.Rare:
                e.Uprate =  Multiplier10(Random.Range(1.5f, 2f))  / 10;
                break;
                    
            case Equip.Rarity.Legend:
                e.Uprate =  Multiplier10(Random.Range(2f, 3f))  / 10;
                break;

            default:
                print("Unknown Rarity");
                break;
        }
        
        return e;
    }

    public float Multiplier10(float f)
    {
        float r = f * 10;
        return (Mathf.Floor(r));
    }
    
}
