/*
 * Rotates its object by minus two degrees about z every frame.
 */
using UnityEngine;

public class Hazard : MonoBehaviour
{
    void Update()
    {
        transform.Rotate (0f, 0f, -2f);
    }
}
