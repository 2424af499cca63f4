/*
 * Moves the object back and forth along direction. It travels out until it is distance from its
 * start, then moves back until it passes the start, and repeats. Scenes 2 to 5 replace distance
 * and speedMove with random values from ranges that grow with the scene number. Setting stopped
 * freezes it in place.
 */
using UnityEngine;

public class RotateUp : MonoBehaviour
{
    public float distance;
    public float speedMove;
    [SerializeField]
    private Vector3 direction;
    bool back;
    Vector3 startPosition;
    public bool stopped;
    void Start()
    {

        // Other scene numbers keep the inspector values for distance and speedMove.
        if (CurrentScore.CurrentScene == 2)
        {
            distance = UnityEngine.Random.Range(5f, 9f);
            speedMove = UnityEngine.Random.Range(3f, 4f);
        }
        if (CurrentScore.CurrentScene == 3)
        {
            distance = UnityEngine.Random.Range(6f, 11f);
            speedMove = UnityEngine.Random.Range(6f, 10f);
        }
        if (CurrentScore.CurrentScene == 4)
        {
            distance = UnityEngine.Random.Range(7f, 14f);
            speedMove = UnityEngine.Random.Range(8f, 14f);
        }
        if (CurrentScore.CurrentScene == 5)
        {
            distance = UnityEngine.Random.Range(8f, 15f);
            speedMove = UnityEngine.Random.Range(12f, 16f);
        }
        stopped = false;
        startPosition = transform.position;
    }
    void Update()
    {
        if (!stopped)
        {
            if (Vector3.Distance(transform.position, startPosition) < distance && !back)
            {
                transform.position += direction.normalized * speedMove * Time.deltaTime;
            }
            else
            {
                // Reaching distance flips to the return leg in the same frame, so the back block
                // below runs at once.
                back = true;
            }
            if (back)
            {
                // A step back that increases the distance from the start means the object has
                // passed it, so it turns outward again. Example: 0.1 from the start with a step of
                // 0.3 ends 0.2 past it; the distance grows and back becomes false.
                float dist = Vector3.Distance(transform.position, startPosition);
                transform.position -= direction.normalized * speedMove * Time.deltaTime;
                if (Vector3.Distance(transform.position, startPosition) > dist)
                {
                    back = false;
                }
            }
        }
    }
}
