using UnityEngine;

public class KeyboardInputHandler : InputHandler
{

    //0 is left
    //1 is right
    //2 is up 
    //3 is down
    public string[] keys = new string[4];

    bool[] keyStates = new bool[4];

    /// <summary>
    /// Keys are sampled each frame, so Surfer's FixedUpdate reads the latest frame's state.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < 4; i++)
            keyStates[i] = Input.GetKey(keys[i]);
    }
    public override bool GetButton(int key)
    {
        return keyStates[key];
    }
}
