/*
 * Base for obstacles; Trigger calls the subclass's Break when the colliding object is named
 * BackWave.
 */
using UnityEngine;

public abstract class Obstacle : MonoBehaviour
{

    protected void Trigger(Collider col)
    {
        if (col.name == "BackWave")
        {
            Break();
        }
    }
    public abstract void Break();
    
}
