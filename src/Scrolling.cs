/*
 * Builds an endless background from this object's child layers. When the camera nears the leftmost
 * layer, the rightmost one is moved in front of it, and the reverse happens on the right.
 * leftIndex and rightIndex track the ends as they rotate through the array. With paralax on, the
 * whole parent follows a fraction of the camera's movement.
 */
using UnityEngine;

public class Scrolling : MonoBehaviour
{
    public bool scrolling, paralax;
    public float backgroundSize;
    public float paralaxSpeed;

    private Transform cameraTransform;
    private Transform[] layers;
    private int leftIndex;
    private int rightIndex;
    private float tolerance = 10;
    private float lastCameraX;

    void Start()
    {
        cameraTransform = Camera.main.transform;
        lastCameraX = cameraTransform.position.x;
        layers = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            layers[i] = transform.GetChild(i);
        }
        leftIndex = 0;
        rightIndex = layers.Length - 1;
    }

    void Update()
    {

        // Parallax Effekt mit Tiling
        if (paralax)
        {
            // Example: with paralaxSpeed 0.5, a camera move of 4 shifts the background by 2, so it
            // appears to move at half speed.
            float deltaX = cameraTransform.position.x - lastCameraX;
            transform.position += Vector3.right * (deltaX * paralaxSpeed);
        }
        lastCameraX = cameraTransform.position.x;

        if (scrolling)
        {
            // Triggers when the camera is within tolerance, 10 units, of the outermost layer on
            // that side.
            if (cameraTransform.position.x < (layers[leftIndex].transform.position.x + tolerance))
                ScrollLeft();

            if (cameraTransform.position.x > (layers[rightIndex].transform.position.x - tolerance))
                ScrollRight();
        }

    }

    /// <summary>
    /// Moves the rightmost layer one backgroundSize left of the leftmost and forces its z to 10.
    /// Example with three layers, left 0 and right 2: layer 2 moves, left becomes 2 and right
    /// becomes 1.
    /// </summary>
    void ScrollLeft()
    {
        layers[rightIndex].position = new Vector3(layers[leftIndex].position.x - backgroundSize, layers[leftIndex].position.y, 10);
        leftIndex = rightIndex;
        rightIndex--;
        if (rightIndex < 0)
            rightIndex = layers.Length - 1;
    }

    /// <summary>
    /// Mirror of ScrollLeft. Example with three layers, left 0 and right 2: layer 0 moves past
    /// layer 2, right becomes 0 and left becomes 1.
    /// </summary>
    void ScrollRight()
    {
        layers[leftIndex].position = new Vector3(layers[rightIndex].position.x + backgroundSize, layers[rightIndex].position.y, 10);
        rightIndex = leftIndex;
        leftIndex++;
        if (leftIndex == layers.Length)
            leftIndex = 0;
    }
}
