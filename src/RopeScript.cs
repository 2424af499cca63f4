/*
 * Shoots a rope head toward destiny and builds a hinged chain back to the player. While the head
 * travels, Generate adds at most one node per frame, placed distance units from the last node
 * toward the player. Each node's HingeJoint2D is connected to the next node. On arrival, nodes are
 * added until the gap is closed, and the last node is hinged to the player's Rigidbody2D. Redraw
 * draws a LineRenderer through every node and then the player each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeScript : MonoBehaviour
{

    //Public Variables
    public float speed = 1f;
    [HideInInspector]
    public Vector2 destiny;
    public GameObject nodePrefab;
    public float distance = 2;
    public GameObject player;

    //Private Variables
    GameObject ActiveNode;
    LineRenderer lr;
    bool end;
    /// <summary>
    /// Starts at 2 for the head plus the player and grows by one per node, so it stays equal to
    /// active.Count + 1.
    /// </summary>
    int positions = 2;
    List<GameObject> active = new List<GameObject>();
    Transform previousElement;
    HingeJoint2D activeHinge;
    void Start()
    {

        lr = GetComponent<LineRenderer>();
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        ActiveNode = gameObject;
        active.Add(gameObject);
        // A distance of 0 would place each new node on the last one, and the arrival loop in
        // Update would never end.
        if (distance == 0f)
        {
            distance = 1f;
        }
    }

    void Update()
    {
        //We are only moving our head to the position
        if (transform.position != (Vector3)destiny && !end)
        {
            transform.position = Vector2.MoveTowards(transform.position, destiny, speed * Time.deltaTime);
        }

        if ((Vector2)transform.position != destiny && !end)
        {

            if (Vector2.Distance(player.transform.position, ActiveNode.transform.position) > distance)
            {
                Generate();

            }
        }
        else if (!end) //If the head is there
        {
            end = true;
            // On arrival, nodes are added until the last one is within distance of the player.
            while (Vector2.Distance(player.transform.position, ActiveNode.transform.position) > distance)
            {
                Generate();
            }
            if (activeHinge != null)
            {
                activeHinge.autoConfigureConnectedAnchor = false;
            }
            // The last node's hinge is tied to the player, closing the chain from head to nodes to
            // player.
            ActiveNode.GetComponent<HingeJoint2D>().connectedBody = player.GetComponent<Rigidbody2D>();

        }
        Redraw();
    }
    /// <summary>
    /// Writes active.Count + 1 points: each node from the head outward, then the player.
    /// </summary>
    void Redraw()
    {
        int count = 0;
        lr.positionCount = positions;
        for (count = 0; count < active.Count; count++)
        {
            lr.SetPosition(count, active[count].transform.position);
        }
        lr.SetPosition(count, player.transform.position);

    }
    void Generate()
    {
        // Example: last node at (0, 0), player at (0, 5), distance 2; the new node goes at (0, 2).
        Vector2 n = player.transform.position - ActiveNode.transform.position;
        n.Normalize();
        n *= distance;
        n += (Vector2)ActiveNode.transform.position;
        GameObject rope = Instantiate(nodePrefab, n, Quaternion.identity);
        rope.transform.SetParent(transform);
        ActiveNode.GetComponent<HingeJoint2D>().connectedBody = rope.GetComponent<Rigidbody2D>();
        if (previousElement != null)
        {
            // Only the first generated node keeps its collider; later ones have it disabled.
            if (rope.GetComponent<Collider2D>() != null)
                rope.GetComponent<Collider2D>().enabled = false;
        }
        previousElement = rope.transform;
        ActiveNode = rope;
        active.Add(ActiveNode);
        positions++;
    }
}
