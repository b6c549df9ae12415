/*
 * Drives the Camp scene through console commands and checks both the printed screen dump and live
 * GameManager state. Each test gets a fresh program and save folder from GameTest. Play feeds
 * lines such as scene, wait, send, click, type and show, and returns only the text printed during
 * that call, which the assertions search. Some tests also change GameManager fields directly
 * between calls to set up cases that the UI can't reach quickly, such as old timestamps or a full
 * roster.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CampTests : GameTest
{
    /// <summary>
    /// Counts literal occurrences of part in text. Regex.Escape keeps characters such as the
    /// parentheses in "(Clone)" from being read as regex syntax.
    /// </summary>
    static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

    [Fact]
    public void NewGameIsSavedAndContinuedAfterAQuit()
    {
        // The one-second wait lets the camp finish starting up. With no save in the fresh folder,
        // New Game and the first help page show, and the three starting heroes each get a toggle.
        var screen = Play("scene Camp; wait 1; show");
        Assert.Contains("New Game", screen);
        Assert.Equal(3, Count(screen, "PlayerSelectToggle(Clone)"));
        Assert.Contains("Help0 (alpha 1)", screen);
        // AddSouls sets the money and souls that are checked after the reload, so the reload must
        // bring back these values.
        Play("send DebugCtrl AddSouls");
        // This volume must come back as 0.5 on the title music after the restart. With the save
        // deleted, the music falls back to 0.8.
        GameManager.instance.Bgm = 0.5f;
        var heroes = GameManager.instance.playerManager.players.Select(p => p.Name + p.Image).ToList();
        // The test quits before Reset and expects the state above to be stored. Reset leaves
        // persistentDataPath unchanged, so the next run reads the same folder.
        Engine.Quit();

        Engine.Reset();
        Assert.Contains("♪ title (0.5)", Play("scene Title; wait 0.1"));
        screen = Play("scene Camp; wait 1; show");
        // Continuing skips the New Game prompt and the first help page. The heroes come back in
        // the same order, with the same names and images.
        Assert.DoesNotContain("New Game", screen);
        Assert.DoesNotContain("  Help0", screen);
        Assert.Equal(heroes, GameManager.instance.playerManager.players.Select(p => p.Name + p.Image));
        Assert.Equal(10000, GameManager.instance.Money);
        Assert.Equal(new[] { 100, 80, 50 }, GameManager.instance.inventoryManager.souls);

        Engine.Reset();
        // Deleting the savedata file makes the next run start like a fresh install, with the
        // default 0.8 volume and New Game again.
        System.IO.File.Delete(System.IO.Path.Combine(Application.persistentDataPath, "savedata"));
        Assert.Contains("♪ title (0.8)", Play("scene Title; wait 0.1"));
        Assert.Contains("New Game", Play("scene Camp"));
    }

    [Fact]
    public void ConfirmDoesTheCallersActionOnOkOnly()
    {
        Play("scene Camp");
        int done = 0;
        // Confirmation returns the popup, and the caller attaches its own action to OK. The
        // counter shows whether that action ran.
        GameManager.instance.Confirmation("确认").OK.onClick.AddListener(() => done++);
        Assert.Contains("Description \"确认\"", Play("show"));
        // Cancel removes the popup without invoking the OK listeners, so done stays 0.
        Assert.DoesNotContain("Confirm(Clone)", Play("click Cancel; show"));
        Assert.Equal(0, done);
        GameManager.instance.Confirmation("确认").OK.onClick.AddListener(() => done++);
        Assert.DoesNotContain("Confirm(Clone)", Play("click OK; show"));
        Assert.Equal(1, done);
        // Nortification is a single notice that closes when the popup itself is clicked, taking
        // its text with it.
        GameManager.instance.Nortification("通知");
        Assert.Contains("Description \"通知\"", Play("show"));
        Assert.DoesNotContain("通知", Play("click Nortification(Clone); show"));
    }

    [Fact]
    public void DebugPanelChangesTheZonesAndHeroes()
    {
        Play("scene Camp; wait 0.1");
        // TapClear marks zones as cleared, so Zone3 appears. RemoveClear undoes this until even
        // Zone2 is hidden.
        var screen = Play("send DebugCtrl TapClear; show");
        Assert.Contains("Zone3", screen);
        screen = Play("send DebugCtrl RemoveClear; show");
        Assert.DoesNotContain("Zone2", screen);
        // type fills the Input field that TapClearFromInput reads. With 3, Zone2 returns but Zone3
        // stays hidden.
        screen = Play("type Input 3; send DebugCtrl TapClearFromInput; show");
        Assert.Contains("Zone2", screen);
        Assert.DoesNotContain("Zone3", screen);

        // TapLevelUp brings all three heroes to Lv 11. The test expects TapLevelUpInput with 50
        // typed to leave exactly three Lv 11 labels.
        Assert.Equal(3, Count(Play("send DebugCtrl TapLevelUp; show"), "Lv 11"));
        Assert.Equal(3, Count(Play("type Input 50; send DebugCtrl TapLevelUpInput; show"), "Lv 11"));
        // The trailing quote in "Lv 1\"" marks the end of the label, so Lv 11 doesn't match.
        // ReplacePlayer shows three fresh level-1 heroes. ReplaceSuperPlayer shows five, none
        // labelled as in the party, each with potential of at least 20.
        Assert.Equal(3, Count(Play("send DebugCtrl ReplacePlayer; show"), "Lv 1\""));
        screen = Play("send DebugCtrl ReplaceSuperPlayer; show");
        Assert.Equal(5, Count(screen, "Lv 1\""));
        Assert.DoesNotContain("队伍中", screen);
        Assert.All(GameManager.instance.playerManager.players, p => Assert.True(p.Potential >= 20));
        Play("send DebugCtrl AddSouls");
        Assert.Equal(new[] { 100, 80, 50 }, GameManager.instance.inventoryManager.souls);
        Assert.Equal(10000, GameManager.instance.Money);
    }

    [Fact]
    public void HiringShowsCandidatesAfterTheSummonAndAddsTheChosenOne()
    {
        Play("scene Camp; wait 0.1");
        // Hire 2 starts a summon. Its particle effect depends on whether the best candidate's
        // potential reaches 23. The candidate panel starts transparent with three choice buttons.
        var screen = Play("send HireCtrl Hire 2; wait 0.1; show");
        Assert.Contains(HireCtrl.instance.mostPotential >= 23 ? "Potential23Particle" : "Potential20Particle", screen);
        Assert.Contains("Characters (alpha 0)", screen);
        Assert.Equal(3, Count(screen, "PlayerChoiceButton(Clone)"));
        // After five seconds the effect is gone and the candidates are fully visible.
        screen = Play("wait 5; show");
        Assert.Contains("Characters (alpha 1)", screen);
        Assert.DoesNotContain("Particle", screen);
        // Picking a candidate asks for confirmation. OK adds a fourth hero, closes the popup and
        // writes the save, whose pds list then holds four entries.
        Assert.Contains("让其成为同伴吗？", Play("click PlayerChoiceButton(Clone); show"));
        screen = Play("click OK; show");
        Assert.Equal(4, Count(screen, "PlayerSelectToggle(Clone)"));
        Assert.DoesNotContain("  PopupPlayerSelect", screen);
        Assert.Equal(4, GameDataManager.ToObject<SaveGamedata>(GameDataManager.Read()).pds.Count);

        // 3 starting + 1 hired + 11 added = 15 heroes, so the next hire ends with a refusal notice
        // and the count stays at 15.
        foreach (var p in GameManager.instance.playerManager.CreateRandomPlayers(11)) GameManager.instance.playerManager.AddPlayer(p);
        screen = Play("send HireCtrl Hire 0; wait 6; click PlayerChoiceButton(Clone); click OK; show");
        Assert.Contains("角色数已最大", screen);
        Assert.Equal(15, GameManager.instance.playerManager.players.Count);
    }

    [Fact]
    public void StructureLevelUpAsksItsCostAndPays()
    {
        Play("scene Camp; wait 0.1");
        // The prompt shows a cost of 1000 money and 20 small souls. A new game lacks the souls, so
        // OK brings a notice and the structure stays at Lv:0.
        Assert.Contains("消费金额:1000 | 消耗小魂:20", Play("click Structure1; show"));
        var screen = Play("click OK; show");
        Assert.Contains("不够魂进行消耗", screen);
        Assert.Contains("Lv:0", screen);
        // After the notice is closed and AddSouls has run, the same upgrade succeeds: money goes
        // 10000 - 1000 = 9000 and small souls 100 - 20 = 80.
        screen = Play("click Nortification(Clone); send DebugCtrl AddSouls; click Structure1; click OK; show");
        Assert.Contains("中魂増加器 | Lv:1", screen);
        Assert.Equal(9000, GameManager.instance.Money);
        Assert.Equal(80, GameManager.instance.inventoryManager.souls[0]);
    }

    [Fact]
    public void HarvestAfterAnHourAndVideoAfterSixGiveSouls()
    {
        // Right after start-up there is no Harvest button.
        Play("scene Camp; wait 1.1");
        Assert.DoesNotContain("  Harvest", Play("show"));
        // Backdating savedDateTime by 181 minutes and seenVideoDateTime by 361 minutes puts both
        // past their thresholds, so the next 1.1 s wait shows Harvest.
        GameManager.instance.savedDateTime = DateTime.Now.AddMinutes(-181);
        GameManager.instance.seenVideoDateTime = DateTime.Now.AddMinutes(-361);
        var screen = Play("wait 1.1; show");
        Assert.Contains("  Harvest", screen);
        screen = Play("click Harvest; show");
        var weak = GameManager.instance.inventoryManager.souls[0];
        // The small-soul gain is random. The test accepts either the band 39–51 or the band
        // 78–102, and the same number must appear in the reward message.
        Assert.True(weak >= 39 && weak <= 51 || weak >= 78 && weak <= 102, "weak souls: " + weak);
        Assert.Contains("魂获得: 小" + weak, screen);
        // Harvesting resets savedDateTime to about now, so once the message has faded the button
        // stays hidden.
        Assert.DoesNotContain("  Harvest", Play("wait 3.1; show"));
        Assert.True((DateTime.Now - GameManager.instance.savedDateTime).TotalMinutes < 1);

        // Advertisement.Show reports Finished at once, and OK confirms the reward. The reward is
        // 100 of each soul size, added to the harvested amount, and the Video button then hides.
        screen = Play("click Video; click OK; show");
        Assert.Contains("魂获得: 小100 中100 大100", screen);
        Assert.Equal(weak + 100, GameManager.instance.inventoryManager.souls[0]);
        Assert.DoesNotContain("  Video", screen);
    }

    [Fact]
    public void HelpPagesOpenOnceAndFadeOut()
    {
        Play("scene Camp; wait 0.1");
        // Clicking the open first page hides it within 0.6 s. Page 2 fades in once, but after it
        // has been closed, SetHelp 2 no longer brings it back.
        Assert.DoesNotContain("  Help0", Play("click Help0; wait 0.6; show"));
        Assert.Contains("Help2 (alpha 1)", Play("send HelpCtrl SetHelp 2; wait 1; show"));
        Assert.DoesNotContain("  Help2", Play("click Help2; wait 0.6; send HelpCtrl SetHelp 2; show"));
        // OpenCurrentHelp still reopens the current page, with the button sound, starting from
        // alpha 0.
        var screen = Play("send HelpCtrl OpenCurrentHelp; show");
        Assert.Contains("♪ button", screen);
        Assert.Contains("Help2 (alpha 0", screen);
    }

    [Fact]
    public void MenuWindowClosesAfterItsAnimation()
    {
        Play("scene Camp");
        // CloseWindow leaves the window in place while its closing animation runs. Half a second
        // later the window is gone.
        Assert.Contains("MenuWindow", Play("send MenuWindow CloseWindow; show"));
        Assert.DoesNotContain("  MenuWindow", Play("wait 0.5; show"));
    }

    [Fact]
    public void SoundsPlayChangeMuteAndReportMissingClips()
    {
        Play("scene Camp; wait 0.1");
        // PlayBGM plays the named track on the GameManager's source at the default 0.8 volume.
        // MuteBGM true leaves no track playing.
        Assert.Contains("GameManager ♪camp (0.8)", Play("send GameManager PlayBGM camp; show"));
        Assert.Contains("GameManager ♪dungeon (0.8)", Play("send GameManager PlayBGM dungeon; wait 1.1; show"));
        Assert.DoesNotContain("♪", Play("send GameManager MuteBGM true; show"));
        // An unknown clip name is logged as missing and nothing plays.
        Assert.Contains("Missing Audio:nothing", Play("send GameManager PlaySE nothing"));
        var sounds = Play("send GameManager PlaySkillSE; send GameManager PlayCliticalAttackSE; send GameManager PlayGuardSE; send GameManager PlayEvadeSE; send GameManager PlayAttackSE");
        Assert.Contains("♪ se_maoudamashii_magical14 (1)", sounds);
        Assert.Contains("♪ se_maoudamashii_battle09 (1)", sounds);
        Assert.Contains("♪ se_maoudamashii_retro07 (1)", sounds);
        Assert.Contains("♪ se_maoudamashii_retro18 (1)", sounds);
        // The attack sound is one of battle01, 03 or 06, so a character class matches any of them.
        Assert.Matches("♪ se_maoudamashii_battle0[136] ", sounds);
        // ToggleMuteSE silences effects. Toggling it again and setting the volume to 0.3 brings
        // the button sound back at 0.3.
        Assert.DoesNotContain("♪", Play("send GameManager ToggleMuteSE; send GameManager PlayButtonSE"));
        Assert.Contains("♪ button (0.3)", Play("send GameManager ToggleMuteSE; send GameManager SetSEVolume 0.3; send GameManager PlayButtonSE"));
    }
}
