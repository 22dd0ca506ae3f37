using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public bool facingRight = true;	// The player starts facing right.
    public bool isDead;
    public Vector3 checkPoint;
    public int cpNumber;
}
