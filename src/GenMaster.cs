/*
 * Spawns a run of level sections from prefab arrays while this object lies to the left of
 * GenPoint. Each spawn appends the chosen prefab to the levels list, moves this object right by a
 * gap chosen from the previous list entry and to a random height, then instantiates the prefab
 * there. The object's own position therefore acts as the cursor for the next section. The static
 * small, big and superBig fields remember the last special prefab of each kind so later gaps can
 * recognise it by reference. LevelAppeared keeps two special sections from following each other,
 * and once the score passes 150 a single Portal is placed and no more sections spawn while the
 * score stays above 150.
 */
using UnityEngine;

public class GenMaster : MonoBehaviour
{
    /// <summary>
    /// Basic sections; the code reads indices 0, 1 and 2, so at least three entries are needed.
    /// </summary>
    public GameObject[] Levels;
    /// <summary>
    /// Update picks indices 0 to 7 here, so at least eight prefabs are needed.
    /// </summary>
    public GameObject[] SmallLevels;
    /// <summary>
    /// Update picks indices 0 to 10 here, so at least eleven prefabs are needed.
    /// </summary>
    public GameObject[] BigLevels;
    /// <summary>
    /// Update picks indices 0 to 6 here, so at least seven prefabs are needed.
    /// </summary>
    public GameObject[] SuperBigLevels;
    /// <summary>
    /// Rotating variants paired by index with Levels; every gap check treats RotatingUpLevels[i]
    /// and Levels[i] as the same width. At least three entries are needed.
    /// </summary>
    public GameObject[] RotatingUpLevels;
    public GameObject Portal;
    /// <summary>
    /// Last small prefab chosen, null until the first one. The spawn methods compare the previous
    /// list entry with it by reference to pick the gap after a small section. Being static, the
    /// value is shared by every GenMaster and outlives this instance.
    /// </summary>
    private static GameObject small;
    private static GameObject big;
    private static GameObject superBig;
    public GameObject Box;
    public GameObject Gold;
    /// <summary>
    /// Set once the portal is placed and cleared only in Start, so the portal block runs at most
    /// once per instance.
    /// </summary>
    private bool portalAppeared;
    public Transform GenPoint;
    /// <summary>
    /// Every prefab placed, in order. Only Last and Last.Previous are read, to pick the gap for the
    /// next section, and entries are never removed.
    /// </summary>
    private System.Collections.Generic.LinkedList<GameObject> levels = new System.Collections.Generic.LinkedList<GameObject>();
    private int levelChoice;
    /// <summary>
    /// Extra gap in world units, added to most of the x offsets below.
    /// </summary>
    private float space = 2f;
    /// <summary>
    /// Set after a special section and cleared by every basic spawn, so Update only offers a
    /// special section when the previous spawn was basic.
    /// </summary>
    public bool LevelAppeared = false;

    /// <summary>
    /// Seeds the list so levels.Last is never null when the first AddAfter runs, since
    /// LinkedList.AddAfter throws on a null node. The first generated section then gets the gap
    /// used after Levels[0].
    /// </summary>
    private void Start()
    {
        portalAppeared = false;
        levels.AddFirst(Levels[0]);
        levels.AddLast(Levels[0]);
    }

