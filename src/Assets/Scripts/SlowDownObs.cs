/*
 * Pushes players backward in world space with a force of slowLevel on each trigger-stay callback;
 * breaking it does nothing.
 */
using UnityEngine;

public class SlowDownObs : Obstacle
{
    public int slowLevel = 20;

    private void OnTriggerStay(Collider col)
    {
        if (col.tag == "Player")
        {
            col.GetComponent<Rigidbody>().AddForce(Vector3.forward * -slowLevel);
        }

    }

    public override void Break()
    {
        
    }
}
