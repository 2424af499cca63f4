/*
 * Moves this object as a spawn cursor. Whenever its x falls behind GenPoint, it steps x forward by
 * a gap chosen from the previous and new prefab, picks a y, and instantiates the prefab there.
 * theMap records only the sequence of prefabs, so the gap can depend on the piece before. Once the
 * level score passes 40, a single portal is placed and nothing more is spawned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GenBegin : MonoBehaviour
{
    public GameObject[] Levels; //massive of levels
    public GameObject Portal;
    /// <summary>
    /// Holds prefab references, not spawned objects, and only Last.Previous is read. Seeding two
    /// Levels[0] means Previous exists from the first spawn on.
    /// </summary>
    LinkedList<GameObject> theMap = new LinkedList<GameObject>();
    bool portalSpawned;
    public GameObject Box;
    public GameObject gold;
    public Transform GenPoint; //point where to spawn
    int random;

    void Start()
    {
        portalSpawned = false;
        theMap.AddFirst(Levels[0]);
        theMap.AddLast(Levels[0]); //spawn easy level
    }
    void Update()
    {
        // The integer Range excludes its upper bound, giving 0 or 1 with equal odds.
        random = UnityEngine.Random.Range(0, 2);
        // At most one piece is placed per frame; spawning continues over later frames until the
        // cursor passes GenPoint.
        if (transform.position.x < GenPoint.position.x) //if nowhere to spawn
        {
            // Above 40 the platform branch below is skipped, so after the portal the cursor spawns
            // nothing.
            if (CurrentScore.localLevelScore > 40 && portalSpawned == false) //if the limit/max points is exceeded spawn a portal
            {
                theMap.AddAfter(theMap.Last, Portal);
                if (theMap.Count > 0) //shift portal position
                {
                    if (theMap.Last.Previous.Value == Levels[1])
                    {
                        // The gap depends on the piece before: 14 after Levels[1] and 11 after
                        // Levels[0], with y random between 9 and 11.
                        transform.position = new Vector3(transform.position.x + 14, UnityEngine.Random.Range(9f, 11f), -1);
                    }
                    if (theMap.Last.Previous.Value == Levels[0])
                    {
                        transform.position = new Vector3(transform.position.x + 11, UnityEngine.Random.Range(9f, 11f), -1);
                    }
                }
                Instantiate(Portal, transform.position, Quaternion.identity);
                portalSpawned = true; //if portal was spawned, don't spawn anything other
            }
            if (CurrentScore.localLevelScore <= 40) //in the begin lvl we have only 2 types of platforms to spawn randomly
            {
                switch (random)
                {
                    case 0:
                        theMap.AddAfter(theMap.Last, Levels[0]); //add to list
                        if (theMap.Count > 0) //shift position if not empty
                        {
                            if (theMap.Last.Previous.Value == Levels[1])
                            {
                                // A Levels[0] goes 9.5 after Levels[1] or 8 after Levels[0], with
                                // y random between 7 and 12.
                                transform.position = new Vector3(transform.position.x + 9.5f, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                            if (theMap.Last.Previous.Value == Levels[0])
                            {
                                transform.position = new Vector3(transform.position.x + 8, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                        }
                        Instantiate(Levels[0], transform.position, Quaternion.identity);
                        break;
                    case 1:
                        theMap.AddAfter(theMap.Last, Levels[1]);
                        if (theMap.Count > 0)
                        {
                            if (theMap.Last.Previous.Value == Levels[1])
                            {
                                // A Levels[1] always sits at y=7. For example, a cursor at x=20
                                // after a Levels[0] moves to x=29.
                                transform.position = new Vector3(transform.position.x + 11, 7, -1);
                            }
                            if (theMap.Last.Previous.Value == Levels[0])
                            {
                                transform.position = new Vector3(transform.position.x + 9, 7, -1);
                            }
                        }
                        //sometimes box is spawned
                        if (UnityEngine.Random.Range(0, 3) == 0 && CurrentScore.localLevelScore >= 5) //if lvl >= 5 have a chance to spawn the box
                        {
                            float boxx = UnityEngine.Random.Range(transform.position.x - 3, transform.position.x + 3);
                            Vector3 randomPos = new Vector3(boxx, transform.position.y + 16, transform.position.z);
                            Instantiate(Box, randomPos, Quaternion.identity);
                        }
                        Instantiate(Levels[1], transform.position, Quaternion.identity);
                        break;
                }
            }
        }
    }
}
