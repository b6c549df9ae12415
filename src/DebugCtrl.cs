/*
 * Debug buttons that rewrite GameManager state directly: they mark map places cleared, empty that
 * list, grant experience, replace the party and add souls and money. Handlers that change places
 * hide and then show the map's accessible zone, so MapCtrl redraws it from the new cleared list.
 * Handlers that change players rebuild the StatusCtrl player toggles when an instance exists. Two
 * handlers read a number from inputPlace.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugCtrl : MonoBehaviour
{
    public InputField inputPlace;

    void Start()
    {
        
    }

    public void TapClear()
    {

        // Marks ids 0 to AllPlaceIdNum()-1 as cleared; for example, 12 places adds 0 through 11.
        for (int i = 0; i < GameManager.instance.mapDatabase.AllPlaceIdNum(); i++)
        {
            GameManager.instance.clearedPlaceId.Add(i);
        }
 
        // Hiding before showing makes the redrawn zone reflect the updated clearedPlaceId.
        MapCtrl.instance.HideAccessibleZone();
        MapCtrl.instance.ShowAccessibleZone();
    }

    public void TapClearFromInput()
    {
        // The input is parsed on every loop test, so "5" adds ids 0 to 4. Text that is not an
        // integer throws FormatException before any id is added.
        for (int i = 0; i < Convert.ToInt32(inputPlace.text); i++)
        {
            GameManager.instance.clearedPlaceId.Add(i);
        }
        
        MapCtrl.instance.HideAccessibleZone();
        MapCtrl.instance.ShowAccessibleZone();
    }

    public void RemoveClear()
    {
        // A fresh empty list replaces the old one, so no place counts as cleared afterwards.
        GameManager.instance.clearedPlaceId = new List<int>();
        
        MapCtrl.instance.HideAccessibleZone();
        MapCtrl.instance.ShowAccessibleZone();
    }

    public void TapLevelUp()
    {
        foreach (var p in GameManager.instance.playerManager.players)
        {
            GameManager.instance.playerManager.AddEXP(1000, p);
        }
           
        // The toggle rebuild is skipped when no StatusCtrl instance exists.
        if (StatusCtrl.instance != null)
        {
            StatusCtrl.instance.CreatePlayerSelectToggle();
        }

        print("EXP 1000 ADDED");
    }

    public void TapLevelUpInput()
    {
        print(inputPlace.text + " EXP ADD");

        foreach (var p in GameManager.instance.playerManager.players)
        {
            // The text is parsed again for each player. Non-numeric text throws on the first
            // player, after the log line above has printed.
            GameManager.instance.playerManager.AddEXP(Convert.ToInt32(inputPlace.text), p);
        }

        if (StatusCtrl.instance != null)
        {
            StatusCtrl.instance.CreatePlayerSelectToggle();
        }

    }

    public void ReplacePlayer()
    {
        // The party is emptied before CreateFirstPlayer runs.
        GameManager.instance.playerManager.players = new List<Player>();
        GameManager.instance.playerManager.CreateFirstPlayer();
      
        if (StatusCtrl.instance != null)
        {
            StatusCtrl.instance.CreatePlayerSelectToggle();
        }
    }
        
    public void ReplaceSuperPlayer()
    {
        GameManager.instance.playerManager.players = new List<Player>();
        // The arguments 5 and 2 go to CreateRandomPlayers as given, and each returned player is
        // added through AddPlayer.
        var sp = GameManager.instance.playerManager.CreateRandomPlayers(5, 2);

        foreach (var p in sp)
        {
            GameManager.instance.playerManager.AddPlayer(p);
        }

        if (StatusCtrl.instance != null)
        {
            StatusCtrl.instance.CreatePlayerSelectToggle();
        }

    }

    public void AddSouls()
    {
        GameManager.instance.inventoryManager.AddSoulWeak(100);
        GameManager.instance.inventoryManager.AddSoulNormal(80);
        GameManager.instance.inventoryManager.AddSoulStrong(50);
        GameManager.instance.Money += 10000;
    }
}
