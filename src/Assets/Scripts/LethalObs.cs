/*
 * Eliminates any player-tagged collider that stays inside its trigger; breaking it does nothing.
 */
using UnityEngine;

public class LethalObs : Obstacle
{

    private void OnTriggerStay(Collider col)
    {
        if (col.tag == "Player")
        {
            col.GetComponent<Surfer>().Eliminate();
        }

    }

    public override void Break()
    {
        
    }
}
