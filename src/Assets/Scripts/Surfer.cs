/*
 * Abstract surfer driven by an InputHandler. It waits until the wave's WaveTop trigger reaches it,
 * then jumps upward, turns on physics and registers with GameManager a second later. While inPlay,
 * each physics step pushes it forward and reads buttons 0 to 3 to steer, jump and brake. Eliminate
 * spawns particles, and 1.5 seconds later reports the loss and parks the surfer, kinematic, at its
 * start position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Surfer : MonoBehaviour
{
    public InputHandler handler;
    public GameObject particle;

    public bool inPlay;

    public GameObject crown;

    Collider localCol;
    Rigidbody rgd;

    Vector3 steeringVector;
    Vector3 startPos;

    float turnCoef = 1;
    float baseSpeed = 15;

    bool canJump = true;
    float jumpSize = 1;

    int drag = 1;
    int brakePower = 4;
    
    public void Eliminate()
    {
        if(inPlay)
        {
            inPlay = false;
            Instantiate(particle, transform.position, Quaternion.identity);
            StartCoroutine(Death());
        }
    }

    IEnumerator Death()
    {
        yield return new WaitForSeconds(1.5f);
        
        GameManager.instance.PlayerEliminated();
        
        rgd.velocity = Vector3.zero;
        transform.rotation = Quaternion.identity;
        rgd.useGravity = false;
        // Play sets isTrigger back to false after the next WaveTop entry.
        localCol.isTrigger = true;
        rgd.isKinematic = true;


        transform.position = startPos;
    }


    // Start is called before the first frame update
    void Start()
    {
        // Replaces the field's initial value: each jump is a 5 × 2 = 10 impulse followed by a
        // two-second cooldown.
        jumpSize = 2;

        startPos = transform.position;
        localCol = GetComponent<Collider>();
        rgd = GetComponent<Rigidbody>();
        // Transform.Rotate works in degrees, so each steering step turns turnCoef, one degree,
        // about Y per physics step.
        steeringVector = new Vector3(0, turnCoef, 0);
    }

    private void FixedUpdate()
    {
        if (inPlay)
        {
            rgd.AddRelativeForce(Vector3.forward * baseSpeed);

            if (handler.GetButton(0))
            {
                Steer(-1);
            }
            else if (handler.GetButton(1))
            {
                Steer(1);
            }
            if (handler.GetButton(2))
            {
                Jump();
            }
            if (handler.GetButton(3))
            {
                rgd.drag = brakePower;
            }
            else
            {
                rgd.drag = drag;
            }
        }
        
    }

    private void Update()
    {
        // Win clears GameManager's inPlay and returns true just once per multiplayer round, so
        // only the first surfer to call it shows the crown.
        if (inPlay && GameManager.instance.playersAlive <= 1 && GameManager.instance.Win())
        {
            crown.SetActive(true);
            StartCoroutine(disableCrown());
        }    
    }

    IEnumerator disableCrown()
    {
        yield return new WaitForSeconds(2.5f);
        crown.SetActive(false);
    }

    void Steer(int dir)
    {
        transform.Rotate(steeringVector * dir);
    }

    void Play()
    {
        localCol.isTrigger = false;
        GameManager.instance.Prepare();
    }

    void Jump()
    {
        if (!canJump)
            return;

        rgd.AddForce(Vector3.up * 5 * jumpSize, ForceMode.Impulse);
        canJump = false;

        Invoke("TriggerJumpCooldown", jumpSize);
    }

    void TriggerJumpCooldown()
    {
        canJump = true;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.name == "WaveTop" && inPlay == false)
        {
            if (handler == null)
                Destroy(gameObject);

            rgd.isKinematic = false;
            rgd.AddForce(Vector3.up * 7.5f, ForceMode.Impulse);
            rgd.useGravity = true;
            inPlay = true;
            Invoke("Play", 1);
        }
    }
}
