/*
 * Loads scene index 3 when the Player enters this trigger.
 */
using UnityEngine;

public class Lv2EndScript : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag=="Player")
        {
            Application.LoadLevel(3);

        }
    }
}
