/*
 * Builds each scene by hand. Register keys the names Title, Camp and Dungeon to builder methods.
 * Each builder creates the scene's objects with small helpers, adds the game's components and
 * fills their fields. Private serialized fields are set through reflection, and data tables and
 * assets come from Resources. Templates for list rows, buttons and dialogs are built without a
 * parent and passed to Engine.Prefab, and the components later instantiate from the results.
 * Objects the game shows later start inactive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The game's scenes, built from its own components and wired as Unity's scene files would.
public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["Title"] = Title;
        Engine.scenes["Camp"] = Camp;
        Engine.scenes["Dungeon"] = Dungeon;
    }

    /// <summary>
    /// Creates an object with the listed component types, puts it under parent (or at the root when
    /// parent is null), then sets its active state; Label and Button build on this.
    /// </summary>
    static GameObject Go(string name, GameObject parent, bool active = true, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.parent = parent == null ? null : parent.transform;
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Go(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(string name, GameObject parent, UnityAction onClick = null, bool active = true)
    {
        var button = Go(name, parent, active).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    // a [SerializeField] field, as the scene's inspector sets it
    static void Set(object component, string field, object value)
    {
        // Only non-public instance fields declared on the component's own type are found; a
        // misspelled or renamed field makes GetField return null, and SetValue then throws a
        // NullReferenceException.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }

    static T Table<T>() where T : ScriptableObject
    {
        // Loads the asset named after the type from Resources/Data, e.g. Table<Entity_Zone>()
        // loads "Data/Entity_Zone"; a missing asset gives null.
        return Resources.Load<T>("Data/" + typeof(T).Name);
    }

    static void Title()
    {
        var canvas = Go("Canvas", null);
        var title = Label("Title", canvas).gameObject;
        var panels = Go("Panels", canvas);
        panels.AddComponent<CanvasGroup>();
        var left = Go("LeftPanel", panels, true, typeof(RectTransform));
        var right = Go("RightPanel", panels, true, typeof(RectTransform));

        var go = Go("TitleScript", canvas);
        var script = go.AddComponent<TitleScript>();
        // TitleScript and TitleCtrl below both receive these same two panel objects.
        script.leftPanel = left;
        script.rightPanel = right;
        script.sm = Label("SM", canvas);
        script.smjp = Label("SMJP", canvas);
        script.tapStart = Label("TapStart", canvas);
        // The lightning effect and the loading panel start inactive; the loading label is a child
        // of that panel.
        script.lightning = Go("Lightning", canvas, false).AddComponent<ParticleSystem>();
        script.loading = Label("Loading", Go("LoadingPanel", canvas, false));
        script.audioSource = go.AddComponent<AudioSource>();
        script.audioSource.clip = Resources.Load<AudioClip>("Audio/BGM/title");
        script.button = Resources.Load<AudioClip>("Audio/SE/button");

        var ctrl = go.AddComponent<TitleCtrl>();
        ctrl.title = title;
        ctrl.leftPanel = left;
        ctrl.rightPanel = right;
    }

    static void Camp()
    {
        // All managers sit on this one object because GameManager's Awake finds them with
        // GetComponent and loads the save through them, so they and their tables are added before
        // GameManager.
        var manager = Go("GameManager", null);
        var players = manager.AddComponent<PlayerDatabase>();
        Set(players, "playerEntity", Table<Entity_Player>());
        Set(players, "attributeEntity", Table<Entity_Attribute>());
        Set(players, "nameEntity", Table<Entity_CharacterName>());
        Set(players, "skillEntity", Table<Entity_ActiveSkill>());
        Set(manager.AddComponent<PlayerManager>(), "levelEntity", Table<Entity_Level>());
        var equips = manager.AddComponent<EquipDatabase>();
        Set(equips, "equipEntity", Table<Entity_Equip>());
        Set(equips, "effectEntity", Table<Entity_EquipEffect>());
        var places = manager.AddComponent<MapDatabase>();
        Set(places, "zoneEntity", Table<Entity_Zone>());
        Set(places, "placeEntity", Table<Entity_Place>());
        Set(places, "enemyEntity", Table<Entity_Enemy>());
        manager.AddComponent<InventoryManager>();
        // One cost per current level, five in all: level 0 costs 1000 money and 20 weak souls,
        // level 4 costs 100000 and 100; at level 5 StructureManager finds no cost and refuses.
        manager.AddComponent<StructureManager>().levelupCosts = new[] { 1000, 3000, 10000, 30000, 100000 }
            .Select((money, level) => new StructureLevelupCosts { money = money, weakSoul = 20 * (level + 1) }).ToList();
        manager.AddComponent<SoundManager>();
        var game = manager.AddComponent<GameManager>();

        var canvas = Go("Canvas", null);
        var debug = Go("DebugCtrl", canvas).AddComponent<DebugCtrl>();
        debug.inputPlace = Go("Input", debug.gameObject).AddComponent<InputField>();

        var map = Go("MapCtrl", canvas);
        // Zone1 to Zone3 start hidden; MapCtrl shows zone id n through zones[n - 1].
        map.AddComponent<MapCtrl>().zones = Enumerable.Range(1, 3).Select(i => Go("Zone" + i, map, false)).ToList();

        var status = Go("StatusCtrl", canvas).AddComponent<StatusCtrl>();
        // The row is built without a parent and handed to Engine.Prefab; StatusCtrl instantiates
        // it once per player under its own transform.
        var row = Go("PlayerSelectToggle", null);
        var toggle = row.AddComponent<PlayerSelectToggleScript>();
        toggle.NameAndLevel = Label("NameAndLevel", row);
        toggle.PImage = Go("Image", row).AddComponent<Image>();
        // The in-party marker starts hidden.
        toggle.inParty = Label("InParty", row, "队伍中", false).gameObject;
        status.playerSelectToggle = Engine.Prefab(row);

        var harvest = Go("SoulHarvestCtrl", canvas).AddComponent<SoulHarvestCtrl>();
        // Four structure buttons, one for each of the four entries in
        // StructureManager.structureLevels; each also gets a Text.
        harvest.structures = Enumerable.Range(0, 4).Select(i => Button("Structure" + i, harvest.gameObject).gameObject).ToList();
        foreach (var s in harvest.structures) s.AddComponent<Text>();
        harvest.soulHarvestGO = Button("Harvest", harvest.gameObject, harvest.TapSoulHarvest).gameObject;
        Go("HarvestParticle", harvest.soulHarvestGO).AddComponent<ParticleSystem>();
        harvest.videoRewardGO = Button("Video", harvest.gameObject).gameObject;

        var hire = Go("HireCtrl", canvas).AddComponent<HireCtrl>();
        hire.popupPlayerSelect = Go("PopupPlayerSelect", hire.gameObject, false);
        // The summon effect sits inside the hidden popup; HireCtrl.Hire opens the popup, refills
        // the characters group with candidate buttons and then activates the effect.
        var summon = hire.summonEffect = Go("SummonEffect", hire.popupPlayerSelect, false).AddComponent<SummonEffect>();
        summon.potential23particle = Go("Potential23Particle", summon.gameObject, false).AddComponent<ParticleSystem>();
        summon.potential20particle = Go("Potential20Particle", summon.gameObject, false).AddComponent<ParticleSystem>();
        summon.characters = Go("Characters", hire.popupPlayerSelect).AddComponent<CanvasGroup>();
        var choice = Go("PlayerChoiceButton", null);
        var choiceButton = choice.AddComponent<PlayerChoiceButton>();
        choiceButton.description = Label("Description", choice);
        choiceButton.characterImg = Go("Image", choice).AddComponent<Image>();
        // The candidate template's own Button calls its Tap; HireCtrl instantiates this template
        // once per candidate.
        choice.AddComponent<Button>().onClick.AddListener(choiceButton.Tap);
        hire.playerChoiceButton = Engine.Prefab(choice);

        var menu = Go("MenuWindow", canvas);
        menu.AddComponent<MenuWindow>();
        menu.AddComponent<Animator>().clips["Close"] = new KeyValuePair<float, string>(0.5f, "DeactiveMe");

        var help = Go("HelpCtrl", canvas);
        game.helpCtrl = help.AddComponent<HelpCtrl>();
        // Four hidden help pages, numbered 1 to 4 from the zero-based index; GameManager.Start
        // calls ActivateFirstGame on this HelpCtrl when no save existed.
        game.helpCtrl.helps = Enumerable.Range(0, 4).Select(i =>
        {
            var page = Button("Help" + i, help, null, false).gameObject;
            page.AddComponent<CanvasGroup>();
            page.AddComponent<Text>().text = "帮助 " + (i + 1);
            return page;
        }).ToList();

        var confirm = Go("Confirm", null);
        var dialog = confirm.AddComponent<Confirm>();
        var close = confirm.AddComponent<DestroyMe>();
        dialog.description = Label("Description", confirm);
        // OK and Cancel both close the dialog through DestroyMe; GameManager.Confirmation returns
        // the Confirm so callers can add their own OK listener.
        dialog.OK = Button("OK", confirm, close.Exec);
        Button("Cancel", confirm, close.Exec);
        game.confirmPrefab = Engine.Prefab(confirm);

        var nortification = Go("Nortification", null);
        nortification.AddComponent<Nortification>().description = Label("Description", nortification);
        // The whole notification is a button, so a click anywhere on it destroys it.
        nortification.AddComponent<Button>().onClick.AddListener(nortification.AddComponent<DestroyMe>().Exec);
        game.nortificationPrefab = Engine.Prefab(nortification);
    }

    static void Dungeon()
    {
        var explore = Go("ExploreManager", null).AddComponent<ExploreManager>();
        explore.battleCtrl = Go("BattleCtrl", null).AddComponent<BattleCtrl>();
        explore.battleCtrl.log = Label("Log", explore.battleCtrl.gameObject);

        var dungeon = Go("DungeonManager", null).AddComponent<DungeonManager>();
        // The three dungeon templates Base0 to Base2 go through Engine.Prefab, while the five Base
        // objects below stay as live scene objects.
        dungeon.dungeonPrefabs = Enumerable.Range(0, 3).Select(i => Engine.Prefab(Go("Base" + i, null))).ToList();
        dungeon.baseGoList = Enumerable.Range(0, 5).Select(i => Go("Base", null)).ToList();
        // Base i sits at z = BaseSize * (i - 1) + 2, so the bases are spaced one BaseSize apart,
        // starting one size behind the second; with a BaseSize of 10 the z values are -8, 2, 12,
        // 22, 32.
        for (int i = 0; i < 5; i++) dungeon.baseGoList[i].transform.localPosition = new Vector3(-1.5f, -3, dungeon.BaseSize * (i - 1) + 2);
        dungeon.fpsController = Go("FPSController", null);

        // Every Material under Resources/Skybox becomes a skybox option, in the order LoadAll
        // returns them.
        Go("SkyboxChanger", null).AddComponent<SkyboxChanger>().skyboxs = Resources.LoadAll<Material>("Skybox").ToList();
    }
}