    void Update()
    {
        // Random.Range(int, int) excludes its upper bound, so levelChoice is 0 to 5. Cases 0 to 2
        // are basic sections and 3 to 5 are special ones. The value is rolled every frame, even
        // when nothing spawns.
        levelChoice = Random.Range(0, 6);
        // Spawning happens only while this object is left of GenPoint. Each spawn normally moves
        // it right, and the test is checked again on the next frame, so at most one section is
        // added per frame until it passes GenPoint.
        if (transform.position.x < GenPoint.position.x)
        {
            // Past 150 points the portal is placed with the same pattern as a section: append,
            // move by a gap taken from the previous basic section, then instantiate. Example: at
            // 151 points after Levels[1], x grows by 14 and y becomes a value from 9 to 12.
            if (CurrentScore.localLevelScore > 150 && portalAppeared == false)
            {
                levels.AddAfter(levels.Last, Portal);
                if (levels.Count > 0)
                {
                    // Last is the Portal just appended, so Last.Previous is the section before it.
                    // Only the three basic widths are checked here.
                    if (levels.Last.Previous.Value == Levels[2] || levels.Last.Previous.Value == RotatingUpLevels[2])
                    {
                        transform.position = new Vector3(transform.position.x + 9, Random.Range(9f, 12f), -1f);
                    }
                    if (levels.Last.Previous.Value == Levels[1] || levels.Last.Previous.Value == RotatingUpLevels[1])
                    {
                        transform.position = new Vector3(transform.position.x + 14, Random.Range(9f, 12f), -1f);
                    }
                    if (levels.Last.Previous.Value == Levels[0] || levels.Last.Previous.Value == RotatingUpLevels[0])
                    {
                        transform.position = new Vector3(transform.position.x + 11, Random.Range(9f, 12f), -1f);
                    }
                }
                Instantiate(Portal, transform.position, Quaternion.identity);
                portalAppeared = true;
            }

            // At exactly 150 points sections still spawn and no portal appears. Above 150 this
            // block is skipped, so nothing further is generated after the portal.
            if (CurrentScore.localLevelScore <= 150)
            {
                switch (levelChoice)
                {
                    case 0:
                        SpawnLevel0();
                        break;
                    case 1:
                        SpawnLevel1();
                        break;
                    case 2:
                        SpawnLevel2();
                        break;
                    case 3:
                        // A special section needs the previous spawn to be basic and the score to
                        // be between 10 and 140 inclusive. Otherwise a basic section is spawned
                        // instead, so every roll that reaches the switch spawns something.
                        if (!LevelAppeared && CurrentScore.localLevelScore >= 10 && CurrentScore.localLevelScore <= 140)
                        {
                            small = SmallLevels[Random.Range(0, 8)];
                            levels.AddAfter(levels.Last, small);
                            if (levels.Count > 0)
                            {
                                // Within this class LevelAppeared is false only after a basic
                                // spawn or the Start seed, so only basic widths are checked.
                                // Example: after Levels[1], x grows by 21 + 2 = 23.
                                if (levels.Last.Previous.Value == Levels[2] || levels.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    transform.position = new Vector3(transform.position.x + 19f + space, Random.Range(10f, 14f), -1f);
                                }
                                if (levels.Last.Previous.Value == Levels[1] || levels.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 21f + space, Random.Range(10f, 14f), -1f);
                                }
                                if (levels.Last.Previous.Value == Levels[0] || levels.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 20f + space, Random.Range(10f, 14f), -1f);
                                }
                            }
                            // The new section is flagged right after instantiation, so the next
                            // special roll falls back to a basic section.
                            Instantiate(small, transform.position, Quaternion.identity);
                            LevelAppeared = true;
                        }
                        else
                        {
                            SpawnRandomLevel();
                        }
                        break;
                    case 4:
                        if (!LevelAppeared && CurrentScore.localLevelScore >= 10 &&
                            CurrentScore.localLevelScore <= 140)
                        {
                            big = BigLevels[Random.Range(0, 11)];
                            levels.AddAfter(levels.Last, big);
                            if (levels.Count > 0)
                            {
                                if (levels.Last.Previous.Value == Levels[2] || levels.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    // The int overload of Random.Range is used for y in this
                                    // branch, so the height is exactly 11 or 12, never a fraction.
                                    transform.position = new Vector3(transform.position.x + 7, Random.Range(11, 13), -1);
                                }
                                if (levels.Last.Previous.Value == Levels[1] || levels.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 9, Random.Range(11, 13), -1);
                                }
                                if (levels.Last.Previous.Value == Levels[0] || levels.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 8, Random.Range(11, 13), -1);
                                }
                            }
                            Instantiate(big, transform.position, Quaternion.identity);
                            LevelAppeared = true;
                        }
                        else
                        {
                            SpawnRandomLevel();
                        }
                        break;
                    case 5:
                        // Super big sections have a narrower window and stop at 130 points instead
                        // of 140.
                        if (!LevelAppeared && CurrentScore.localLevelScore >= 10 &&
                            CurrentScore.localLevelScore <= 130)
                        {
                            superBig = SuperBigLevels[Random.Range(0, 7)];
                            levels.AddAfter(levels.Last, superBig);
                            if (levels.Count > 0)
                            {
                                if (levels.Last.Previous.Value == Levels[2] || levels.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    transform.position = new Vector3(transform.position.x + 6, Random.Range(11f, 13f), -1f);
                                }
                                if (levels.Last.Previous.Value == Levels[1] || levels.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 9, Random.Range(11f, 13f), -1f);
                                }
                                if (levels.Last.Previous.Value == Levels[0] || levels.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 8, Random.Range(11f, 13f), -1f);
                                }
                            }
                            Instantiate(superBig, transform.position, Quaternion.identity);
                            LevelAppeared = true;
                        }
                        else
                        {
                            SpawnRandomLevel();
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Fallback used when a special section is refused. It picks one of the three basic spawns with
    /// equal odds, and each of them clears LevelAppeared.
    /// </summary>
    private void SpawnRandomLevel()
    {
        switch (Random.Range(0, 3))
        {
            case 0:
                SpawnLevel0();
                break;
            case 1:
                SpawnLevel1();
                break;
            case 2:
                SpawnLevel2();
                break;
        }
    }

    /// <summary>
    /// This spawns Levels[0], or its rotating variant with a 2 in 3 chance (roll is 0 or 1). The
    /// gap depends on the previous entry, which can be a special section.
    /// </summary>
    private void SpawnLevel0()
    {
        int roll = Random.Range(0, 3);
        if (roll == 0 || roll == 1)
        {
            levels.AddAfter(levels.Last, RotatingUpLevels[0]);
            if (levels.Count > 0)
            {
                // The big, superBig and small fields hold the last prefab of each kind and are
                // compared by reference. Gaps after special sections are the widest: a rotating
                // variant after superBig moves x by 54 + 2 = 56. If the previous entry matches
                // none of these checks, x stays where it was.
                if (levels.Last.Previous.Value == big)
                {
                    transform.position = new Vector3(transform.position.x + 27 + space, Random.Range(4f, 7f), -1f);
                }
                if (levels.Last.Previous.Value == superBig)
                {
                    transform.position = new Vector3(transform.position.x + 54 + space, Random.Range(4f, 7f), -1f);
                }
                if (levels.Last.Previous.Value == small)
                {
                    transform.position = new Vector3(transform.position.x + 11 + space, Random.Range(4f, 7f), -1f);
                }
                if (levels.Last.Previous.Value == Levels[2] || levels.Last.Previous.Value == RotatingUpLevels[2])
                {
                    transform.position = new Vector3(transform.position.x + 8 + space, Random.Range(4f, 7f), -1f);
                }
                if (levels.Last.Previous.Value == Levels[1] || levels.Last.Previous.Value == RotatingUpLevels[1])
                {
                    transform.position = new Vector3(transform.position.x + 9.5f + space, Random.Range(4f, 7f), -1f);
                }
                if (levels.Last.Previous.Value == Levels[0] || levels.Last.Previous.Value == RotatingUpLevels[0])
                {
                    transform.position = new Vector3(transform.position.x + 8 + space, Random.Range(4f, 7f), -1f);
                }
            }
            Instantiate(RotatingUpLevels[0], transform.position, Quaternion.identity);
            // Clearing the flag lets Update offer a special section again on a later frame.
            LevelAppeared = false;
        }
        else
        {
            // The static variant is placed higher, with y from 7 to 12, than the rotating one,
            // which gets 4 to 7.
            levels.AddAfter(levels.Last, Levels[0]);
            if (levels.Count > 0)
            {
                if (levels.Last.Previous.Value == big)
                {
                    transform.position = new Vector3(transform.position.x + 27 + space, Random.Range(7f, 12f), -1f);
                }
                if (levels.Last.Previous.Value == superBig)
                {
                    transform.position = new Vector3(transform.position.x + 54 + space, Random.Range(7f, 12f), -1f);
                }
                if (levels.Last.Previous.Value == small)
                {
                    transform.position = new Vector3(transform.position.x + 11 + space, Random.Range(7f, 12f), -1f);
                }
                if (levels.Last.Previous.Value == Levels[2] || levels.Last.Previous.Value == RotatingUpLevels[2])
                {
                    transform.position = new Vector3(transform.position.x + 7 + space, Random.Range(7f, 12f), -1f);
                }
                if (levels.Last.Previous.Value == Levels[1] || levels.Last.Previous.Value == RotatingUpLevels[1])
                {
                    transform.position = new Vector3(transform.position.x + 9.5f + space, Random.Range(7f, 12f), -1f);
                }
                if (levels.Last.Previous.Value == Levels[0] || levels.Last.Previous.Value == RotatingUpLevels[0])
                {
                    transform.position = new Vector3(transform.position.x + 8 + space, Random.Range(7f, 12f), -1f);
                }
            }
            Instantiate(Levels[0], transform.position, Quaternion.identity);
            LevelAppeared = false;
        }
    }

    /// <summary>
    /// Spawns Levels[1], or its rotating variant with a 1 in 3 chance (a roll of 0 out of 0 to 2).
    /// Only the static branch can add a pickup above the section.
    /// </summary>
    private void SpawnLevel1()
    {
        if (Random.Range(0, 3) == 0)
        {
            levels.AddAfter(levels.Last, RotatingUpLevels[1]);
            if (levels.Count > 0)
            {
                if (levels.Last.Previous.Value == big)
                {
                    transform.position = new Vector3(transform.position.x + 30 + space, Random.Range(3f, 7f), -1f);
                }
                if (levels.Last.Previous.Value == superBig)
                {
                    transform.position = new Vector3(transform.position.x + 53 + space, Random.Range(3f, 7f), -1f);
                }
                if (levels.Last.Previous.Value == small)
                {
                    transform.position = new Vector3(transform.position.x + 14 + space, Random.Range(3f, 7f), -1f);
                }
                if (levels.Last.Previous.Value == Levels[2] || levels.Last.Previous.Value == RotatingUpLevels[2])
                {
                    transform.position = new Vector3(transform.position.x + 9.5f + space, Random.Range(3f, 7f), -1f);
                }
                if (levels.Last.Previous.Value == Levels[1] || levels.Last.Previous.Value == RotatingUpLevels[1])
                {
                    transform.position = new Vector3(transform.position.x + 12 + space, Random.Range(3f, 7f), -1f);
                }
                if (levels.Last.Previous.Value == Levels[0] || levels.Last.Previous.Value == RotatingUpLevels[0])
                {
                    transform.position = new Vector3(transform.position.x + 10 + space, Random.Range(3f, 7f), -1f);
                }
            }
            Instantiate(RotatingUpLevels[1], transform.position, Quaternion.identity);
            LevelAppeared = false;
        }
        else
        {
            levels.AddAfter(levels.Last, Levels[1]);
            if (levels.Count > 0)
            {
                if (levels.Last.Previous.Value == big)
                {
                    // The offsets in this branch are fixed numbers; for example, after a small
                    // section x grows by 13.
                    transform.position = new Vector3(transform.position.x + 29, Random.Range(7f, 12f), -1f);
                }
                if (levels.Last.Previous.Value == superBig)
                {
                    transform.position = new Vector3(transform.position.x + 53, Random.Range(7f, 12f), -1f);
                }
                if (levels.Last.Previous.Value == small)
                {
                    transform.position = new Vector3(transform.position.x + 13, Random.Range(7f, 12f), -1f);
                }
                if (levels.Last.Previous.Value == Levels[2] || levels.Last.Previous.Value == RotatingUpLevels[2])
                {
                    transform.position = new Vector3(transform.position.x + 8.5f, Random.Range(7f, 12f), -1f);
                }
                if (levels.Last.Previous.Value == Levels[1] || levels.Last.Previous.Value == RotatingUpLevels[1])
                {
                    transform.position = new Vector3(transform.position.x + 11, Random.Range(7f, 12f), -1f);
                }
                if (levels.Last.Previous.Value == Levels[0] || levels.Last.Previous.Value == RotatingUpLevels[0])
                {
                    transform.position = new Vector3(transform.position.x + 9, Random.Range(7f, 12f), -1f);
                }
            }
            // From 5 points up, half of the static spawns get a pickup. Its x lies within 3 units
            // either side of the section and it sits 16 units above it, then Gold or Box is chosen
            // with equal odds. Pickups are not added to levels, so they never affect later gaps.
            if (Random.Range(0, 2) == 0 && CurrentScore.localLevelScore >= 5)
            {
                float pickupX = Random.Range(transform.position.x - 3, transform.position.x + 3);
                Vector3 pickupPosition = new Vector3(pickupX, transform.position.y + 16, transform.position.z);
                if (Random.Range(0, 2) == 0)
                    Instantiate(Gold, pickupPosition, Quaternion.identity);
                else
                    Instantiate(Box, pickupPosition, Quaternion.identity);

            }
            Instantiate(Levels[1], transform.position, Quaternion.identity);
            LevelAppeared = false;
        }
    }

    /// <summary>
    /// Below 5 points this hands over to SpawnLevel1, so Levels[2] and its rotating variant only
    /// appear from 5 points up. Example: at 3 points a roll of 2 in Update still produces a section
    /// from SpawnLevel1.
    /// </summary>
    private void SpawnLevel2()
    {
        if (CurrentScore.localLevelScore >= 5)
        {
            // roll is 0 to 2. The values 0 and 1 give the rotating variant, a 2 in 3 chance.
            int roll = Random.Range(0, 3);
            if (roll == 0 || roll == 1)
            {
                levels.AddAfter(levels.Last, RotatingUpLevels[2]);
                if (levels.Count > 0)
                {
                    // Example: after a small section, the rotating variant moves x by 12 + 2 = 14
                    // and y to a value from 3 to 7.
                    if (levels.Last.Previous.Value == big)
                    {
                        transform.position = new Vector3(transform.position.x + 27 + space, Random.Range(3f, 7f), -1f);
                    }
                    if (levels.Last.Previous.Value == superBig)
                    {
                        transform.position = new Vector3(transform.position.x + 52 + space, Random.Range(3f, 7f), -1f);
                    }
                    if (levels.Last.Previous.Value == small)
                    {
                        transform.position = new Vector3(transform.position.x + 12 + space, Random.Range(3f, 7f), -1f);
                    }
                    if (levels.Last.Previous.Value == Levels[2] || levels.Last.Previous.Value == RotatingUpLevels[2])
                    {
                        transform.position = new Vector3(transform.position.x + 7 + space, Random.Range(3f, 7f), -1f);
                    }
                    if (levels.Last.Previous.Value == Levels[1] || levels.Last.Previous.Value == RotatingUpLevels[1])
                    {
                        transform.position = new Vector3(transform.position.x + 9.5f + space, Random.Range(3f, 7f), -1f);
                    }
                    if (levels.Last.Previous.Value == Levels[0] || levels.Last.Previous.Value == RotatingUpLevels[0])
                    {
                        transform.position = new Vector3(transform.position.x + 9f + space, Random.Range(3f, 7f), -1f);
                    }
                }
                Instantiate(RotatingUpLevels[2], transform.position, Quaternion.identity);
                LevelAppeared = false;
            }
            else
            {
                levels.AddAfter(levels.Last, Levels[2]);
                if (levels.Count > 0)
                {
                    if (levels.Last.Previous.Value == big)
                    {
                        transform.position = new Vector3(transform.position.x + 26 + space, Random.Range(7f, 12f), -1f);
                    }
                    if (levels.Last.Previous.Value == superBig)
                    {
                        transform.position = new Vector3(transform.position.x + 52 + space, Random.Range(7f, 12f), -1f);
                    }
                    if (levels.Last.Previous.Value == small)
                    {
                        transform.position = new Vector3(transform.position.x + 11 + space, Random.Range(7f, 12f), -1f);
                    }
                    if (levels.Last.Previous.Value == Levels[2] || levels.Last.Previous.Value == RotatingUpLevels[2])
                    {
                        // Two static Levels[2] in a row use the smallest gap in this branch, 6 + 2
                        // = 8.
                        transform.position = new Vector3(transform.position.x + 6 + space, Random.Range(7f, 12f), -1f);
                    }
                    if (levels.Last.Previous.Value == Levels[1] || levels.Last.Previous.Value == RotatingUpLevels[1])
                    {
                        transform.position = new Vector3(transform.position.x + 8 + space, Random.Range(7f, 12f), -1f);
                    }
                    if (levels.Last.Previous.Value == Levels[0] || levels.Last.Previous.Value == RotatingUpLevels[0])
                    {
                        transform.position = new Vector3(transform.position.x + 7 + space, Random.Range(7f, 12f), -1f);
                    }
                }
                Instantiate(Levels[2], transform.position, Quaternion.identity);
                LevelAppeared = false;
            }
        }
        else
        {
            SpawnLevel1();
        }
    }
}
