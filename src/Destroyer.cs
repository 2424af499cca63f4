/*
 * Destroys its object once it is left of the scene object named DestroyPoint, and destroys a
 * MiddleDIS object, after clearing its rope, once its animation stops.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    public GameObject platformDestructionPoint;

    void Start()
    {
        platformDestructionPoint = GameObject.Find("DestroyPoint");
    }
    void Update()
    {
        if (transform.position.x < platformDestructionPoint.transform.position.x) //destroy any objects if they are behind the destroy point
        {
            Destroy(gameObject);
        }
        if(gameObject.name == "MiddleDIS" && !GetComponent<Animation>().isPlaying)
        {
            gameObject.GetComponent<DeadLine>().DestroyHook();
            Destroy(gameObject);
        }
    }
}
