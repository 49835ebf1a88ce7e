using UnityEngine;

public class JoystickInputHandler : InputHandler
{
    //only if more than one joystick connected 
    public int joystickNumber = 1;
    //internal state of the joystick 
    //"left", "right","up","down"
    bool[] keyStates = new bool[4];

    //updates keyStates array with the actual state of the joystick 
    void Update()
    {
        //naive axis reading 
        for (int i = 0; i < 4; i++)
            keyStates[i] = false;

        // Only deflection beyond 0.85 counts as pressed. Axis names need one HorizontalJ/VerticalJ
        // pair per joystickNumber.
        if (Input.GetAxis("HorizontalJ" + joystickNumber) < -.85)
            keyStates[0] = true;

        else if (Input.GetAxis("HorizontalJ" + joystickNumber) > .85)
            keyStates[1] = true;

        // Negative vertical maps to index 2, which is up. Opposite directions never register
        // together.
        if (Input.GetAxis("VerticalJ" + joystickNumber) < -.85)
            keyStates[2] = true;

        else if (Input.GetAxis("VerticalJ" + joystickNumber) > .85)
            keyStates[3] = true;
    }

    public override bool GetButton(int key)
    {
        return keyStates[key];
    }
}
