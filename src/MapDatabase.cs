/*
 * Answers map queries by scanning three serialized tables: zones, places and enemies. A place
 * becomes reachable once its openRequireId appears in the caller's list of cleared place ids, and
 * zone 1, local 1 is reachable from the start. A (zoneId, localId) pair resolves to a place id and
 * scene name. That place id then drives enemy and boss creation, treasure rolls, destination and
 * name lookups. Every lookup is a linear pass, and a miss returns a sentinel or null instead of
 * throwing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ZoneInfo
{
    public int difficult;
    public string name;

    public ZoneInfo(string n, int d)
    {
        name = n;
        difficult = d;
    }
}
public class MapDatabase : MonoBehaviour
{
    [SerializeField] Entity_Zone zoneEntity;
    [SerializeField] Entity_Place placeEntity;
    [SerializeField] Entity_Enemy enemyEntity;

    public int AllPlaceIdNum()
    {
        // This is the number of place rows, not the highest place id.
        return placeEntity.param.Count;
    }

    public List<int> SearchAccessibleZone(List<int> clearedPlaceId)
    {
        // The set collapses duplicates, so a zone with several unlocked places is listed once.
        var accessibleZoneIds = new HashSet<int>();
        var clearedLocalId = ConvertAccessible(clearedPlaceId);

        foreach (var local in clearedLocalId)
        {
            accessibleZoneIds.Add(local.Key);
        }

        return accessibleZoneIds.ToList();
    }

    public List<int> SearchAccessibleLocalIdByZoneId(int zoneId, List<int> clearedPlaceId)
    {
        var accessibleLocalIds = new List<int>();
        // Indexing a lookup with an absent key yields an empty sequence, so an unknown zone
        // returns an empty list. For example, with cleared [5] and one place requiring 5 in zone
        // 2, local 3, zone 2 gives [3].
        var lookup = ConvertAccessible(clearedPlaceId).ToLookup(item => item.Key);
        
        foreach (var local in lookup[zoneId])
        {
            accessibleLocalIds.Add(local.Value);
        }

        return accessibleLocalIds;
    }

    /// <summary>
    /// Pairs are (zoneId, localId). The list is seeded with (1,1) so the starting location is
    /// reachable with no cleared places, and a matching place can add (1,1) a second time.
    /// </summary>
    private List<KeyValuePair<int, int>> ConvertAccessible(List<int> clearedPlaceId)
    {
        //ZoneId.LocalId
        List<KeyValuePair<int, int>> clearedLocalId = new List<KeyValuePair<int, int>>() { new KeyValuePair<int, int>(1,1) };

        foreach (var place in placeEntity.param)
        {
            // Contains scans the cleared list, so the cost is places times cleared ids.
            if (clearedPlaceId.Contains(place.openRequireId))
            {
                clearedLocalId.Add(new KeyValuePair<int, int>(place.zoneId, place.localId));   
            }
        }

        return clearedLocalId;
    }
    
    public ZoneInfo ZoneInformation(int zoneId)
    {
        foreach (var zone in zoneEntity.param)
        {
            if (zoneId == zone.id)
            {
                return new ZoneInfo(zone.name, zone.difficult);
            }
        }

        // Null means no zone row has this id, and callers must check for it.
        return null;
    }

    public KeyValuePair<int,string> FindPlaceIdAndScene(int zoneId, int localId)
    {
        foreach (var place in placeEntity.param)
        {
            if(place.zoneId == zoneId && place.localId == localId)
            {
                return new KeyValuePair<int, string>(place.id, place.sceneName);
            }
        }

        print("Not found place");
        // On a miss this is the default pair: id 0 and a null scene name.
        return new KeyValuePair<int, string>();
    }

    public List<Enemy> GenerateEnemiesFromPlaceId(int placeId)
    {
        var enemies = new List<Enemy>();
        foreach (var place in placeEntity.param)
        {
            if (place.id == placeId)
            {
                // Enemy ids with no matching enemy row are skipped, so the list can be shorter
                // than enemyId.
                foreach (var id in place.enemyId)
                {
                    var enemy = EnemyParamById(id);
                    if (enemy != null)
                    {
                        enemies.Add(new Enemy(enemy));
                    }
                }
                return enemies;
            }
        }

        print("Unknown Enemy");
        // An unknown place gives null, while a known place with no valid enemies gives an empty
        // list.
        return null;
    }

    public Enemy GenerateBossFromPlaceId(int placeId)
    {
        foreach (var place in placeEntity.param)
        {
            if (place.id == placeId)
            {
                // If the boss id is missing, the loop keeps scanning later rows with the same
                // place id before returning null.
                var enemy = EnemyParamById(place.bossId);
                if (enemy != null)
                {
                    return new Enemy(enemy);
                }
            }
        }
      
        print("Unknown Boss");
        return null;
    }
    
    private Entity_Enemy.Param EnemyParamById(int enemyId)
    {
        foreach (var enemy in enemyEntity.param)
        {
            if (enemy.id == enemyId)
            {
                return enemy;
            }
        }

        return null;
    }

    public Equip TreasureByPlace(int placeId, int treasureType)
    {
        Entity_Place.Param param = null;
        //placeIDからリストの抽出
        foreach (var place in placeEntity.param)
        {
            if (place.id == placeId)
            {
                // There is no break, so the last row with this id wins, unlike the first-match
                // lookups elsewhere.
                param = place;
            }
        }

        if (param == null)
        {
            print("Not found");
            return null;
        }

        var shuffle = new List<int>();

        switch (treasureType)
        {
            case 0:
               // Zero entries are dropped as empty slots, so [12,0,0] becomes [12].
               shuffle = param.dropItemId.Where(id => id != 0).ToList();
               break;
            case 1:
                shuffle = param.dropRareItemId.Where(id => id != 0).ToList();
                break;
            case 2:
                shuffle = param.dropLegendItemId.Where(id => id != 0).ToList();
                break;
            default:
                print("not found:" + placeId + "." + treasureType);
                return null;
        }
        
        int itemId = Enhancer.Random(shuffle);

        // The chosen item id is turned into an Equip by the shared equip database on
        // GameManager.instance.
        var equipDatabase = GameManager.instance.equipDatabase;

        return equipDatabase.Generate(itemId);
    }

    public float FindDestinationByPlaceId(int placeId)
    {
        foreach (var place in placeEntity.param)
        {
            if (place.id == placeId)
            {
                return place.destination;
            }
        }

        // -1 signals an unknown place.
        return -1;
    }
   
    public string FindPlaceName(int placeId)
    {
        foreach (var place in placeEntity.param)
        {
            if (place.id == placeId)
            {
                return place.name;
            }
        }
        // "None" signals an unknown place.
        return "None";
    }
}
