/*
 * Pushes the player up and to the right with a fixed force every physics step for about a second
 * after the scene starts, until EndPush sets done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneStarts : MonoBehaviour
{
    public GameObject player;
    public float speed;
    private float pushForce = 23f;
    public bool done;

    void FixedUpdate()
    {

        if (!done)
        {
            StartCoroutine(EndPush());
            moveBall();
        }
    }

    IEnumerator EndPush()
    {
        yield return new WaitForSeconds(1f);
        done = true;
    }

    void moveBall()
    {
        // (1, 1, 0) is not normalized, so with pushForce 23 the applied force has a magnitude of
        // about 32.5.
        Vector3 dir = new Vector3(1, 1, 0);

        player.GetComponent<Rigidbody2D>().AddForce(dir * pushForce);
    }

}
