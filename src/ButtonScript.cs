/*
 * Turns this button into a door switch. While a Player or Swapable collider stays in its trigger,
 * it shows the on sprite and hides the linked door. When such a collider leaves, it shows the off
 * sprite and restores the door.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
    public Sprite buttonOn;
    public Sprite buttonOff;
    public bool switchOn;
    public GameObject door;

    // Use this for initialization
    void Start()
    {
        switchOn = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Both branches are checked every frame, so the door always follows switchOn.
        if(switchOn)
        {
            door.transform.collider2D.enabled = false;
            door.transform.renderer.enabled = false;
            if(door.transform.rigidbody2D != null)
            {
                // With its collider off, the door would otherwise fall under gravity.
                door.transform.rigidbody2D.gravityScale = 0.0f;
            }
        }
        if (!switchOn)
        {
            door.transform.collider2D.enabled = true;
            door.transform.renderer.enabled = true;
            if (door.transform.rigidbody2D != null)
            {
                door.transform.rigidbody2D.gravityScale = 1.0f;
            }
        }
    }
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Player" || col.tag=="Swapable")
        {

            switchOn = true;
            this.GetComponent<SpriteRenderer>().sprite = buttonOn;
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player"||col.tag=="Swapable")
        {

            // Any tagged collider leaving switches off, even if another is still inside;
            // OnTriggerStay2D sets it on again.
            switchOn = false;
            this.GetComponent<SpriteRenderer>().sprite = buttonOff;
        }
    }
}
