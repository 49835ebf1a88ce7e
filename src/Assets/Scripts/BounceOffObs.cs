/*
 * Pushes a player that enters its trigger backward along the player's own facing, with an impulse
 * of power; breaking it does nothing.
 */
using UnityEngine;

public class BounceOffObs : Obstacle
{
    public int power = 15;

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            col.GetComponent<Rigidbody>().AddRelativeForce(-Vector3.forward * power, ForceMode.Impulse);
        }
    }

    public override void Break()
    {
        
    }
}
