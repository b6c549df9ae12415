/*
 * Keeps the persistent game state: the first instance survives scene loads and later copies
 * destroy themselves. Awake collects the managers from its own object and loads the save; with no
 * save, it creates the first player and saves at once. Start then sets the music volume and shows
 * help on a new game. Save writes the same fields back into SaveGamedata, also on quit. The class
 * also spends money and spawns confirm and notification popups from prefabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;

    public GameObject confirmPrefab;
    public GameObject nortificationPrefab;
    public HelpCtrl helpCtrl;

    [HideInInspector] public MapDatabase mapDatabase;
    [HideInInspector] public EquipDatabase equipDatabase;
    [HideInInspector] public PlayerManager playerManager;
    [HideInInspector] public InventoryManager inventoryManager;
    [HideInInspector] public StructureManager structureManager;

    [HideInInspector] public List<int> clearedPlaceId = new List<int>();
    [HideInInspector] public int Money;
    [HideInInspector] public int PlayerLastID;
    [HideInInspector] public DateTime savedDateTime;
    [HideInInspector] public DateTime seenVideoDateTime;
    [HideInInspector] public float Bgm = 0.8f;
    private bool isNewGame;

    void Awake()
    {
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
            // Returning here keeps a duplicate from collecting components and reading the save
            // before it is destroyed.
            return;
        }
        DontDestroyOnLoad(gameObject);

        // These lookups need the managers on this same object; if one is missing, Load fails when
        // it uses it.
        mapDatabase = GetComponent<MapDatabase>();
        equipDatabase = GetComponent<EquipDatabase>();
        playerManager = GetComponent<PlayerManager>();
        inventoryManager = GetComponent<InventoryManager>();
        structureManager = GetComponent<StructureManager>();
        Load();
    }

    void Start()
    {
        // Start runs after the Awake calls, so SoundManager.instance is already set here.
        SoundManager.instance.SetBGMVolume(Bgm);
        if (isNewGame)
        {
            helpCtrl.ActivateFirstGame();
        }
    }

    void OnApplicationQuit()
    {
        Save(false);
    }

    private void Load()
    {
        string saved = GameDataManager.Read();
        if (saved == null)
        {
            print("New Game");
            isNewGame = true;
            savedDateTime = UnbiasedTime.Instance.Now();
            seenVideoDateTime = UnbiasedTime.Instance.Now();
            playerManager.CreateFirstPlayer();
            // Saving at once means the next launch finds a file and takes the load path instead.
            Save(false);
            return;
        }

        SaveGamedata data = GameDataManager.ToObject<SaveGamedata>(saved);
        // Rebuilding players runs Player's save-data constructor, which reaches
        // GameManager.instance; that works because instance was set earlier in Awake.
        playerManager.players = data.Players();
        inventoryManager.equips = data.Equips();
        inventoryManager.souls = data.souls;
        structureManager.structureLevels = data.sl;
        clearedPlaceId = data.cpi;
        PlayerLastID = data.pid;
        Money = data.mny;
        // tm and rtm were written by Save in the round-trip "o" format, which DateTime.Parse reads
        // back.
        savedDateTime = DateTime.Parse(data.tm);
        seenVideoDateTime = DateTime.Parse(data.rtm);
        Bgm = data.bgm;
    }

    public void Save(bool withNortification)
    {
        SaveGamedata data = new SaveGamedata(playerManager.players, inventoryManager.equips);
        data.cpi = clearedPlaceId;
        data.pid = PlayerLastID;
        data.mny = Money;
        data.souls = inventoryManager.souls;
        data.sl = structureManager.structureLevels;
        data.tm = savedDateTime.ToString("o");
        data.rtm = seenVideoDateTime.ToString("o");
        data.bgm = Bgm;
        GameDataManager.Write(data);

        if (withNortification)
        {
            Nortification("保存完成");
        }
    }

    /// <summary>
    /// Spends only when affordable: with Money 500, UseMoney(800) returns false and keeps 500,
    /// while UseMoney(500) leaves 0.
    /// </summary>
    public bool UseMoney(int money)
    {
        if (Money < money)
        {
            return false;
        }
        Money -= money;
        return true;
    }

    public Confirm Confirmation(string text)
    {
        Confirm confirm = Instantiate(confirmPrefab).GetComponent<Confirm>();
        confirm.description.text = text;
        return confirm;
    }

    public void Nortification(string text)
    {
        Instantiate(nortificationPrefab).GetComponent<Nortification>().description.text = text;
    }
}
