/*
 * Keeps the roster of recruited players, capped at 15, and derives the active party from it by
 * filtering on IsParty. New players take sequential ids from a counter held on GameManager.
 * Experience goes either to living party members or to one player found by id, and each grant is
 * followed by repeated LevelUp checks against the rows of levelEntity until no row matches. The
 * party's drop, experience and money modifiers are summed afresh from the current party on every
 * read.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class PlayerManager : MonoBehaviour
{
    const int MAX_PLAYER = 15;
    const int MAX_PARTY = 5;

    [SerializeField]
    private Entity_Level levelEntity;

    public List<Player> players = new List<Player>();

    [HideInInspector]
    public PlayerDatabase playerDB;



    void Awake()
    {
        playerDB = GetComponent<PlayerDatabase>();
    }


    /// <summary>
    /// Builds a new list on each call, so adding to or removing from the result leaves players
    /// untouched.
    /// </summary>
    public List<Player> Party()
    {
        return players.Where(p => p.IsParty()).ToList();
    }
    public List<Player> NotParty()
    {
        return players.Where(p => !p.IsParty()).ToList();
    }



    /// <summary>
    /// Refuses once the roster holds 15 players, and then no id is taken from the counter.
    /// Otherwise the id comes from GameManager.instance.PlayerLastID, which is then advanced, so
    /// ids follow insertion order.
    /// </summary>
    public bool AddPlayer(Player p)
    {
        if(IsPlayerMAX())
        {
            return false;
        }
        p.Id = GameManager.instance.PlayerLastID;
        GameManager.instance.PlayerLastID++;

        players.Add(p);
        return true;
    }
    public bool IsPlayerMAX()
    {
        if(players.Count>= MAX_PLAYER)
        {
            return true;
        }
        return false;
    }
    public bool RemovePlayer(Player p)
    {
        return players.Remove(p);
    }


    public void AddEXP(int exp)
    {
        // Only living party members gain experience; the while loop lets one large grant raise
        // several levels, logging once per level.
        foreach(Player p in Party().Where(p=>p.IsAlive()))
        {
            p.CurrentExp += exp;
            while (LevelUp(p)){
                ExploreManager.instance.battleCtrl.PrintLog(p.NameWithColor + "等级上升\r\r\r\r\r");
            }
        }
    }

    public void AddEXP(int exp,Player target)
    {
        foreach(Player p in players)
        {
            // Matches by Id rather than by reference, so the roster entry receives the experience
            // even when target is a different Player object.
            if(target.Id == p.Id)
            {
                p.CurrentExp += exp;
                while(LevelUp(p))
                {
                }
            }
        }
    }

    /// <summary>
    /// Scans levelEntity.param for the row whose level equals the player's level and levels up when
    /// CurrentExp has reached that row's experience. For example, at level 4 with a row of level 4
    /// and experience 120, a CurrentExp of 130 levels up and returns true. No matching row, or
    /// level 99 and above, returns false.
    /// </summary>
    public bool LevelUp(Player p)
    {
        if (IsMaxLevel(p.Level))
        {
            return false;
        }
        foreach (Entity_Level.Param levelSetting in levelEntity.param)
        {
            if (p.Level == levelSetting.level && p.CurrentExp >= levelSetting.experience)
            {
                p.LevelUp();
                return true;
            }
        }
        return false;
    }
    public bool LevelUpUseMoney(Player p,int exp)
    {
        if (IsMaxLevel(p.Level))
        {
            return false;
        }
        // The experience amount is also the money price; if UseMoney returns false, no experience
        // is added.
        if (GameManager.instance.UseMoney(exp))
        {
            AddEXP(exp,p);
            LevelUp(p);
            return true;
        }
        return false;
    }
    public int NextLevelUpExp(Player p)
    {
        if (IsMaxLevel(p.Level))
        {
            return 0;
        }
        foreach (Entity_Level.Param levelSetting in levelEntity.param)
        {
            if (p.Level == levelSetting.level)
            {
                return levelSetting.experience - p.CurrentExp;
            }
        }
        return -1;
    }
    bool IsMaxLevel(int level)
    {
        if(level >= 99)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// When the current level's row is read before the row nine levels up, the terms cancel to that
    /// later row's experience minus CurrentExp. At level 5 with CurrentExp 300 and a level 14 row
    /// of 2000, the result is 1700.
    /// </summary>
    public int Next10LevelUpExp(Player p)
    {
        if (p.Level >= 90)
        {
            return 0;
        }
        int currentExp = 0;
        int baseExp = 0;
        foreach (Entity_Level.Param levelSetting in levelEntity.param)
        {
            if (p.Level == levelSetting.level)
            {
                currentExp = levelSetting.experience - p.CurrentExp;
                baseExp = levelSetting.experience;
            }
            if (p.Level + 9 == levelSetting.level)
            {
                return levelSetting.experience + currentExp - baseExp;
            }
        }
        return -1;
    }


    public void CreateFirstPlayer()
    {
        Player p = playerDB.GenerateById(2, 0);
        p.Position = 0;
        Player p2 = playerDB.GenerateById(1, 0);
        p2.Position = 1;
        Player p3 = playerDB.GenerateById(23, 0);
        p3.Position = 2;
        AddPlayer(p);
        AddPlayer(p2);
        AddPlayer(p3);
    }


    public List<Player> CreateRandomPlayers(int generateNum=1,int soulType=0)
    {
        return playerDB.GenerateFromSoulType(generateNum,soulType);
    }


    /// <summary>
    /// The explicit type argument selects the LINQ Reverse, which returns a new sequence instead of
    /// reversing players in place; because AddPlayer appends, the most recently added player comes
    /// first.
    /// </summary>
    public List<Player> SortNewer()
    {
        return players.Reverse<Player>().ToList<Player>();
    }
    public List<Player> SortLevel()
    {
        return (from p in players orderby p.Level descending select p).ToList<Player>();
    }
    public List<Player> SortStrength()
    {
        return (from p in players orderby p.TotalStrength() descending select p).ToList<Player>();
    }


    public double PartyDropModifier
    {
        get{ return Party().Sum(p=> p.DropModifier );}
    }
    /// <summary>
    /// Experience and money modifiers start from a base of 1 while the drop modifier is a bare sum;
    /// party bonuses of 0.1 and 0.2 give an experience modifier of 1.3.
    /// </summary>
    public double PartyEXPModifier
    {
        get{ return 1 + Party().Sum(p=> p.ExpModifier );}
    }
    public double PartyMoneyModifier
    {
        get{ return 1 + Party().Sum(p=> p.MoneyModifier );}
    }
}
