/*
 * Spawns an endless row of level prefabs ahead of the player, and finally one portal, by moving
 * this object forward as a cursor for where the next piece goes. Each frame, Update rolls a piece
 * kind. While the cursor's x is still behind GenPoint, it appends the chosen prefab to levelList
 * and moves the cursor right by an offset that depends on which prefab came before, with a random
 * height for each kind. The score in CurrentScore decides which kinds may appear, when boxes drop,
 * and when the portal replaces normal pieces. Start must seed levelList before the first Update,
 * because every placement reads the entry before the newest one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 
public class GenNormal : MonoBehaviour
{
    /// <summary>
    /// Holds prefab references in placement order, not the spawned instances. Only the last two
    /// entries are ever read, to pick the gap before the newest piece.
    /// </summary>
    private LinkedList<GameObject> levelList = new LinkedList<GameObject>();
 
    /// <summary>
    /// Indexes 0, 1 and 2 are used, so at least three entries are needed. RotatingUpLevels is
    /// indexed the same way, and each index shares a spacing row with its counterpart.
    /// </summary>
    public GameObject[] Levels;
    /// <summary>
    /// Picked with Random.Range(0, 8), which returns 0 to 7, so at least eight entries are needed.
    /// </summary>
    public GameObject[] SmallLevels;
    public GameObject[] RotatingUpLevels;
    public GameObject Portal;
    /// <summary>
    /// The last small prefab chosen. Because it is static, it is shared by every GenNormal and
    /// outlives scene loads, and it is null until case 3 first runs.
    /// </summary>
    private static GameObject small;
    /// <summary>
    /// Dropped above some plain Levels[1] pieces in case 1.
    /// </summary>
    public GameObject Box;
   
    /// <summary>
    /// Cleared in Start and set once the portal is placed, so the portal appears at most once per
    /// run of this component.
    /// </summary>
    private bool PortalAppeared;
 
    public Transform GenPoint;
    /// <summary>
    /// Rolled every frame in the range 0 to 4. The switch handles only 0 to 3, so a roll of 4
    /// places nothing and the next frame rolls again.
    /// </summary>
    private int levelChoice;
 
    /// <summary>
    /// Set true right after a small level and cleared by every normal or rotating piece, so within
    /// this class case 3 never places two small levels in a row.
    /// </summary>
    public bool LevelAppeared;
 

    void Start()
    {
        PortalAppeared = false;
        // Seeds the list with two Levels[0] entries so that AddAfter(levelList.Last, ...) always
        // has a node and the first placed piece is spaced as if it followed Levels[0].
        levelList.AddFirst(Levels[0]);
 
        levelList.AddLast(Levels[0]);
    }
 
    void Update()
    {
        levelChoice = UnityEngine.Random.Range(0, 5);
        // Only one piece is placed per frame, and each placement moves the cursor right, so pieces
        // keep coming frame by frame until the cursor passes GenPoint.
        if (transform.position.x < GenPoint.position.x)
        {
            // Above 140 points the portal takes over. It is placed once, and because the block
            // below needs a score of 140 or less, nothing else is generated after it.
            if (CurrentScore.localLevelScore > 140 && PortalAppeared == false)
            {
 
                // The portal is appended before the checks, so Last.Previous is the piece placed
                // before it. Start's two entries guarantee that this node exists.
                levelList.AddAfter(levelList.Last, Portal);
                if (levelList.Count > 0)
                {
                    // Portal gaps are 9 after index 2, 14 after index 1 and 11 after index 0, at a
                    // height from 9 to 12.
                    if (levelList.Last.Previous.Value == Levels[2]
                        || levelList.Last.Previous.Value == RotatingUpLevels[2])
                    {
 
                        transform.position = new Vector3(transform.position.x + 9,
                            UnityEngine.Random.Range(9f, 12f), -1);
                    }
 
                    if (levelList.Last.Previous.Value == Levels[1]
                        || levelList.Last.Previous.Value == RotatingUpLevels[1])
                    {
 
                        transform.position = new Vector3(transform.position.x + 14,
                            UnityEngine.Random.Range(9f, 12f), -1);
                    }
 
                    if (levelList.Last.Previous.Value == Levels[0]
                        || levelList.Last.Previous.Value == RotatingUpLevels[0])
                    {
 
                        transform.position = new Vector3(transform.position.x + 11,
                            UnityEngine.Random.Range(9f, 12f), -1);
                    }
 
                }
 
                // Spawns the portal at the cursor, which stays at that spot afterwards.
                Instantiate(Portal, transform.position, Quaternion.identity);
                PortalAppeared = true;
                
            }
 
            if (CurrentScore.localLevelScore <= 140)
            {
                switch (levelChoice)
                {
                    case 0:
                        // Half the time the rotating-up version of index 0 is used. It is placed
                        // lower, with y from 3 to 7, than the plain version, whose y runs from 7
                        // to 12.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            levelList.AddAfter(levelList.Last, RotatingUpLevels[0]);
                            if (levelList.Count > 0)
                            {
                                // Each row adds its gap to the cursor's x, and only the row
                                // matching the previous prefab applies. For example, after
                                // Levels[1] a RotatingUpLevels[0] lands 11.5 + 1 = 12.5 units
                                // further right, at a new random height.
                                if (levelList.Last.Previous.Value == small)
                                {
                                    transform.position = new Vector3(transform.position.x + 13 + 1, 
                                        UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if (levelList.Last.Previous.Value == Levels[2] 
                                    || levelList.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    transform.position = new Vector3(transform.position.x + 8 + 1, 
                                        UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if (levelList.Last.Previous.Value == Levels[1]
                                    || levelList.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 11.5f + 1, 
                                        UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if (levelList.Last.Previous.Value == Levels[0]
                                    || levelList.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 10 + 1, 
                                        UnityEngine.Random.Range(3f, 7f), -1);
                                }
                            }
                            Instantiate(RotatingUpLevels[0], transform.position, Quaternion.identity);
                            // Clears the small-level block so that case 3 may place a small level
                            // next.
                            LevelAppeared = false;
                            
                        }
 
                        else
                        {
                            levelList.AddAfter(levelList.Last, Levels[0]);
                            if (levelList.Count > 0)
                            {
                                // Plain Levels[0] gaps are 12 after a small level, 8 after index
                                // 2, 10.5 after index 1 and 9 after index 0.
                                if (levelList.Last.Previous.Value == small)
                                {
                                    transform.position = new Vector3(transform.position.x + 11 + 1, 
                                        UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if (levelList.Last.Previous.Value == Levels[2] 
                                    || levelList.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    transform.position = new Vector3(transform.position.x + 7 + 1, 
                                        UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if (levelList.Last.Previous.Value == Levels[1]
                                    || levelList.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 9.5f + 1, 
                                        UnityEngine.Random.Range(7f, 12f), -1);
                                }
 
                                if (levelList.Last.Previous.Value == Levels[0]
                                    || levelList.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 8 + 1, 
                                        UnityEngine.Random.Range(7f, 12f), -1);
                                }
                            }
                            Instantiate(Levels[0], transform.position, Quaternion.identity);
                            LevelAppeared = false;
                        }
 
                        break;
                    case 1:
                        // One roll in three picks the rotating version here, unlike the even split
                        // in cases 0 and 2.
                        if (UnityEngine.Random.Range(0, 3) == 0)
                        {
                            levelList.AddAfter(levelList.Last, RotatingUpLevels[1]);
                            if (levelList.Count > 0)
                            {
                                // Gaps are 14, 9.5, 12 and 10 after a small level, index 2, index
                                // 1 and index 0, written without the separate + 1 used in cases 0
                                // and 2.
                                if (levelList.Last.Previous.Value == small)
                                {
                                    transform.position = new Vector3(transform.position.x + 14,
                                        UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if (levelList.Last.Previous.Value == Levels[2] 
                                    || levelList.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    transform.position = new Vector3(transform.position.x + 9.5f, 
                                        UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if (levelList.Last.Previous.Value == Levels[1]
                                    || levelList.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 12, 
                                        UnityEngine.Random.Range(3f, 7f), -1);
                                }
 
                                if (levelList.Last.Previous.Value == Levels[0]
                                    || levelList.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 10, 
                                        UnityEngine.Random.Range(3f, 7f), -1);
                                }
                            }
                            Instantiate(RotatingUpLevels[1], transform.position, Quaternion.identity);
                           
                            LevelAppeared = false;
                        }
 
                        else
                        {
 
                            levelList.AddAfter(levelList.Last, Levels[1]);
                            if (levelList.Count > 0)
                            {
                                // Plain Levels[1] gaps are 13, 8.5, 11 and 9 after a small level,
                                // index 2, index 1 and index 0.
                                if (levelList.Last.Previous.Value == small)
                                {
                                    transform.position = new Vector3(transform.position.x + 13, 
                                        UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if (levelList.Last.Previous.Value == Levels[2] 
                                    || levelList.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    transform.position = new Vector3(transform.position.x + 8.5f, 
                                        UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if (levelList.Last.Previous.Value == Levels[1]
                                    || levelList.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 11, 
                                        UnityEngine.Random.Range(7f, 12f), -1);
                                }
 
                                if (levelList.Last.Previous.Value == Levels[0]
                                    || levelList.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 9, 
                                        UnityEngine.Random.Range(7f, 12f), -1);
                                }
                            }
 
                            // From 5 points on, half of the plain Levels[1] pieces get a Box
                            // placed 16 units above the cursor, at a random x within 3 units
                            // either side of it.
                            if (UnityEngine.Random.Range(0, 2) == 0 && CurrentScore.localLevelScore >= 5)
                            {
                                float boxX = UnityEngine.Random.Range(transform.position.x - 3, transform.position.x + 3);
 
                                Vector3 boxPosition = new Vector3(boxX,
                                    transform.position.y + 16, transform.position.z);
                                Instantiate(Box, boxPosition, Quaternion.identity);
                            }
                            Instantiate(Levels[1], transform.position, Quaternion.identity);
                            LevelAppeared = false;
                        }
 
                        break;
                    case 2:
                        // Index 2 pieces need at least 5 points. Below that, the roll jumps to
                        // case 1.
                        if (CurrentScore.localLevelScore >= 5)
                        {
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                levelList.AddAfter(levelList.Last, RotatingUpLevels[2]);
                                if (levelList.Count > 0)
                                {
                                    // Gaps are 13, 8, 10.5 and 10 after a small level, index 2,
                                    // index 1 and index 0.
                                    if (levelList.Last.Previous.Value == small)
                                    {
                                        transform.position = new Vector3(transform.position.x + 12 + 1, 
                                            UnityEngine.Random.Range(3f, 7f), -1);
                                    }
                                    if (levelList.Last.Previous.Value == Levels[2] 
                                        || levelList.Last.Previous.Value == RotatingUpLevels[2])
                                    {
                                        transform.position = new Vector3(transform.position.x + 7 + 1, 
                                            UnityEngine.Random.Range(3f, 7f), -1);
                                    }
                                    if (levelList.Last.Previous.Value == Levels[1]
                                        || levelList.Last.Previous.Value == RotatingUpLevels[1])
                                    {
                                        transform.position = new Vector3(transform.position.x + 9.5f + 1, 
                                            UnityEngine.Random.Range(3f, 7f), -1);
                                    }
                                    if (levelList.Last.Previous.Value == Levels[0]
                                        || levelList.Last.Previous.Value == RotatingUpLevels[0])
                                    {
                                        transform.position = new Vector3(transform.position.x + 9 + 1, 
                                            UnityEngine.Random.Range(3f, 7f), -1);
                                    }
                                }
                                Instantiate(RotatingUpLevels[2], transform.position, Quaternion.identity);
                                LevelAppeared = false;
                            }
 
                            else
                            {
                                levelList.AddAfter(levelList.Last, Levels[2]);
                                if (levelList.Count > 0)
                                {
                                    // Plain Levels[2] has the shortest gaps: 11, 6, 8 and 7 after
                                    // a small level, index 2, index 1 and index 0.
                                    if (levelList.Last.Previous.Value == small)
                                    {
                                        transform.position = new Vector3(transform.position.x + 11, 
                                            UnityEngine.Random.Range(7f, 12f), -1);
                                    }
                                    if (levelList.Last.Previous.Value == Levels[2] 
                                        || levelList.Last.Previous.Value == RotatingUpLevels[2])
                                    {
                                        transform.position = new Vector3(transform.position.x + 6, 
                                            UnityEngine.Random.Range(7f, 12f), -1);
                                    }
                                    if (levelList.Last.Previous.Value == Levels[1]
                                        || levelList.Last.Previous.Value == RotatingUpLevels[1])
                                    {
                                        transform.position = new Vector3(transform.position.x + 8, 
                                            UnityEngine.Random.Range(7f, 12f), -1);
                                    }
                                    if (levelList.Last.Previous.Value == Levels[0]
                                        || levelList.Last.Previous.Value == RotatingUpLevels[0])
                                    {
                                        transform.position = new Vector3(transform.position.x + 7, 
                                            UnityEngine.Random.Range(7f, 12f), -1);
                                    }
                                }
                                Instantiate(Levels[2], transform.position, Quaternion.identity);
                                LevelAppeared = false;
                            }
                        }
                        else
                        {
                            goto case 1;
                        }
 
                        break;
                    case 3:
 
                        // A small level needs no small level just before it and a score from 5 to
                        // 130, so scores from 131 to 140 get no new small levels before the
                        // portal.
                        if (LevelAppeared == false 
                            && CurrentScore.localLevelScore >= 5 && CurrentScore.localLevelScore <= 130)
                        {
                            // Stored in the static field small so that the next piece can
                            // recognise it as the previous entry and use the small-level gap.
                            small = SmallLevels[UnityEngine.Random.Range(0, 8)];
                            levelList.AddAfter(levelList.Last, small);
                            if (levelList.Count > 0)
                            {
                                // There is no small-level row here, since LevelAppeared keeps
                                // small levels apart. Gaps are 19, 21 and 20 after index 2, 1 and
                                // 0, at a height from 10 to 13.
                                if (levelList.Last.Previous.Value == Levels[2] 
                                    || levelList.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    transform.position = new Vector3(transform.position.x + 19, 
                                        UnityEngine.Random.Range(10f, 13f), -1);
                                }
                                if (levelList.Last.Previous.Value == Levels[1]
                                    || levelList.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 21, 
                                        UnityEngine.Random.Range(10f, 13f), -1);
                                }
                                if (levelList.Last.Previous.Value == Levels[0]
                                    || levelList.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 20, 
                                        UnityEngine.Random.Range(10f, 13f), -1);
                                }
                               
                            }
                            Instantiate(small, transform.position, Quaternion.identity);
                            LevelAppeared = true;
                        }
 
                        else
                        {
                            // Otherwise one of cases 0, 1 and 2 is picked evenly, and case 2
                            // passes on to case 1 when the score is under 5.
                            int otherChoice = UnityEngine.Random.Range(0, 3);
                            if (otherChoice == 0)
                            {
                                goto case 0;
                            }
                            if (otherChoice == 1)
                            {
                                goto case 1;
                            }
                            goto case 2;
                        }
                        
 
                        break;
                }
            }
        } 
    }
}
