/*
 * Keeps laying out level pieces ahead of a moving spawn point. Whenever this object's x is behind
 * GenPoint, Update picks a random category and appends the chosen prefab to a linked list. It then
 * moves this transform forward by a gap set by the previous list entry and the new piece, and
 * instantiates the prefab there. Regular pieces come from Levels and RotatingUpLevels. Pieces from
 * SmallLevels, BigLevels and SuperBigLevels depend on score thresholds and on LevelAppeared, which
 * stops two of them from following each other. Start must seed the list before Update runs,
 * because every placement reads the entry before the one just appended.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// At most one piece is placed per frame, so if GenPoint is far ahead it takes several frames to
/// catch up, each frame moving x forward by one gap.
/// </summary>
public class GenImpossible : MonoBehaviour
{
    /// <summary>
    /// Plain regular pieces. Indices 0 to 2 are used, so at least three entries are needed. The
    /// spacing checks treat Levels[i] and RotatingUpLevels[i] as the same kind of predecessor.
    /// </summary>
    public GameObject[] Levels;
    /// <summary>
    /// Indexed with Random.Range(0, 8), which returns 0 to 7, so at least eight entries are needed.
    /// </summary>
    public GameObject[] SmallLevels;
    /// <summary>
    /// Indexed with Random.Range(0, 11), which returns 0 to 10, so at least eleven entries are
    /// needed.
    /// </summary>
    public GameObject[] BigLevels;
    /// <summary>
    /// Indexed with Random.Range(0, 7), which returns 0 to 6, so at least seven entries are needed.
    /// </summary>
    public GameObject[] SuperBigLevels;
    /// <summary>
    /// Variants of Levels[0] to Levels[2], placed lower, with y between 3 and 7 instead of 7 and
    /// 12.
    /// </summary>
    public GameObject[] RotatingUpLevels;
    /// <summary>
    /// Holds the most recent small pick, so a later regular piece can recognise it by reference as
    /// its predecessor. Because it is static, every instance of this component shares it.
    /// </summary>
    static GameObject smallLevel;
    static GameObject bigLevel;
    static GameObject superBigLevel;
    /// <summary>
    /// Box and Gold are spawned only above plain Levels[1] pieces, in case 1.
    /// </summary>
    public GameObject Box;
    public GameObject Gold;
    /// <summary>
    /// Pieces keep being placed until this object's x is no longer below GenPoint's x.
    /// </summary>
    public Transform GenPoint;
    /// <summary>
    /// Holds prefab references in placement order. Entries are only appended, and only the newest
    /// one and the one before it are read.
    /// </summary>
    private LinkedList<GameObject> list = new LinkedList<GameObject>();
    /// <summary>
    /// Rerolled every frame to a value from 0 to 5, even on frames when nothing is placed.
    /// </summary>
    private int levelChoice = 0;
    /// <summary>
    /// Set true after a small, big or super big piece and false after any regular one. The special
    /// cases need it false, so two special pieces never sit next to each other.
    /// </summary>
    public bool LevelAppeared = false;
    /// <summary>
    /// space is extra horizontal gap added on top of most base spacings. For example, a Levels[0]
    /// after a Levels[0] moves x by 8 + 2 = 10.
    /// </summary>
    float space = 2f;

    /// <summary>
    /// Two Levels[0] entries mean the first placement already finds a Levels[0] predecessor. For
    /// example, a first plain Levels[2] moves x by 7 + 2 = 9.
    /// </summary>
    void Start()
    {
        list.AddFirst(Levels[0]);
        list.AddLast(Levels[0]);
    }

    void Update()
    {
        // The integer overload excludes its upper bound, so each of the six cases has an equal
        // chance.
        levelChoice = UnityEngine.Random.Range(0, 6);
        // The generator only runs while it is behind GenPoint. Each placement moves it forward,
        // which eventually ends the run.
        if (transform.position.x < GenPoint.position.x)
        {
            switch (levelChoice)
            {
                case 0:
                    // roll0 is 0, 1 or 2. That gives a two-in-three chance of the rotating variant
                    // and one in three of the plain one.
                    int roll0 = UnityEngine.Random.Range(0, 3);
                    if (roll0 == 0 || roll0 == 1)
                    {
                        // The piece is appended before the gap is measured. After this call
                        // list.Last is the new piece and list.Last.Previous is the piece placed
                        // before it, and that predecessor picks the gap.
                        list.AddAfter(list.Last, RotatingUpLevels[0]);
                        if (list.Count > 0)
                        {
                            // These ifs are independent rather than else-if. If several matched,
                            // the last match would set the position. If none matches, the
                            // transform stays where it is and the piece spawns at the previous
                            // spot.
                            if(list.Last.Previous.Value == bigLevel){
                            // Example: after a big piece at x = 100, this rotating piece goes to x
                            // = 100 + 27 + 2 = 129, with y between 3 and 7.
                            transform.position = new Vector3(transform.position.x+27f+space, UnityEngine.Random.Range(3f, 7f), -1);
                            }
                            // Super big pieces are the widest, so the gap after one is the largest
                            // here.
                            if(list.Last.Previous.Value == superBigLevel){
                            transform.position = new Vector3(transform.position.x+54f+space, UnityEngine.Random.Range(3f, 7f), -1);
                            }
                            if(list.Last.Previous.Value == smallLevel){
                            transform.position = new Vector3(transform.position.x+13f+space, UnityEngine.Random.Range(3f, 7f), -1);
                            }
                            if(list.Last.Previous.Value == Levels[2] || list.Last.Previous.Value == RotatingUpLevels[2]){
                            transform.position = new Vector3(transform.position.x+8f+space, UnityEngine.Random.Range(3f, 7f), -1);
                            }
                            if(list.Last.Previous.Value == Levels[1] || list.Last.Previous.Value == RotatingUpLevels[1])
                            {
                            transform.position = new Vector3(transform.position.x+11.5f+space, UnityEngine.Random.Range(3f, 7f), -1);
                            }
                            if(list.Last.Previous.Value == Levels[0] || list.Last.Previous.Value == RotatingUpLevels[0])
                            {
                            transform.position = new Vector3(transform.position.x+10f+space, UnityEngine.Random.Range(3f, 7f), -1);
                            }
                        }
                        // The list stores the prefab, not this clone, so later predecessor tests
                        // compare prefab references.
                        Instantiate(RotatingUpLevels[0], transform.position, Quaternion.identity);
                        // Clearing the flag after a regular piece lets the next roll place a
                        // special piece again.
                        LevelAppeared = false;
                    }

                    else
                    {
                        // The plain variant sits higher, with y between 7 and 12. Its base gaps
                        // are 2 units shorter than the rotating one's after small, Levels[0] and
                        // Levels[1] pieces.
                        list.AddAfter(list.Last, Levels[0]);
                        if (list.Count > 0)
                        {
                            if(list.Last.Previous.Value == bigLevel){
                            transform.position = new Vector3(transform.position.x+27f+space, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                            if(list.Last.Previous.Value == superBigLevel){
                            transform.position = new Vector3(transform.position.x+54f+space, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                            if(list.Last.Previous.Value == smallLevel){
                            transform.position = new Vector3(transform.position.x+11f+space, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                            if(list.Last.Previous.Value == Levels[2] || list.Last.Previous.Value == RotatingUpLevels[2]){
                            transform.position = new Vector3(transform.position.x+7f+space, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                            if(list.Last.Previous.Value == Levels[1] || list.Last.Previous.Value == RotatingUpLevels[1]){
                            transform.position = new Vector3(transform.position.x+9.5f+space, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                            if(list.Last.Previous.Value == Levels[0] || list.Last.Previous.Value == RotatingUpLevels[0]){
                            transform.position = new Vector3(transform.position.x+8f+space, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                        }
                        Instantiate(Levels[0], transform.position, Quaternion.identity);
                        LevelAppeared = false;
                    }
                    break;
                case 1:
                    // Only roll1 == 0 gives the rotating variant. That is one in three, the
                    // reverse of case 0's odds.
                    int roll1 = UnityEngine.Random.Range(0, 3);
                    if (roll1 == 0)
                    {
                        list.AddAfter(list.Last, RotatingUpLevels[1]);
                        if (list.Count > 0)
                        {
                            if(list.Last.Previous.Value == bigLevel){
                            transform.position = new Vector3(transform.position.x+30f+space, UnityEngine.Random.Range(3f,7f), -1);
                            }
                            if(list.Last.Previous.Value == superBigLevel){
                            transform.position = new Vector3(transform.position.x+53f+space, UnityEngine.Random.Range(3f,7f), -1);
                            }
                            if(list.Last.Previous.Value == smallLevel){
                            transform.position = new Vector3(transform.position.x+14f+space, UnityEngine.Random.Range(3f,7f), -1);
                            }
                            if(list.Last.Previous.Value == Levels[2] || list.Last.Previous.Value == RotatingUpLevels[2]){
                            transform.position = new Vector3(transform.position.x+9.5f+space, UnityEngine.Random.Range(3f,7f), -1);
                            }
                            if(list.Last.Previous.Value == Levels[1] || list.Last.Previous.Value == RotatingUpLevels[1]){
                            transform.position = new Vector3(transform.position.x+12f+space, UnityEngine.Random.Range(3f,7f), -1);
                            }
                            if(list.Last.Previous.Value == Levels[0] || list.Last.Previous.Value == RotatingUpLevels[0]){
                            transform.position = new Vector3(transform.position.x+10f+space, UnityEngine.Random.Range(3f,7f), -1);
                            }
                        }
                        Instantiate(RotatingUpLevels[1], transform.position, Quaternion.identity);
                        LevelAppeared = false;

                    }

                    else
                    {
                        // This plain Levels[1] branch adds no space to any gap. After a Levels[0],
                        // for example, it moves x by 9, while the rotating Levels[1] moves it by
                        // 10 + 2 = 12.
                        list.AddAfter(list.Last, Levels[1]);
                        if (list.Count > 0)
                        {
                            if(list.Last.Previous.Value == bigLevel){
                            // This branch adds no space, so the gaps before a plain Levels[1] are
                            // 2 units tighter than the base values used in most other branches.
                            transform.position = new Vector3(transform.position.x+29f, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                            if(list.Last.Previous.Value == superBigLevel){
                            transform.position = new Vector3(transform.position.x+53f, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                            if(list.Last.Previous.Value == smallLevel){
                            transform.position = new Vector3(transform.position.x+13f, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                            if(list.Last.Previous.Value == Levels[2] || list.Last.Previous.Value == RotatingUpLevels[2]){
                            transform.position = new Vector3(transform.position.x+8.5f, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                            if(list.Last.Previous.Value == Levels[1] || list.Last.Previous.Value == RotatingUpLevels[1]){
                            transform.position = new Vector3(transform.position.x+11f, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                            if(list.Last.Previous.Value == Levels[0] || list.Last.Previous.Value == RotatingUpLevels[0]){
                            transform.position = new Vector3(transform.position.x+9f, UnityEngine.Random.Range(7f, 12f), -1);
                            }
                        }
                        // Each Random.Range(0, 2) returns 0 or 1. Once the score is at least 5,
                        // there is a half chance of a pickup, and then an even split between Gold
                        // and Box.
                        if (UnityEngine.Random.Range(0, 2) == 0 && CurrentScore.localLevelScore >= 5)
                        {
                            // Example: for a piece at x = 50 and y = 9, the pickup goes somewhere
                            // from x = 47 to 53, at y = 25.
                            float randPosX = UnityEngine.Random.Range(transform.position.x-3f, transform.position.x+3f);
                            var randomizedPosition = new Vector3(randPosX, (transform.position.y) + 16f, transform.position.z);
                            if(UnityEngine.Random.Range(0,2) == 0){
                            Instantiate(Gold, randomizedPosition, Quaternion.identity);
                            }
                            else{
                            Instantiate(Box, randomizedPosition, Quaternion.identity);
                            }
                        }
                        Instantiate(Levels[1], transform.position, Quaternion.identity);
                        LevelAppeared = false;
                    }
                    break;
                case 2:
                    // Below a score of 10, goto case 1 runs case 1's body as if it had been
                    // rolled. At low scores this makes the Levels[1] family twice as likely as
                    // Levels[0].
                    if (CurrentScore.localLevelScore >= 10)
                    {
                        int roll2 = UnityEngine.Random.Range(0, 3);
                        // Two in three of these placements use the rotating Levels[2] variant.
                        if (roll2 == 0 || roll2 == 1)
                        {
                            list.AddAfter(list.Last, RotatingUpLevels[2]);
                            if (list.Count > 0)
                            {
                                if(list.Last.Previous.Value == bigLevel){
                                transform.position = new Vector3(transform.position.x+27f+space, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if(list.Last.Previous.Value == superBigLevel){
                                transform.position = new Vector3(transform.position.x+52f+space, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if(list.Last.Previous.Value == smallLevel){
                                transform.position = new Vector3(transform.position.x+12f+space, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                // The gap between two Levels[2]-family pieces is the tightest in
                                // this branch: 7 + 2 = 9.
                                if(list.Last.Previous.Value == Levels[2] || list.Last.Previous.Value == RotatingUpLevels[2]){
                                transform.position = new Vector3(transform.position.x+7f+space, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if(list.Last.Previous.Value == Levels[1] || list.Last.Previous.Value == RotatingUpLevels[1]){
                                transform.position = new Vector3(transform.position.x+9.5f+space, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if(list.Last.Previous.Value == Levels[0] || list.Last.Previous.Value == RotatingUpLevels[0]){
                                transform.position = new Vector3(transform.position.x+9f+space, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                            }
                            Instantiate(RotatingUpLevels[2], transform.position, Quaternion.identity);
                            LevelAppeared = false;
                        }

                        else
                        {
                            list.AddAfter(list.Last, Levels[2]);
                            if (list.Count > 0)
                            {
                                if(list.Last.Previous.Value == bigLevel){
                                transform.position = new Vector3(transform.position.x+26f+space, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if(list.Last.Previous.Value == superBigLevel){
                                transform.position = new Vector3(transform.position.x+52f+space, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if(list.Last.Previous.Value == smallLevel){
                                transform.position = new Vector3(transform.position.x+11f+space, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if(list.Last.Previous.Value == Levels[2] || list.Last.Previous.Value == RotatingUpLevels[2]){
                                // A plain Levels[2] after another Levels[2]-family piece moves x
                                // by only 6 + 2 = 8.
                                transform.position = new Vector3(transform.position.x+6f+space, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if(list.Last.Previous.Value == Levels[1] || list.Last.Previous.Value == RotatingUpLevels[1]){
                                transform.position = new Vector3(transform.position.x+8f+space, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if(list.Last.Previous.Value == Levels[0] || list.Last.Previous.Value == RotatingUpLevels[0]){
                                transform.position = new Vector3(transform.position.x+7f+space, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                            }
                            Instantiate(Levels[2], transform.position, Quaternion.identity);
                            LevelAppeared = false;
                        }
                    }

                    else goto case 1;
                    break;
                case 3:
                    // Small pieces need a score of at least 10 and a regular predecessor.
                    // Otherwise the roll goes to the fallback below.
                    if (!LevelAppeared && CurrentScore.localLevelScore >= 10)
                    {
                        // The pick is stored in the static field, so the next regular piece's
                        // smallLevel test matches this predecessor.
                        smallLevel = SmallLevels[UnityEngine.Random.Range(0, 8)];
                        list.AddAfter(list.Last, smallLevel);
                        if (list.Count > 0)
                        {
                            // Only regular predecessors are tested, because LevelAppeared keeps a
                            // special piece from directly following another.
                            if (list.Last.Previous.Value == Levels[2] || list.Last.Previous.Value == RotatingUpLevels[2])
                            {
                                // Example: after a Levels[2] piece, x moves by 19 + 2 = 21, and y
                                // is between 10 and 13.
                                transform.position = new Vector3(transform.position.x + 19f + space, UnityEngine.Random.Range(10f, 13f), -1);
                            }
                            if (list.Last.Previous.Value == Levels[1] || list.Last.Previous.Value == RotatingUpLevels[1])
                            {
                                transform.position = new Vector3(transform.position.x + 21f + space, UnityEngine.Random.Range(10f, 13f), -1);
                            }
                            if (list.Last.Previous.Value == Levels[0] || list.Last.Previous.Value == RotatingUpLevels[0])
                            {
                                transform.position = new Vector3(transform.position.x + 20f + space, UnityEngine.Random.Range(10f, 13f), -1);
                            }
                        }
                        Instantiate(smallLevel, transform.position, Quaternion.identity);
                        LevelAppeared = true;
                    }

                    else
                    {
                        // Picks evenly among the three regular cases. Case 2 may in turn drop to
                        // case 1 when the score is below 10.
                        int fallback = UnityEngine.Random.Range(0, 3);
                        if (fallback == 0) goto case 0;
                        if (fallback == 1) goto case 1;
                        goto case 2;
                    }
                    break;
                case 4:
                    // Big pieces have the lowest threshold of the special kinds: a score of at
                    // least 5.
                    if (!LevelAppeared && CurrentScore.localLevelScore >= 5)
                    {
                        // Stored statically so the next regular placement can match it as bigLevel
                        // and use the 26 to 30 unit gaps.
                        bigLevel = BigLevels[UnityEngine.Random.Range(0, 11)];
                        list.AddAfter(list.Last, bigLevel);
                        if (list.Count > 0)
                        {
                            if (list.Last.Previous.Value == Levels[2] || list.Last.Previous.Value == RotatingUpLevels[2])
                            {
                                // The integer overload of Random.Range(11, 13) returns only 11 or
                                // 12, so big pieces sit at whole-number heights. The other
                                // categories use float ranges.
                                transform.position = new Vector3(transform.position.x + 7f + space, (UnityEngine.Random.Range(11, 13)), -1);
                            }
                            if (list.Last.Previous.Value == Levels[1] || list.Last.Previous.Value == RotatingUpLevels[1])
                            {
                                transform.position = new Vector3(transform.position.x + 9f + space, (UnityEngine.Random.Range(11, 13)), -1);
                            }
                            if (list.Last.Previous.Value == Levels[0] || list.Last.Previous.Value == RotatingUpLevels[0])
                            {
                                transform.position = new Vector3(transform.position.x + 8f + space, (UnityEngine.Random.Range(11, 13)), -1);
                            }
                        }
                        Instantiate(bigLevel, transform.position, Quaternion.identity);
                        // Setting the flag makes the next roll of 3, 4 or 5 fall back to a regular
                        // piece.
                        LevelAppeared = true;
                    }

                    else
                    {
                        // Same fallback as case 3. Below a score of 5 every roll of 4 ends here.
                        int fallback = UnityEngine.Random.Range(0, 3);
                        if (fallback == 0) goto case 0;
                        if (fallback == 1) goto case 1;
                        goto case 2;
                    }
                    break;
                case 5:
                    // Super big pieces share the small pieces' threshold of a score of at least
                    // 10.
                    if (!LevelAppeared && CurrentScore.localLevelScore >= 10)
                    {
                        // The next regular piece reads this static field to pick its 52 to 54 unit
                        // gap.
                        superBigLevel = SuperBigLevels[UnityEngine.Random.Range(0, 7)];
                        list.AddAfter(list.Last, superBigLevel);
                        if (list.Count > 0)
                        {
                            if (list.Last.Previous.Value == Levels[2] || list.Last.Previous.Value == RotatingUpLevels[2])
                            {
                                // No space is added here, so the gap before a super big piece is
                                // the base value alone.
                                transform.position = new Vector3(transform.position.x + 6f, UnityEngine.Random.Range(11f, 13f), -1);
                            }
                            if (list.Last.Previous.Value == Levels[1] || list.Last.Previous.Value == RotatingUpLevels[1])
                            {
                                // Example: after a Levels[1] piece at x = 40, the super big piece
                                // goes to x = 49, with y between 11 and 13.
                                transform.position = new Vector3(transform.position.x + 9f, UnityEngine.Random.Range(11f, 13f), -1);
                            }
                            if (list.Last.Previous.Value == Levels[0] || list.Last.Previous.Value == RotatingUpLevels[0])
                            {
                                transform.position = new Vector3(transform.position.x + 8f, UnityEngine.Random.Range(11f, 13f), -1);
                            }
                        }
                        Instantiate(superBigLevel, transform.position, Quaternion.identity);
                        LevelAppeared = true;
                    }

                    else
                    {
                        // Same fallback as cases 3 and 4, so a blocked special roll still places
                        // exactly one regular piece.
                        int fallback = UnityEngine.Random.Range(0, 3);
                        if (fallback == 0) goto case 0;
                        if (fallback == 1) goto case 1;
                        goto case 2;
                    }
                    break;
            }
        }
    }
}
