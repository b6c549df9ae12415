/*
 * Runs the Dungeon scene through console commands to check the corridor of base pieces that grows
 * as the controller walks, footstep timing against game speed, and how party experience is shared
 * and logged.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DungeonTests : GameTest
{
    [Fact]
    public void WalkingAddsTheNextBaseAndRemovesTheOldest()
    {
        var screen = Play("scene Dungeon; wait 0.1; show");
        Assert.Matches("skybox: sky_(day|dusk|night)", screen);
        Assert.Equal(5, Regex.Matches(screen, "Base @").Count);
        // Moving past the next threshold spawns a Base0 clone ahead at z 25.2 and removes the
        // rearmost original Base, the one at z -3.8.
        screen = Play("move FPSController 0 0 5.5; move FPSController 0 0 5.6; show");
        Assert.Contains("Base0(Clone) @(-1.5, -3.0, 25.2)", screen);
        Assert.DoesNotContain("Base @(-1.5, -3.0, -3.8)", screen);
        // Further moves add a Base1 clone at z 31.0 and leave three of the five original Base
        // pieces.
        screen = Play("move FPSController 0 0 6; move FPSController 0 0 11.3; show");
        Assert.Contains("Base1(Clone) @(-1.5, -3.0, 31.0)", screen);
        Assert.Equal(3, Regex.Matches(screen, "Base @").Count);
    }

    [Fact]
    public void FootstepsFollowTheGameSpeedUntilStopped()
    {
        Play("scene Camp; scene Dungeon");
        // At speed 1, two seconds of walking play three footsteps. With gameSpeed at 2, the same
        // two seconds play five.
        Assert.Equal(3, Regex.Matches(Play("send GameManager PlayWalk; wait 2"), "footstep02").Count);
        ExploreManager.instance.gameSpeed = 2;
        Assert.Equal(5, Regex.Matches(Play("wait 2"), "footstep02").Count);
        Assert.DoesNotContain("footstep02", Play("send GameManager StopWalk; wait 2"));
    }

    [Fact]
    public void PartyExperienceWritesLevelUpsToTheBattleLog()
    {
        Play("scene Camp; scene Dungeon");
        var players = GameManager.instance.playerManager.players;
        // A hero at 0 HP and one out of the party (Position -1) get no experience. Only the first
        // hero takes all 45, rising two levels to 3, with two level-up lines in the log.
        players[1].HP = 0;
        players[2].Position = -1;
        var screen = Play("send GameManager AddEXP 45; show");
        Assert.Equal(2, Regex.Matches(screen, Regex.Escape(players[0].NameWithColor) + "等级上升").Count);
        Assert.Equal(new[] { 3, 1, 1 }, players.Select(p => p.Level));
        Assert.Equal(new[] { 45, 0, 0 }, players.Select(p => p.CurrentExp));
    }
}
