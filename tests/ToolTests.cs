/*
 * Checks helper code and small UI components: list and number extensions, aura copying, star
 * strings, an encryption round trip, the ranges of the probability helpers, and the rows and
 * buttons that display equips, heroes and status icons. The probability checks sample many draws,
 * because single results are random. Part builds a child GameObject carrying one component, so
 * that each UI field can be wired by hand before Initialize is called.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolTests : GameTest
{
    [Fact]
    public void EnhancerToolboxAndCypher()
    {
        var list = new List<int> { 1, 2, 3 };
        // Over 200 draws, Random returns every element. On an empty list it returns the default 0.
        Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 200).Select(i => list.Random()).Distinct().OrderBy(i => i));
        Assert.Equal(0, new List<int>().Random());
        Assert.Equal("10,000", 10000.WithComma());
        Assert.Equal("<color=red>魔王</color>", "魔王".WithColor("red"));
        var aura = new Aura { Name = "光环", RemainTurn = 3 };
        // Initialize maps "evade" to the EVADE status type and keeps the multiplier. DeepCopy
        // gives a separate object with equal fields.
        aura.Initialize("evade", 1.5);
        var copy = (Aura)aura.DeepCopy();
        Assert.NotSame(aura, copy);
        Assert.Equal(("光环", 3, Aura.StatusType.EVADE, 1.5), (copy.Name, copy.RemainTurn, copy.statusType, copy.Multiplier));
        Assert.Equal("★★★", Toolbox.ConvertNumToStar(3));
        // Encrypt must hide the plain text, and Decrypt must restore it exactly.
        var secret = Cypher.Encrypt("{\"nm\":\"亚瑟\"}");
        Assert.DoesNotContain("亚瑟", secret);
        Assert.Equal("{\"nm\":\"亚瑟\"}", Cypher.Decrypt(secret));
    }

    [Fact]
    public void ProbabilitiesKeepTheirRanges()
    {
        // Judge(1) succeeds. Over the sampled draws, the strong attribute rarity never gives 1 but
        // does give 2, and the weak one never gives 3. Boss treasure is 1 or 2, and normal
        // treasure is 0, 1 or 2.
        Assert.True(ProbabilityCalculator.Judge(1));
        Assert.Contains(ProbabilityCalculator.DecideEquipRarity(), new[] { Equip.Rarity.Normal, Equip.Rarity.Magic, Equip.Rarity.Rare, Equip.Rarity.Legend });
        var strong = Enumerable.Range(0, 200).Select(i => ProbabilityCalculator.DecideRarityForAttributeStrong()).ToList();
        Assert.DoesNotContain(1, strong);
        Assert.Contains(2, strong);
        Assert.DoesNotContain(3, Enumerable.Range(0, 200).Select(i => ProbabilityCalculator.DecideRarityForAttributeWeak()));
        Assert.Equal(new[] { 1, 2 }, Enumerable.Range(0, 500).Select(i => ProbabilityCalculator.BossTreasureType()).Distinct().OrderBy(i => i));
        Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 500).Select(i => ProbabilityCalculator.NormalTreasureType()).Distinct().OrderBy(i => i));
    }

    /// <summary>
    /// Creates a named child under parent, sets its active state and returns the added component of
    /// type T.
    /// </summary>
    static T Part<T>(GameObject parent, string name = "Part", bool active = true) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    [Fact]
    public void RowsShowEquipsAndHeroes()
    {
        Play("scene Camp");
        var hero = GameManager.instance.playerManager.players[1];
        var db = GameManager.instance.equipDatabase;
        // A Magic sword with effect 2, worn by hero 1, should fill the row with its stats, rarity,
        // effect text, its own image and the wearer's portrait. Background 1 is lit and the star
        // is hidden.
        var sword = db.AddRarity(db.GenerateById(1), Equip.Rarity.Magic);
        sword.effects.Add(db.GenerateEffectByID(2));
        sword.EquipPlayerID = hero.Id;
        GameManager.instance.inventoryManager.equips.Add(sword);

        var go = new GameObject("Row");
        var row = go.AddComponent<ItemSelectToggle>();
        row.itemName = Part<Text>(go);
        row.rarity = Part<Text>(go);
        row.effectDescription = Part<Text>(go);
        row.image = Part<Image>(go);
        row.equipped = Part<Image>(go, "Equipped", false);
        row.star = Part<Text>(go, "Star").gameObject;
        row.background = Enumerable.Range(0, 4).Select(i => Part<Image>(go, "Background" + i, false)).ToList();
        row.Initialize(sword);
        Assert.Equal(("铁剑\nHP0 ATK" + sword.TotalATK + " DEF0", "Magic", "攻击+10%", "equip_1", "player_1"), (row.itemName.text, row.rarity.text, row.effectDescription.text, row.image.sprite.name, row.equipped.sprite.name));
        Assert.True(row.background[1].gameObject.activeSelf && row.equipped.gameObject.activeSelf && !row.star.activeSelf);
        // ToggleFavorite shows the star and also writes the save, whose only equip then has fav 1.
        row.ToggleFavorite();
        Assert.True(row.star.activeSelf);
        Assert.Equal(1, GameDataManager.ToObject<SaveGamedata>(GameDataManager.Read()).eqs.Single().fav);

        var button = go.AddComponent<EquipButton>();
        button.image = row.image;
        // A null equip hides the image, while a soul equip shows its soul icon.
        button.Initialize(null);
        Assert.False(button.image.gameObject.activeSelf);
        button.Initialize(new Equip("亡灵之魂", 1, 1, 1));
        Assert.Equal("skill_233", button.image.sprite.name);

        var formation = go.AddComponent<FormationButton>();
        formation.info = row.itemName;
        formation.playerImage = row.image;
        // FormationButton shows the hero's name, race and level, plus the portrait.
        formation.Initialize(hero);
        Assert.Equal((hero.Name + "\nRace:战士\nLevel:1", "player_1"), (formation.info.text, formation.playerImage.sprite.name));

        var icon = go.AddComponent<StatusEffectIcon>();
        icon.icon = row.image;
        // A stun's sprite is passed straight on to the status icon.
        icon.Initialize(new Stun().GetSprite);
        Assert.Equal("skill_89", icon.icon.sprite.name);
    }
}
