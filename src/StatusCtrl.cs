/*
 * Lists every player as a toggle row under its own transform; the list is built on Start and
 * rebuilt on the next Update after something sets changedState.
 */
using UnityEngine;

public class StatusCtrl : MonoBehaviour
{
    public static StatusCtrl instance = null;
    public GameObject playerSelectToggle;
    [HideInInspector]
    public bool changedState;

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
        CreatePlayerSelectToggle();
    }

    void Update()
    {
        if (changedState)
        {
            // The flag is cleared first, so several changes within one frame lead to a single
            // rebuild.
            changedState = false;
            CreatePlayerSelectToggle();
        }
    }

    public void CreatePlayerSelectToggle()
    {
        // Old rows are cleared before new ones are added; Unity's Destroy takes effect at frame
        // end, so the child list does not change during this loop.
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }

        foreach (var p in GameManager.instance.playerManager.players)
        {
            Instantiate(playerSelectToggle, transform).GetComponent<PlayerSelectToggleScript>().Initialize(p);
        }
    }
}
