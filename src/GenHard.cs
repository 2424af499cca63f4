/*
 * Builds an endless chain of platform pieces by moving its own transform forward and instantiating
 * prefabs at that spot. Each frame that this object's x is behind GenPoint's x, Update picks one
 * of five piece kinds and appends the chosen prefab to RanArray. It then moves the transform by a
 * gap that depends on both the new piece and the piece appended just before it, and spawns the
 * prefab there. Regular pieces clear LevelAppeared and small or big pieces set it, so a special
 * piece is followed by a regular one unless something else changes that field. While the VIP
 * PlayerPrefs key reads "Bought" and the local score is above 100, regular spawning is skipped and
 * a single portal is placed instead.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GenHard : MonoBehaviour{

    /// <summary>
    /// Regular pieces; only indices 0 to 2 are used, and Levels[0] also seeds the chain in Start.
    /// </summary>
    public GameObject[] Levels;
    /// <summary>
    /// Indexed with Random.Range(0, 8), so it needs at least 8 entries (indices 0 to 7).
    /// </summary>
    public GameObject[] SmallLevels;
    /// <summary>
    /// Indexed with Random.Range(0, 11), so it needs at least 11 entries (indices 0 to 10).
    /// </summary>
    public GameObject[] BigLevels;
    /// <summary>
    /// Paired with Levels by index: when measuring a gap, a previous RotatingUpLevels[i] counts the
    /// same as Levels[i], but rotating pieces themselves are placed lower (y 3 to 7 instead of 7 to
    /// 12).
    /// </summary>
    public GameObject[] RotatingUpLevels;

    public GameObject Portal;

	/// <summary>
	/// Static, so it is shared by every GenHard instance and keeps its value across scene loads; it
	/// holds the last small prefab chosen, so the next piece can tell whether it follows that
	/// prefab.
	/// </summary>
	private static GameObject NewSmallLevel;
	/// <summary>
	/// Same role as NewSmallLevel for the last big prefab chosen.
	/// </summary>
	private static GameObject NewBigLevel;

    /// <summary>
    /// Set once the portal has been placed, so the portal block runs at most once per Start.
    /// </summary>
    private bool portalSpawned = false;

    public GameObject Box;
    public GameObject Gold;
    /// <summary>
    /// Extra spacing added to most regular-piece gaps; the Levels[1] branch, the small, big and
    /// portal placements leave it out.
    /// </summary>
    float BoostX = 2f;

    /// <summary>
    /// Spawning continues frame after frame while this object's x is smaller than this point's x.
    /// </summary>
    public Transform GenPoint;

    /// <summary>
    /// Ordered record of the prefabs placed; only the last node and the one before it are ever
    /// read, to choose the gap.
    /// </summary>
    LinkedList<GameObject> RanArray = new LinkedList<GameObject>();

    int levelChoice;

    /// <summary>
    /// True right after a small or big piece; cases 3 and 4 refuse to place another while it is
    /// true.
    /// </summary>
    public bool LevelAppeared = false;

	void Start () {
        portalSpawned = false;

		// Two seed entries guarantee RanArray.Last.Previous exists on the first append, so the
		// first real piece is spaced as if it followed Levels[0].
		RanArray.AddFirst(Levels[0]);
		RanArray.AddLast(Levels[0]); // ставим первый уровень в начало цепи
    }

    void Update()
    {
        // The integer overload excludes the upper bound, giving 0 to 4, one value per case; it is
        // drawn every frame but only used when a piece is spawned.
        levelChoice = UnityEngine.Random.Range(0, 5); // выбираем рандомный уровень
        // Each spawn pushes this object's x forward, so this keeps adding one piece per frame
        // until x passes GenPoint's x.
        if ((transform.position.x < GenPoint.position.x)) // Проверка: далеко ли еще персонаж до конца цепи
        {
			// Скрытый уровень

			if (CurrentScore.localLevelScore > 100 && !portalSpawned && PlayerPrefs.GetString("VIP") == "Bought")
            {
                // The portal is appended first, so Last is the portal and Last.Previous is the
                // piece placed before it.
                RanArray.AddAfter(RanArray.Last, Portal);
                if (RanArray.Count > 0)
                {
                    if (RanArray.Last.Previous.Value == Levels[2] || RanArray.Last.Previous.Value == RotatingUpLevels[2])
                    {
                        // Example: after Levels[2] or RotatingUpLevels[2] the portal goes 9 units
                        // further along x at a random height 9 to 12; if the previous piece is
                        // none of the three regular kinds, the position is left unchanged.
                        transform.position = new Vector3(transform.position.x + 9f, UnityEngine.Random.Range(9f, 12f), -1);
                    }
                    if (RanArray.Last.Previous.Value == Levels[1] || RanArray.Last.Previous.Value == RotatingUpLevels[1])
                    {
                        transform.position = new Vector3(transform.position.x + 14f, UnityEngine.Random.Range(9f, 12f), -1);
                    }
                    if (RanArray.Last.Previous.Value == Levels[0] || RanArray.Last.Previous.Value == RotatingUpLevels[0])
                    {
                        transform.position = new Vector3(transform.position.x + 11f, UnityEngine.Random.Range(9f, 12f), -1);
                    }
                }
                // The portal prefab itself is spawned at the adjusted position; RanArray keeps
                // only the prefab reference.
                Instantiate(Portal, transform.position, Quaternion.identity); // Появление секрета

                // With VIP bought and score above 100 the regular branch below is also skipped, so
                // after this nothing more is placed while those conditions hold.
                portalSpawned = true;
            }


            // Обычный спавн уровней


			if (CurrentScore.localLevelScore <= 100 && PlayerPrefs.GetString("VIP") == "Bought" || PlayerPrefs.GetString("VIP") != "Bought")
            {
				// Reached when the VIP key is not "Bought", or when it is and the score is 100 or
				// less, since && binds tighter than || in that condition.
				switch (levelChoice)
				{
					case 0:

                        // Values 0 and 1 of 0 to 2 choose the rotating piece, a 2 in 3 chance; 2
                        // chooses the plain Levels[0].
                        int roll0 = UnityEngine.Random.Range(0, 3);
                        if(roll0 == 0 || roll0 == 1)
                        {
                            // The new prefab is appended before measuring, so every check below
                            // inspects the piece placed before it.
                            RanArray.AddAfter(RanArray.Last, RotatingUpLevels[0]);  // случайный выбор уровня
                            if (RanArray.Count > 0) // проверка чтоб при первом запуске не было null
                            {
                                // Matches when the previous piece was the big prefab most recently
                                // picked in case 4.
                                if (RanArray.Last.Previous.Value == NewBigLevel)
                                {
                                    // Example: after a big piece x grows by 29 + 2 = 31 and y is
                                    // drawn from 3 to 7.
                                    transform.position = new Vector3(transform.position.x + 29 + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if (RanArray.Last.Previous.Value == NewSmallLevel)
                                {
                                    transform.position = new Vector3(transform.position.x + 13 + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[2] || RanArray.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    transform.position = new Vector3(transform.position.x + 8 + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[1] || RanArray.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    // Example: after Levels[1] or RotatingUpLevels[1] x grows by
                                    // 11.5 + 2 = 13.5.
                                    transform.position = new Vector3(transform.position.x + 11.5f + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[0] || RanArray.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 10f + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                            }

                            // Spawned at the freshly moved transform position, so the gap just
                            // computed is the distance from where the previous piece was spawned.
                            Instantiate(RotatingUpLevels[0], transform.position, Quaternion.identity); // появление уровней

                            // Clearing the flag lets the next small or big piece be placed.
                            LevelAppeared = false;
                        }
                        else
                        {
                            // The 1 in 3 case: plain Levels[0], placed higher (y 7 to 12) with
                            // gaps 2 units shorter than the rotating version.
                            RanArray.AddAfter(RanArray.Last, Levels[0]);
                            if (RanArray.Count > 0)
                            {
                                if (RanArray.Last.Previous.Value == NewBigLevel)
                                {
                                    // Example: after a big piece x grows by 27 + 2 = 29.
                                    transform.position = new Vector3(transform.position.x + 27 + BoostX, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if (RanArray.Last.Previous.Value == NewSmallLevel)
                                {
                                    transform.position = new Vector3(transform.position.x + 11 + BoostX, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[2] || RanArray.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    transform.position = new Vector3(transform.position.x + 7 + BoostX, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[1] || RanArray.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 9.5f + BoostX, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[0] || RanArray.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 8f + BoostX, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                            }

                            Instantiate(Levels[0], transform.position, Quaternion.identity); // появление уровней

                            LevelAppeared = false;
                        }



                        break;

					case 1:


                        int roll1 = UnityEngine.Random.Range(0, 3);
                        // Only 0 of 0 to 2 chooses the rotating piece here, a 1 in 3 chance,
                        // unlike cases 0 and 2.
                        if (roll1 == 0)
                        {
                            RanArray.AddAfter(RanArray.Last, RotatingUpLevels[1]);  // случайный выбор уровня
                            if (RanArray.Count > 0) // проверка чтоб при первом запуске не было null
                            {
                                if (RanArray.Last.Previous.Value == NewBigLevel)
                                {
                                    // Example: after a big piece x grows by 30 + 2 = 32, y 3 to 7.
                                    transform.position = new Vector3(transform.position.x + 30 + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if (RanArray.Last.Previous.Value == NewSmallLevel)
                                {
                                    transform.position = new Vector3(transform.position.x + 14 + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[2] || RanArray.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    transform.position = new Vector3(transform.position.x + 9.5f + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[1] || RanArray.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 12f + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[0] || RanArray.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 10f + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                }
                            }

                            Instantiate(RotatingUpLevels[1], transform.position, Quaternion.identity); // появление уровней

                            LevelAppeared = false;
                        }
                        else
                        {
                            RanArray.AddAfter(RanArray.Last, Levels[1]);  // случайный выбор уровня
                            if (RanArray.Count > 0) // проверка чтоб при первом запуске не было null
                            {
                                // This branch adds no BoostX, so its gaps are the plain numbers,
                                // e.g. 11 after Levels[1].
                                if (RanArray.Last.Previous.Value == NewBigLevel)
                                {
                                    transform.position = new Vector3(transform.position.x + 29, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if (RanArray.Last.Previous.Value == NewSmallLevel)
                                {
                                    transform.position = new Vector3(transform.position.x + 13, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[2] || RanArray.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    transform.position = new Vector3(transform.position.x + 8.5f, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[1] || RanArray.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 11, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[0] || RanArray.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 9, UnityEngine.Random.Range(7f, 12f), -1);
                                }
                            }
                            // Random.Range(0, 2) gives 0 or 1, so a pickup appears on half of
                            // these pieces once the score is at least 5.
                            if(UnityEngine.Random.Range(0, 2) == 0 && CurrentScore.localLevelScore >= 5)
                            {

                                // Pickup x is drawn within 3 units either side of the piece
                                // position and y is 16 above it, z unchanged.
                                Vector3 pickupPosition = new Vector3(UnityEngine.Random.Range(transform.position.x - 3, transform.position.x + 3), transform.position.y + 16, transform.position.z);

                                // One value in five (0 of 0 to 4) gives Gold; the rest give Box.
                                if (UnityEngine.Random.Range(0, 5) == 0)
                                {
                                    Instantiate(Gold, pickupPosition, Quaternion.identity);
                                }
                                else
                                {
                                    Instantiate(Box, pickupPosition, Quaternion.identity);
                                }

                            }

                            // The piece is spawned at the same position the pickup offset was
                            // computed from.
                            Instantiate(Levels[1], transform.position, Quaternion.identity); // появление уровней


                            LevelAppeared = false;
                        }


                        break;

					case 2:

                        // Below a score of 5 this kind is not placed and control jumps to case 1,
                        // which also skips its pickup because of the same score limit.
                        if(CurrentScore.localLevelScore >= 5)
                        {
                            int roll2 = UnityEngine.Random.Range(0, 3);
                            // As in case 0, a 2 in 3 chance of the rotating piece.
                            if(roll2 == 0 || roll2 == 1)
                            {
                                RanArray.AddAfter(RanArray.Last, RotatingUpLevels[2]);  // случайный выбор уровня
                                if (RanArray.Count > 0) // проверка чтоб при первом запуске не было null
                                {
                                    if (RanArray.Last.Previous.Value == NewBigLevel)
                                    {
                                        // Example: after a big piece x grows by 27 + 2 = 29, y 3
                                        // to 7.
                                        transform.position = new Vector3(transform.position.x + 27 + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                    }
                                    if (RanArray.Last.Previous.Value == NewSmallLevel)
                                    {
                                        transform.position = new Vector3(transform.position.x + 12 + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                    }
                                    if (RanArray.Last.Previous.Value == Levels[2] || RanArray.Last.Previous.Value == RotatingUpLevels[2])
                                    {
                                        transform.position = new Vector3(transform.position.x + 7 + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                    }
                                    if (RanArray.Last.Previous.Value == Levels[1] || RanArray.Last.Previous.Value == RotatingUpLevels[1])
                                    {
                                        transform.position = new Vector3(transform.position.x + 9.5f + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                    }
                                    if (RanArray.Last.Previous.Value == Levels[0] || RanArray.Last.Previous.Value == RotatingUpLevels[0])
                                    {
                                        transform.position = new Vector3(transform.position.x + 9 + BoostX, UnityEngine.Random.Range(3f, 7f), -1);
                                    }
                                }

                                Instantiate(RotatingUpLevels[2], transform.position, Quaternion.identity); // появление уровней

                                LevelAppeared = false;

                            }
                            else
                            {
                                RanArray.AddAfter(RanArray.Last, Levels[2]);  // случайный выбор уровня
                                if (RanArray.Count > 0) // проверка чтоб при первом запуске не было null
                                {
                                    if (RanArray.Last.Previous.Value == NewBigLevel)
                                    {
                                        // Example: after a big piece x grows by 26 + 2 = 28, y 7
                                        // to 12.
                                        transform.position = new Vector3(transform.position.x + 26 + BoostX, UnityEngine.Random.Range(7f, 12f), -1);
                                    }
                                    if (RanArray.Last.Previous.Value == NewSmallLevel)
                                    {
                                        transform.position = new Vector3(transform.position.x + 11 + BoostX, UnityEngine.Random.Range(7f, 12f), -1);
                                    }
                                    if (RanArray.Last.Previous.Value == Levels[2] || RanArray.Last.Previous.Value == RotatingUpLevels[2])
                                    {
                                        // Two Levels[2]-type pieces in a row get the shortest gap
                                        // here, 6 + 2 = 8.
                                        transform.position = new Vector3(transform.position.x + 6 + BoostX, UnityEngine.Random.Range(7f, 12f), -1);
                                    }
                                    if (RanArray.Last.Previous.Value == Levels[1] || RanArray.Last.Previous.Value == RotatingUpLevels[1])
                                    {
                                        transform.position = new Vector3(transform.position.x + 8 + BoostX, UnityEngine.Random.Range(7f, 12f), -1);
                                    }
                                    if (RanArray.Last.Previous.Value == Levels[0] || RanArray.Last.Previous.Value == RotatingUpLevels[0])
                                    {
                                        transform.position = new Vector3(transform.position.x + 7 + BoostX, UnityEngine.Random.Range(7f, 12f), -1);
                                    }
                                }

                                Instantiate(Levels[2], transform.position, Quaternion.identity); // появление уровней

                                LevelAppeared = false;
                            }
                        }
                        else
                        {
                            // Everything in case 1 runs as if it had been drawn, including its
                            // random split and gap rules.
                            goto case 1;
                        }



						break;

					case 3:
						// Small pieces are allowed only when the last piece was not special and
						// the score is 5 to 90 inclusive.
						if(!LevelAppeared && CurrentScore.localLevelScore >= 5 && CurrentScore.localLevelScore <= 90)
						{
                            // Stored in the static field before spawning so the next regular piece
                            // can recognise it as its predecessor.
                            NewSmallLevel = SmallLevels[UnityEngine.Random.Range(0, 8)];
                            RanArray.AddAfter(RanArray.Last, NewSmallLevel);  // случайный выбор уровня
                            if (RanArray.Count > 0) // проверка чтоб при первом запуске не было null
                            {
                                // Only regular predecessors are handled; LevelAppeared keeps
                                // another small or big piece from coming directly before this one.
                                if (RanArray.Last.Previous.Value == Levels[2] || RanArray.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    // Example: after Levels[2] or RotatingUpLevels[2] x grows by
                                    // 19 with y drawn from 10 to 13, no BoostX.
                                    transform.position = new Vector3(transform.position.x + 19, UnityEngine.Random.Range(10f, 13f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[1] || RanArray.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 21, UnityEngine.Random.Range(10f, 13f), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[0] || RanArray.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 20, UnityEngine.Random.Range(10f, 13f), -1);
                                }
                            }

                            // The prefab is the one picked above, so NewSmallLevel and the spawned
                            // piece always match.
                            Instantiate(NewSmallLevel, transform.position, Quaternion.identity); // появление уровней

                            // Blocks cases 3 and 4 until a regular piece clears the flag.
                            LevelAppeared = true;
						}
						else
						{
                            // Each regular case has a 1 in 3 chance here; case 2 may redirect
                            // again to case 1 when the score is below 5.
                            int smallFallback = UnityEngine.Random.Range(0, 3);
                            if (smallFallback == 0)
                            {
                                goto case 0;
                            }
                            else if (smallFallback == 1)
                            {
                                goto case 1;
                            }
                            else
                            {
                                goto case 2;
                            }
						}

						break;

					case 4:
                        // Big pieces need the score to be 10 to 90 inclusive, a narrower window
                        // than small pieces.
                        if (!LevelAppeared && CurrentScore.localLevelScore >= 10 && CurrentScore.localLevelScore <= 90)
                        {
                            // Stored before spawning for the same reason as NewSmallLevel.
                            NewBigLevel = BigLevels[UnityEngine.Random.Range(0, 11)];
                            RanArray.AddAfter(RanArray.Last, NewBigLevel);  // случайный выбор уровня
                            if (RanArray.Count > 0) // проверка чтоб при первом запуске не было null
                            {
                                if (RanArray.Last.Previous.Value == Levels[2] || RanArray.Last.Previous.Value == RotatingUpLevels[2])
                                {
                                    // Integer arguments select the integer overload, so y is
                                    // exactly 11 or 12, never a value in between.
                                    transform.position = new Vector3(transform.position.x + 7, UnityEngine.Random.Range(11, 13), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[1] || RanArray.Last.Previous.Value == RotatingUpLevels[1])
                                {
                                    transform.position = new Vector3(transform.position.x + 9, UnityEngine.Random.Range(11, 13), -1);
                                }
                                if (RanArray.Last.Previous.Value == Levels[0] || RanArray.Last.Previous.Value == RotatingUpLevels[0])
                                {
                                    transform.position = new Vector3(transform.position.x + 8, UnityEngine.Random.Range(11, 13), -1);
                                }
                            }

                            // Spawned at the moved position like every other piece.
                            Instantiate(NewBigLevel, transform.position, Quaternion.identity); // появление уровней

                            // Same lock as in case 3, so a small piece cannot directly follow this
                            // big one.
                            LevelAppeared = true;
                        }
                        else
                        {
                            // Same fallback as case 3: uniform choice among the three regular
                            // cases, each setting LevelAppeared back to false.
                            int bigFallback = UnityEngine.Random.Range(0, 3);
                            if (bigFallback == 0)
                            {
                                goto case 0;
                            }
                            else if (bigFallback == 1)
                            {
                                goto case 1;
                            }
                            else
                            {
                                goto case 2;
                            }
                        }

                        break;


				}

            }                


         }

    }


}
