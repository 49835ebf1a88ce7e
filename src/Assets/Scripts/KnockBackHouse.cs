/*
 * A breakable obstacle: contact with BackWave spawns an explosion and destroys it, and a player
 * entering it is pushed along world minus Z with an impulse of power.
 */
using UnityEngine;

public class KnockBackHouse : Obstacle
{

    public GameObject explosion;

    public int power = 15;

    private void OnTriggerEnter(Collider col)
    {
        Trigger(col);
        if (col.tag == "Player")
        {
            col.GetComponent<Rigidbody>().AddForce(-Vector3.forward * power, ForceMode.Impulse);
        }
    }

    public override void Break()
    {
        Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
