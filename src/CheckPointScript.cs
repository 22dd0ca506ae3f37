/*
 * Stores a respawn point in the player's PlayerControl when the Player enters this trigger.
 */
using UnityEngine;

public class CheckPointScript : MonoBehaviour
{
    public int checkPointNumber;

    // Use this for initialization
    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            // Checkpoints only move forward: after cpNumber 3, touching checkpoint 2 or 3 changes
            // nothing.
            if (col.GetComponent<PlayerControl>().cpNumber < checkPointNumber)
            {
                col.GetComponent<PlayerControl>().checkPoint = this.transform.position;
                col.GetComponent<PlayerControl>().cpNumber = checkPointNumber;
            }
        }
    }
}
