/*
 * Moves at speed 10 and turns when it hits a Mountain-tagged collider. RightMountain sends it
 * along plus X with tops[1] shown, LeftMountain along minus X with tops[2], and any other mountain
 * along plus Z with only tops[0]. The mountain it hits is hidden for five seconds so it cannot be
 * hit again at once. GameManager calls Stop at the end of a round to reset it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wave : MonoBehaviour
{
    public static Wave instance;

    Rigidbody rgd;
    

    Vector3 startPos;

    public GameObject[] tops = new GameObject[3];


    private void Start()
    {
        instance = this;
        startPos = transform.position;

        rgd = GetComponent<Rigidbody>();
    }

    public void Stop()
    {
        transform.position = startPos;
        Turn(3);
        rgd.velocity = Vector3.zero;
    }

    public void Play()
    {
        rgd.velocity = Vector3.forward * 10;
    }
    private void Turn(int side)
    {
        // A side turn changes only two tops, so the top on the other side keeps whatever state it
        // already had.
        if(side == 0)
        {
            tops[0].SetActive(false);
            tops[1].SetActive(true);
            rgd.velocity = Vector3.right * 10;
        }
        else if(side == 1)
        {
            tops[0].SetActive(false);
            tops[2].SetActive(true);
            rgd.velocity = Vector3.left * 10;
        }
        else
        {
            tops[0].SetActive(true);
            tops[1].SetActive(false);
            tops[2].SetActive(false);
            rgd.velocity = Vector3.forward * 10;
        }
    }

    public void OnCollisionEnter(Collision col)
    {
        Collider col2 = col.collider;
        
        if (col2.tag == "Mountain")
        {
            if (col2.name == "RightMountain")
                Turn(0);
            else if (col2.name == "LeftMountain")
                Turn(1);
            else
                Turn(3);

            col2.gameObject.SetActive(false);
            StartCoroutine(Reactivate(col2.gameObject));
        }
    }

    IEnumerator Reactivate(GameObject mountain)
    {
        yield return new WaitForSeconds(5);
        mountain.SetActive(true);
    }
}
