using UnityEngine;

public class SurferTemplate : Surfer
{
    //You can overwrite the eliminate function (with your own additional effects) by copying this one.
    public void Eliminate()
    {
        // Extra elimination effects can go before or after this call.
        base.Eliminate();
    }
}
