/*
 * Uses the same spawn-cursor scheme, with three regular level prefabs, occasional small levels and
 * a portal once the level score passes 80. Each roll picks one of five cases: three call
 * SpawnFirst, SpawnSecond or SpawnThird, one tries a small level, and the fifth spawns nothing, so
 * the cursor tries again next frame. The spawn methods append to theMap, shift the cursor by a gap
 * that depends on the previous prefab, instantiate, and clear LevelAppeared, so small levels never
 * come twice in a row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GenEasy : MonoBehaviour
{
    public GameObject[] SmallLevels; //massive of levels
    public GameObject[] Levels;
    public GameObject Portal;
    /// <summary>
    /// Static, so all instances share the last small level chosen; the gap tests compare the
    /// previous prefab against it.
    /// </summary>
    static GameObject small;
    public GameObject Box;
    bool portalSpawned;
    public Transform GenPoint; //point where to spawn
    /// <summary>
    /// Holds prefab references only; it is seeded with two Levels[0] so Last.Previous exists on the
    /// first spawn.
    /// </summary>
    LinkedList<GameObject> theMap = new LinkedList<GameObject>();
    int random;
    public bool LevelAppeared;
    void Start()
    {
        portalSpawned = false;
        theMap.AddFirst(Levels[0]);
        theMap.AddLast(Levels[0]); //spawn easy level
    }
    void Update()
    {
        // Values 0–4. Value 4 matches no case, so nothing is spawned and the cursor stays behind
        // GenPoint until a later frame.
        random = UnityEngine.Random.Range(0, 5);
        if (transform.position.x < GenPoint.position.x) //if nowhere to spawn
        {
            // Above 80 the regular branch stops, so the portal is the last piece this cursor
            // places.
            if (CurrentScore.localLevelScore > 80 && portalSpawned == false) //if the limit/max points is exceeded spawn a portal
            {
                theMap.AddAfter(theMap.Last, Portal);
                if (theMap.Count > 0) //shift position if not empty
                {
                    if (theMap.Last.Previous.Value == Levels[2])
                    {
                        transform.position = new Vector3(transform.position.x + 9, UnityEngine.Random.Range(9f, 12f), -1);
                    }
                    if (theMap.Last.Previous.Value == Levels[1])
                    {
                        transform.position = new Vector3(transform.position.x + 14, UnityEngine.Random.Range(9f, 12f), -1);
                    }
                    if (theMap.Last.Previous.Value == Levels[0])
                    {
                        transform.position = new Vector3(transform.position.x + 11, UnityEngine.Random.Range(9f, 12f), -1);
                    }
                }
                Instantiate(Portal, transform.position, Quaternion.identity);
                portalSpawned = true; //if portal was spawned, don't spawn anything other
            }
            if (CurrentScore.localLevelScore <= 80) //if max isn't reached
            {
                switch (random) //set the platforms to their places
                {
                    case 0:
                        SpawnFirst();
                        break;
                    case 1:
                        SpawnSecond();
                        break;
                    case 2:
                        SpawnThird();
                        break;
                    case 3:
                        // A small level needs the previous piece to be a regular one and a score
                        // from 5 to 70. Otherwise one of the three regular spawns is picked at
                        // equal odds.
                        if (LevelAppeared == false && CurrentScore.localLevelScore >= 5 && CurrentScore.localLevelScore <= 70)
                        {
                            // Range(0, 15) gives indices 0–14, so SmallLevels needs at least 15
                            // entries.
                            small = SmallLevels[UnityEngine.Random.Range(0, 15)];
                            theMap.AddAfter(theMap.Last, small);
                            if (theMap.Count > 0)
                            {
                                if (theMap.Last.Previous.Value == Levels[2])
                                {
                                    // Small levels get wider gaps: 18 after Levels[0] or Levels[2]
                                    // and 20 after Levels[1], with y random between 10 and 13.
                                    transform.position = new Vector3(transform.position.x + 18, UnityEngine.Random.Range(10f, 13f), -1);
                                }
                                if (theMap.Last.Previous.Value == Levels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 20, UnityEngine.Random.Range(10f, 13f), -1);
                                }
                                if (theMap.Last.Previous.Value == Levels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 18, UnityEngine.Random.Range(10f, 13f), -1);
                                }
                            }
                            Instantiate(small, transform.position, Quaternion.identity);
                            LevelAppeared = true;
                        }
                        else
                        {
                            switch (UnityEngine.Random.Range(0, 3))
                            {
                                case 0:
                                    SpawnFirst();
                                    break;
                                case 1:
                                    SpawnSecond();
                                    break;
                                case 2:
                                    SpawnThird();
                                    break;
                            }
                        }
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Gap before a Levels[0]: 11 after a small level, 7 after Levels[2], 9.5 after Levels[1] and 8
    /// after Levels[0]. For example, a cursor at x=40 after a Levels[2] moves to x=47.
    /// </summary>
    void SpawnFirst()
    {
        theMap.AddAfter(theMap.Last, Levels[0]);
        if (theMap.Count > 0)
        {
            if (theMap.Last.Previous.Value == small)
            {
                transform.position = new Vector3(transform.position.x + 11, UnityEngine.Random.Range(7f, 12f), -1);
            }
            if (theMap.Last.Previous.Value == Levels[2])
            {
                transform.position = new Vector3(transform.position.x + 7, UnityEngine.Random.Range(7f, 12f), -1);
            }
            if (theMap.Last.Previous.Value == Levels[1])
            {
                transform.position = new Vector3(transform.position.x + 9.5f, UnityEngine.Random.Range(7f, 12f), -1);
            }
            if (theMap.Last.Previous.Value == Levels[0])
            {
                transform.position = new Vector3(transform.position.x + 8, UnityEngine.Random.Range(7f, 12f), -1);
            }
        }
        Instantiate(Levels[0], transform.position, Quaternion.identity);
        LevelAppeared = false;
    }
    /// <summary>
    /// Gaps run 13, 8.5, 11 and 9 for a previous small, Levels[2], Levels[1] and Levels[0]. From 5
    /// points up, it has a one-in-two chance to drop a box within ±3 of the cursor's x and 16 above
    /// it.
    /// </summary>
    void SpawnSecond()
    {
        theMap.AddAfter(theMap.Last, Levels[1]);
        if (theMap.Count > 0)
        {
            if (theMap.Last.Previous.Value == small)
            {
                transform.position = new Vector3(transform.position.x + 13, UnityEngine.Random.Range(7f, 12f), -1);
            }
            if (theMap.Last.Previous.Value == Levels[2])
            {
                transform.position = new Vector3(transform.position.x + 8.5f, UnityEngine.Random.Range(7f, 12f), -1);
            }
            if (theMap.Last.Previous.Value == Levels[1])
            {
                transform.position = new Vector3(transform.position.x + 11, UnityEngine.Random.Range(7f, 12f), -1);
            }
            if (theMap.Last.Previous.Value == Levels[0])
            {
                transform.position = new Vector3(transform.position.x + 9, UnityEngine.Random.Range(7f, 12f), -1);
            }
        }
        if (UnityEngine.Random.Range(0, 2) == 0 && CurrentScore.localLevelScore >= 5)
        {
            float boxx = UnityEngine.Random.Range(transform.position.x - 3, transform.position.x + 3);
            Vector3 randomPos = new Vector3(boxx, transform.position.y + 16, transform.position.z);
            Instantiate(Box, randomPos, Quaternion.identity);
        }
        Instantiate(Levels[1], transform.position, Quaternion.identity);
        LevelAppeared = false;
    }
    /// <summary>
    /// Below 5 points it spawns a Levels[1] instead, so Levels[2] only appears from 5 points up.
    /// Its gaps are 11, 6, 8 and 7 for a previous small, Levels[2], Levels[1] and Levels[0].
    /// </summary>
    void SpawnThird()
    {
        if (CurrentScore.localLevelScore >= 5)
        {
            theMap.AddAfter(theMap.Last, Levels[2]);
            if (theMap.Count > 0)
            {
                if (theMap.Last.Previous.Value == small)
                {
                    transform.position = new Vector3(transform.position.x + 11, UnityEngine.Random.Range(7f, 12f), -1);
                }
                if (theMap.Last.Previous.Value == Levels[2])
                {
                    transform.position = new Vector3(transform.position.x + 6, UnityEngine.Random.Range(7f, 12f), -1);
                }
                if (theMap.Last.Previous.Value == Levels[1])
                {
                    transform.position = new Vector3(transform.position.x + 8, UnityEngine.Random.Range(7f, 12f), -1);
                }
                if (theMap.Last.Previous.Value == Levels[0])
                {
                    transform.position = new Vector3(transform.position.x + 7, UnityEngine.Random.Range(7f, 12f), -1);
                }
            }
            Instantiate(Levels[2], transform.position, Quaternion.identity);
            LevelAppeared = false;
        }
        else
        {
            SpawnSecond();
        }
    }
}
