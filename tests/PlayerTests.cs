/*
 * Checks PlayerManager and hero data in a fresh Camp: the starting roster, the roster cap,
 * levelling by experience and by money, sorting, equipment-based party modifiers, name and
 * potential colours, and a save round trip through JSON. The constructor loads Camp first because
 * the manager comes from GameManager.instance.
 */
using System.Linq;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// Assigned in the constructor, once Camp exists.
    /// </summary>
    readonly PlayerManager manager;

    public PlayerTests()
    {
        Play("scene Camp");
        manager = GameManager.instance.playerManager;
    }

    [Fact]
    public void FirstPlayersAreTwoOneAndTwentyThreeInTheParty()
    {
        Assert.Equal(new[] { "player_2", "player_1", "player_23" }, manager.players.Select(p => p.Image));
        // The starting heroes hold positions 0–2, so all of them are in the party and NotParty is
        // empty.
        Assert.Equal(new[] { 0, 1, 2 }, manager.Party().Select(p => p.Position));
        Assert.Equal(new[] { 0, 1, 2 }, manager.players.Select(p => p.Id));
        Assert.Empty(manager.NotParty());
    }

    [Fact]
    public void TeamIsFullAtFifteen()
    {
        // 3 starting + 12 added = 15 heroes, the cap, so the next add returns false. PlayerLastID
        // matches 15, and a later hero such as players[5] is outside the party.
        foreach (var p in manager.CreateRandomPlayers(12)) Assert.True(manager.AddPlayer(p));
        Assert.False(manager.AddPlayer(manager.CreateRandomPlayers()[0]));
        Assert.Equal(15, manager.players.Count);
        Assert.Equal(15, GameManager.instance.PlayerLastID);
        Assert.False(manager.players[5].IsParty());
    }

    [Fact]
    public void ExperienceLevelsUpByTheTableAndStopsAt99()
    {
        var p = manager.players[0];
        int hp = p.HP, atk = p.ATK;
        // Level 1 needs 10 exp for one level and 1000 for ten. 45 exp gives two levels, and each
        // level adds the integer part of hpUprate and atkUprate.
        Assert.Equal(10, manager.NextLevelUpExp(p));
        Assert.Equal(1000, manager.Next10LevelUpExp(p));
        manager.AddEXP(45, p);
        Assert.Equal(3, p.Level);
        Assert.Equal(hp + 2 * (int)p.hpUprate, p.HP);
        Assert.Equal(atk + 2 * (int)p.atkUprate, p.ATK);
        // At level 3 the next level needs 45 exp and ten levels need 1395.
        Assert.Equal(45, manager.NextLevelUpExp(p));
        Assert.Equal(1395, manager.Next10LevelUpExp(p));
        // A huge amount stops at level 99, where both remaining figures are 0 and paying for a
        // level is refused.
        manager.AddEXP(1000000, p);
        Assert.Equal(99, p.Level);
        Assert.Equal(0, manager.NextLevelUpExp(p));
        Assert.Equal(0, manager.Next10LevelUpExp(p));
        Assert.False(manager.LevelUpUseMoney(p, 10));
    }

    [Fact]
    public void LevelUpWithMoneyPaysOrRefuses()
    {
        var p = manager.players[0];
        // Money 15 covers the 10 needed at level 1 and leaves 5. The next level costs more than 5,
        // so it is refused and level and money stay unchanged.
        GameManager.instance.Money = 15;
        Assert.True(manager.LevelUpUseMoney(p, manager.NextLevelUpExp(p)));
        Assert.Equal(2, p.Level);
        Assert.Equal(5, GameManager.instance.Money);
        Assert.False(manager.LevelUpUseMoney(p, manager.NextLevelUpExp(p)));
        Assert.Equal(2, p.Level);
        Assert.Equal(5, GameManager.instance.Money);
    }

    [Fact]
    public void SortsOrderTheHeroes()
    {
        var players = manager.players;
        // SortNewer lists the latest hero first. 100 exp puts hero 1 first by level, and 10000 HP
        // puts hero 2 first by strength.
        manager.AddEXP(100, players[1]);
        players[2].HP = 10000;
        Assert.Equal(new[] { players[2], players[1], players[0] }, manager.SortNewer());
        Assert.Equal(players[1], manager.SortLevel()[0]);
        Assert.Equal(players[2], manager.SortStrength()[0]);
    }

    [Fact]
    public void PartyModifiersAndStrengthFollowTheWornEquips()
    {
        var db = GameManager.instance.equipDatabase;
        // An equip that sits unworn in the inventory changes nothing. Once EquipPlayerID names a
        // party hero, effects 4 and 5 give a 0.1 drop modifier and a 1.2 exp modifier, and the
        // ring's TotalPower adds to strength.
        var ring = db.AddRarity(db.GenerateById(5), Equip.Rarity.Rare);
        ring.effects.Add(db.GenerateEffectByID(4));
        ring.effects.Add(db.GenerateEffectByID(5));
        var p = manager.players[0];
        int strength = p.TotalStrength();
        GameManager.instance.inventoryManager.equips.Add(ring);
        Assert.Equal(0, manager.PartyDropModifier);
        Assert.Equal(strength, p.TotalStrength());

        ring.EquipPlayerID = p.Id;
        Assert.Equal(0.1, manager.PartyDropModifier, 6);
        Assert.Equal(1.2, manager.PartyEXPModifier, 6);
        Assert.Equal(1, manager.PartyMoneyModifier, 6);
        Assert.Equal(strength + ring.TotalPower, p.TotalStrength());
        // Taking the wearer out of the party returns the exp modifier to 1.
        p.Position = -1;
        Assert.Equal(1, manager.PartyEXPModifier, 6);
    }

    [Fact]
    public void NameAndPotentialAreColouredAt20And23()
    {
        var p = manager.players[0];
        // Below potential 20 the name is plain. At 20 the potential number turns orange, and at 23
        // the name turns red.
        p.Potential = 19;
        Assert.Equal(p.Name, p.NameWithColor);
        p.Potential = 20;
        Assert.Equal("<color=orange>20</color>", p.PotentialWithColor());
        p.Potential = 23;
        Assert.Equal("<color=red>" + p.Name + "</color>", p.NameWithColor);
        Assert.Equal("player_1", manager.players[1].GetSprite.name);
    }

    [Fact]
    public void SaveDataGivesBackTheSameHeroesAndEquips()
    {
        var db = GameManager.instance.equipDatabase;
        var sword = db.AddRarity(db.GenerateById(1), Equip.Rarity.Legend);
        sword.effects.Add(db.GenerateEffectByID(8));
        sword.EquipPlayerID = 1;
        sword.IsFavorite = true;
        var soul = new Equip("亡灵之魂", 10, 5, 3, true, 2);
        manager.AddEXP(500, manager.players[1]);

        // Serializes SaveGamedata to JSON and reads it back, then compares every hero field. It
        // also compares both equips: a generated legendary sword with one effect, and a soul built
        // from explicit stats.
        var data = GameDataManager.ToObject<SaveGamedata>(Newtonsoft.Json.JsonConvert.SerializeObject(new SaveGamedata(manager.players, new System.Collections.Generic.List<Equip> { sword, soul })));
        var players = data.Players();
        Assert.Equal(manager.players.Select(p => (p.Id, p.Name, p.Level, p.CurrentExp, p.HP, p.ATK, p.DEF, p.Race, p.Potential, p.Position, p.hpUprate, p.activeSkill.Name, string.Join(",", p.Attribute))),
            players.Select(p => (p.Id, p.Name, p.Level, p.CurrentExp, p.HP, p.ATK, p.DEF, p.Race, p.Potential, p.Position, p.hpUprate, p.activeSkill.Name, string.Join(",", p.Attribute))));
        var equips = data.Equips();
        Assert.Equal((1, 1, Equip.Rarity.Legend, sword.Uprate, true, 8), (equips[0].ID, equips[0].EquipPlayerID, equips[0].rarity, equips[0].Uprate, equips[0].IsFavorite, equips[0].effects.Single().ID));
        Assert.Equal(("亡灵之魂", Equip.Kind.Soul, 10, 5, 3, true, 2), (equips[1].Name, equips[1].kind, equips[1].BaseHP, equips[1].BaseATK, equips[1].BaseDEF, equips[1].IsFavorite, equips[1].EquipPlayerID));
    }
}
