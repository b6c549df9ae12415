/*
 * Checks the data-driven generators against the tables they read: equipment rarity, effects and
 * uprate, treasure per place, map and zone lookups, hero creation, and the status effects that
 * skills carry. The constructor opens Camp so that GameManager.instance and its databases exist
 * before any test runs. Table loads a ScriptableObject from Resources under Data/ by its type
 * name, for the tests that compare against raw rows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    public DataTests() { Play("scene Camp"); }

    static T Table<T>() where T : ScriptableObject { return Resources.Load<T>("Data/" + typeof(T).Name); }

    [Fact]
    public void EquipGenerationGivesEachRarityWithItsEffectsAndUprate()
    {
        var db = GameManager.instance.equipDatabase;
        // Levels cycle 1 to 6 over 1000 items. Each item must have as many effects as its rarity's
        // numeric value. The uprate band depends on rarity: Legend 2–3, Rare 1.5–2, all others
        // 1–1.5. All four rarities must turn up in the sample.
        var equips = Enumerable.Range(0, 1000).Select(i => db.Generate(1 + i % 6)).ToList();
        foreach (var e in equips)
        {
            Assert.Equal((int)e.rarity, e.effects.Count);
            Assert.All(e.effects, Assert.NotNull);
            Assert.InRange(e.Uprate, e.rarity == Equip.Rarity.Legend ? 2 : e.rarity == Equip.Rarity.Rare ? 1.5 : 1, e.rarity == Equip.Rarity.Legend ? 3 : e.rarity == Equip.Rarity.Rare ? 2 : 1.5);
        }
        Assert.Equal(4, equips.Select(e => e.rarity).Distinct().Count());

        // An unknown id gives null and logs a message, which output captures because Console was
        // redirected.
        Assert.Null(db.GenerateById(99));
        Assert.Contains("Not found equip id:99", output.ToString());
    }

    [Fact]
    public void TreasureComesFromThePlacesDropLists()
    {
        var map = GameManager.instance.mapDatabase;
        // For place 0, the second argument 0 gives treasure id 1 or 3, 1 gives 5, 2 gives 2, and 3
        // gives null. An unknown place also gives null.
        Assert.Contains(map.TreasureByPlace(0, 0).ID, new[] { 1, 3 });
        Assert.Equal(5, map.TreasureByPlace(0, 1).ID);
        Assert.Equal(2, map.TreasureByPlace(0, 2).ID);
        Assert.Null(map.TreasureByPlace(0, 3));
        Assert.Null(map.TreasureByPlace(42, 0));
    }

    [Fact]
    public void MapLookupsAnswerFromTheTables()
    {
        var map = GameManager.instance.mapDatabase;
        // With no ids cleared, only zone 1 is open. Clearing 0, 1 and 2 opens zones 1 and 2 in no
        // set order, so the result is sorted before comparing.
        Assert.Equal(new[] { 1 }, map.SearchAccessibleZone(new List<int>()));
        Assert.Equal(new[] { 1, 2 }, map.SearchAccessibleZone(new List<int> { 0, 1, 2 }).OrderBy(i => i));
        Assert.Equal(new[] { 1, 2, 3 }, map.SearchAccessibleLocalIdByZoneId(1, new List<int> { 0, 1 }));
        Assert.Empty(map.SearchAccessibleLocalIdByZoneId(2, new List<int> { 0, 1 }));
        Assert.Equal("古代遗迹", map.ZoneInformation(2).name);
        // Unknown ids give null, "None" or -1 depending on the lookup, rather than throwing.
        Assert.Null(map.ZoneInformation(9));
        Assert.Equal(new KeyValuePair<int, string>(3, "Dungeon"), map.FindPlaceIdAndScene(2, 1));
        // Place 0 yields three enemies in table order: two of the first kind, then one of the
        // second.
        Assert.Equal(new[] { "史莱姆", "史莱姆", "哥布林" }, map.GenerateEnemiesFromPlaceId(0).Select(e => e.Name));
        Assert.Null(map.GenerateEnemiesFromPlaceId(42));
        Assert.Equal(1200, map.GenerateBossFromPlaceId(5).HP);
        Assert.Null(map.GenerateBossFromPlaceId(42));
        Assert.Equal(200, map.FindDestinationByPlaceId(5));
        Assert.Equal(-1, map.FindDestinationByPlaceId(42));
        Assert.Equal("迷雾小径", map.FindPlaceName(1));
        Assert.Equal("None", map.FindPlaceName(42));
    }

    [Fact]
    public void HeroesAreMadeByIdAtRandomAndBySoulType()
    {
        var db = GameManager.instance.playerManager.playerDB;
        var names = Table<Entity_CharacterName>().param;
        // Generation by id fixes the race and skill from the row, but the name is drawn from the
        // name table by sex: hero 2 gets a female name and hero 1 a male one.
        var mage = db.GenerateById(2);
        Assert.Equal("魔法师", mage.Race);
        Assert.Contains(names, n => n.name == mage.Name && !n.isMale);
        var warrior = db.GenerateById(1);
        Assert.Contains(names, n => n.name == warrior.Name && n.isMale);
        Assert.Equal(5, mage.Attribute.Count);
        Assert.Equal("治愈", db.GenerateById(23).activeSkill.Name);
        Assert.Null(db.GenerateById(99));
        Assert.Equal(4, db.GenerateRandom(4).Count);
        // Soul type sets the potential band across 30 heroes: type 2 gives 20–35 and type 0 gives
        // 10–25.
        Assert.All(db.GenerateFromSoulType(30, 2), p => Assert.InRange(p.Potential, 20, 35));
        Assert.All(db.GenerateFromSoulType(30, 0), p => Assert.InRange(p.Potential, 10, 25));
    }

    [Fact]
    public void SkillsCarryTheirAuraHealTauntOrStun()
    {
        // Skills are keyed by status plus auraType, so aura rows read like "auraatk" and others
        // like "heal", "taunt" or "none".
        var skills = Table<Entity_ActiveSkill>().param.ToDictionary(p => p.status + p.auraType, p => new ActiveSkill(p));
        Assert.Null(skills["none"].statusEffect);
        Assert.False(skills["none"].isHeal);
        Assert.True(skills["heal"].isHeal);
        Assert.Equal(Target.Range.Party, skills["heal"].Range);
        var sprites = new Dictionary<string, string> { { "atk", "skill_160" }, { "def", "skill_161" }, { "critdmg", "skill_52" }, { "critpercent", "skill_40" }, { "guard", "skill_166" }, { "evade", "skill_167" } };
        // Each aura kind maps to its own icon and lasts three turns.
        foreach (var aura in sprites)
        {
            var effect = skills["aura" + aura.Key].statusEffect;
            Assert.True(effect.IsAura);
            Assert.Equal(aura.Value, effect.GetSprite.name);
            Assert.Equal(3, effect.RemainTurn);
        }
        Assert.True(skills["taunt"].statusEffect.IsTaunt);
        Assert.Equal("skill_197", skills["taunt"].statusEffect.GetSprite.name);
        Assert.Equal("skill_89", skills["stun"].statusEffect.GetSprite.name);
        Assert.Equal(Target.Range.All, skills["stun"].Range);
        // An unrecognised range string falls back to Single.
        Assert.Equal(Target.Range.Single, Target.RangeFromString("nowhere"));
    }
}
