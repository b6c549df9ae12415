/*
 * Shows the map zones that MapDatabase reports as accessible from the cleared place ids, once on
 * Start, and can hide them all again.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapCtrl : MonoBehaviour
{
    public static MapCtrl instance = null;
    //zone id 1, 2, 3...
    public List<GameObject> zones;

    void Awake()
    {
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        ShowAccessibleZone();
    }

    public void ShowAccessibleZone()
    {
        foreach (int zoneId in GameManager.instance.mapDatabase.SearchAccessibleZone(GameManager.instance.clearedPlaceId))
        {
            // Zone id 1 maps to zones[0]; an id of 0, or one above the list size (three in Camp),
            // throws ArgumentOutOfRangeException.
            zones[zoneId - 1].SetActive(true);
        }
    }

    public void HideAccessibleZone()
    {
        foreach (var zone in zones)
        {
            zone.SetActive(false);
        }
    }
}
