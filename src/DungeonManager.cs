/*
 * Streams an endless corridor of dungeon segments ahead of the FPS controller. Update tracks the
 * controller's z position within each BaseSize-long segment. Near a segment's end it spawns the
 * next prefab in rotation beyond the last one and destroys the oldest segment. A flag stops this
 * from repeating until the controller is back near a segment's start.
 */
using System.Collections.Generic;
using UnityEngine;

public class DungeonManager : MonoBehaviour {

    public List<GameObject> dungeonPrefabs;
    public List<GameObject> baseGoList;
    private Queue<GameObject> baseGoQueue;

    public GameObject fpsController;
    public float BaseSize = 5.8f;
    private float lastBasePosition;
    private bool CanCreateNextBase = true;
    private int currentDungeonNum;

    void Start()
    {
        // Placement starts four segments out: 5.8 * 4 = 23.2, so the first spawned base sits at z
        // 25.2.
        lastBasePosition = BaseSize * 4;

        baseGoQueue = new Queue<GameObject>(baseGoList);

    }

    void Update()
    {
        // With BaseSize 5.8, z 10.9 leaves a remainder of 5.1, so spawning happens in the last 0.8
        // of a segment. CanCreateNextBase limits it to once per pass.
        if (fpsController.transform.localPosition.z % BaseSize > 5)
        {

            if (CanCreateNextBase)
            {
                CanCreateNextBase = false;
                CreateNextBase();
                RemoveOldGO();
            }
        }

        if (fpsController.transform.localPosition.z % BaseSize < 1)
        {
            CanCreateNextBase = true;
        }
    }

    private void CreateNextBase()
    {
        var go = Instantiate(dungeonPrefabs[currentDungeonNum]);
        
        currentDungeonNum += 1;

        // Wraps back to the first prefab after the last, cycling through the list in order.
        if (currentDungeonNum > dungeonPrefabs.Count-1)
        {
            currentDungeonNum = 0;
        }

        go.transform.localPosition = new Vector3(-1.5f, -3, lastBasePosition + 2);
        lastBasePosition += BaseSize;
        baseGoQueue.Enqueue(go);

    }

    private void RemoveOldGO()
    {
        // Each call removes at most one segment, which keeps the queue at five once it has grown
        // past that.
        if (baseGoQueue.Count > 5)
        {
            var oldGo = baseGoQueue.Dequeue();
            Destroy(oldGo);
        }
        
    }
    

}
