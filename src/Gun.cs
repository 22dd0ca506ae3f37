using UnityEngine;

public class Gun : MonoBehaviour
{
    public Rigidbody2D rocket;			// Prefab of the rocket.
    public float speed = 10f;			// The speed the rocket will fire at.
    private PlayerControl playerCtrl;	// Reference to the PlayerControl script.
    private Animator anim;				// Reference to the Animator component.
    
    void Awake()
    {
        // Setting up the references.
        anim = transform.root.gameObject.GetComponent<Animator>();
        // Both references come from the root object, so the gun must sit under the player.
        playerCtrl = transform.root.GetComponent<PlayerControl>();
    }
    // Update is called once per frame
       
    void Update()
    {
        // If the fire button is pressed...
        if (Input.GetButtonDown("Fire1"))
        {
            // ... set the animator Shoot trigger parameter and play the audioclip.
            anim.SetTrigger("Shoot");
            // Needs an AudioSource on this object.
            audio.Play();

            Rigidbody2D bulletInstance;
            // If the player is facing right...
            if (playerCtrl.facingRight)
            {
                // ... instantiate the rocket facing right and set it's velocity to the right. 
                bulletInstance = Instantiate(rocket, transform.position, Quaternion.Euler(new Vector3(0, 0, 0))) as Rigidbody2D;
                bulletInstance.velocity = new Vector2(speed, 0);
            }
            else
            {
                // Otherwise instantiate the rocket facing left and set it's velocity to the left.
                bulletInstance = Instantiate(rocket, transform.position, Quaternion.Euler(new Vector3(0, 0, 180f))) as Rigidbody2D;
                // Left shots are rotated 180 degrees and given -speed, so speed 10 moves them
                // left.
                bulletInstance.velocity = new Vector2(-speed, 0);
            }
            // The rocket prefab must carry a Rocket component, which receives the firing player.
            bulletInstance.GetComponent<Rocket>().player = playerCtrl;
        }
    }
}
