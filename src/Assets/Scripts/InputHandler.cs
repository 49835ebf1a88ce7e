/*
 * Base for input sources that report whether direction button 0 to 3 is held.
 */
using UnityEngine;

public abstract class InputHandler : MonoBehaviour
{
    public abstract bool GetButton(int key);
}
