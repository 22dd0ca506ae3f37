using UnityEngine;

public class Rocket : MonoBehaviour
{
    public PlayerControl player;	// The player that fired the rocket.
}
