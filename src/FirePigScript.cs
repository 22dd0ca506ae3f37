/*
 * Drives a walking enemy that explodes. Each physics step it walks the way it faces and turns at
 * ledges; it also turns on touching any trigger not tagged Bullet. It explodes once swapped is
 * true, on touching the Player (marking the player dead), or on colliding with a Burnable object.
 * Exploding spawns an effect, destroys Burnable colliders within radius 2, then destroys this
 * enemy.
 */
using System;
using UnityEngine;

public class FirePigScript : MonoBehaviour
{
    public Vector3 initialPosition;
    public bool swapped;
    public Vector3 enemyScale;
    private Transform frontCheck;
    public GameObject explosion;
    public float moveSpeed = 2.0f;
    public float distance = 10.0f;
    private float delay;
    private Transform groundCheck;

    // Use this for initialization
    void Start()
    {
        swapped = false;
        initialPosition = this.transform.position;
        enemyScale = this.transform.localScale;
        frontCheck = this.transform.Find("frontCheck").transform;
        delay = Time.time;
        groundCheck = transform.Find("GroundCheck");
    }

    // Update is called once per frame
    void Update()
    {
        if (swapped)
        {
            // Checked every frame, so the enemy explodes on the first frame after swapped turns
            // true.
            explode();
        }

    }
    void FixedUpdate()
    {
        Collider2D[] frontHits = Physics2D.OverlapPointAll(frontCheck.position, 1);
        // If no Ground layer lies on the line from frontCheck to groundCheck, the front edge is
        // past a ledge, so the enemy turns back.
        if (!Physics2D.Linecast(frontCheck.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground")))
        {
            flip();
        }

       
        // Direction follows the facing: localScale.x 1 with moveSpeed 2 gives x velocity -40, and
        // +40 after a flip. The y velocity is kept, so gravity still applies.
        this.rigidbody2D.velocity = new Vector2(this.transform.localScale.x * 20 * -moveSpeed, this.rigidbody2D.velocity.y);

    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag != "Bullet")
        {
            flip();
        }

        if (col.gameObject.tag == "Player")
        {
            explode();
            col.gameObject.GetComponent<PlayerControl>().isDead = true;
        }

    }
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Burnable")
        {

            explode();
        }

        if (col.gameObject.tag == "Player")
        {
            explode();
            col.gameObject.GetComponent<PlayerControl>().isDead = true;
        }
    }
    void flip()
    {
        Vector3 enemyScale = this.transform.localScale;
    
        enemyScale.x *= -1;
        this.transform.localScale = enemyScale;
    }

    void explode()
    {
        Quaternion rndRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0.0f, 360.0f));
        Instantiate(explosion, transform.position, rndRotation);
        Collider2D[] burns = Physics2D.OverlapCircleAll(this.transform.position, 2.0f);
        foreach (Collider2D burnable in burns)
        {
            if (burnable.tag == "Burnable")
            {
                Destroy(burnable.gameObject);
            }
        }
        // Destroyed last, so the effect and burn search above use this enemy's position.
        Destroy(this.gameObject);
    }
}
