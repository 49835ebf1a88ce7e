/*
 * Sets up input for one player at a time. Start spawns the player prefab, UI calls then configure
 * that copy, and NewPlayer spawns the next. SetJoystick swaps the keyboard handler for a joystick
 * handler. SetKeys loads one of four key layouts. SetSurfer binds the current handler to the
 * surfer with the given name.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputCustomizer : MonoBehaviour
{
    public GameObject player;

    public GameObject actualPlayer;

    public Text txt;

    public int actualSurfer;

    int joystickCount; 
    int playerCount = 1;
    // Start is called before the first frame update
    void Start()
    {
        actualPlayer = Instantiate(player);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetJoystick()
    {
        // Joysticks are numbered from 1 in the order SetJoystick is called, so the first call
        // gives number 1.
        joystickCount++;
        Destroy(actualPlayer.GetComponent<KeyboardInputHandler>());
        JoystickInputHandler jc = actualPlayer.AddComponent<JoystickInputHandler>();
        jc.joystickNumber = joystickCount;
    }

    public void SetKeys(int a)
    {
        // For any a other than 0 to 3, this empty array is used and all four keys become null.
        string[] s = new string[4];
        if (a == 0)
            s = new string[] { "a", "d", "w", "s" };
        if(a == 1)
            s = new string[] { "left", "right", "up", "down" };
        if(a == 2)
            s = new string[] { "j", "l", "i", "k" };
        if (a == 3)
            s = new string[] { "[4]", "[6]", "[8]", "[5]" };


        KeyboardInputHandler kh = actualPlayer.GetComponent<KeyboardInputHandler>();
        for (int i = 0; i < 4; i++)
            kh.keys[i] = s[i];
    }
    public void SetSurfer(string name)
    {
        GameObject.Find(name).GetComponent<Surfer>().handler = actualPlayer.GetComponent<InputHandler>();
    }

    public void NewPlayer()
    {
        playerCount++;
        txt.text = "Player " + playerCount;
        actualPlayer = Instantiate(player);
    }

}
