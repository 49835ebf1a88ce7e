// The start: builds the scenes that Unity's editor would hold, then plays typed commands.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Register();
        SceneManager.LoadScene("Splash");
        string line;
        // Register must run first, since LoadScene looks the scene name up in
        // SceneManager.builders. Lines are read until input ends or Application.Quit clears
        // isPlaying, and each line is split on single spaces, so two spaces in a row give an empty
        // word.
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
            Command(line.Split(' '));
    }

    public static void Register()
    {
        SceneManager.builders["Splash"] = BuildSplash;
        SceneManager.builders["Main"] = BuildMain;
    }

    /// <summary>
    /// The first word picks the action, and an unknown word does nothing. The words after it are
    /// read by position, so each action needs as many words as it indexes.
    /// </summary>
    public static void Command(params string[] w)
    {
        if (w[0] == "wait")
        {
            // Time.Run rounds to whole 0.02 s frames, so "wait 2.5" runs 125 frames; then every
            // active body's position and velocity is printed.
            Time.Run(float.Parse(w[1]));
            foreach (Rigidbody r in GameObject.FindObjectsOfType<Rigidbody>())
                Debug.Log(r.name + " at " + r.transform.position + ", velocity " + r.velocity);
        }
        else if (w[0] == "press")
            Input.keysHeld.Add(w[1]);
        else if (w[0] == "release")
            Input.keysHeld.Remove(w[1]);
        else if (w[0] == "axis")
            Input.axes[w[1]] = float.Parse(w[2]);
        else if (w[0] == "click")
        {
            // Find sees only active objects. When nothing matches, target is null, the null
            // candidate is skipped, no script matches and the miss is logged.
            GameObject target = GameObject.Find(w[1]);
            // The GameObject itself is tried before its scripts, so "click MainUI SetActive false"
            // calls GameObject.SetActive. The first candidate whose type has a public method of
            // that name wins.
            foreach (object o in new object[] { target }.Concat(GameObject.FindObjectsOfType<MonoBehaviour>().Where(m => m.gameObject == target)))
            {
                MethodInfo method = o == null ? null : o.GetType().GetMethod(w[2]);
                if (method != null)
                {
                    // At most one argument is passed: the fourth word is converted to the first
                    // parameter's type, for example "false" to a bool. One 0.02 s frame then runs
                    // so the call's effects are processed.
                    method.Invoke(o, w.Length > 3 ? new object[] { Convert.ChangeType(w[3], method.GetParameters()[0].ParameterType) } : null);
                    Time.Run(0.02f);
                    return;
                }
            }
            Debug.Log("no " + w[2] + " on " + w[1]);
        }
    }

    static void BuildSplash()
    {
        GameObject splash = new GameObject("Splash");
        splash.AddComponent<SplashHandler>().fader = splash.AddComponent<Animator>();
        GameObject sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>().clip = new AudioClip { name = "Menu Music" };
        sound.AddComponent<Animator>();
        SoundManager manager = sound.AddComponent<SoundManager>();
        manager.audio = new AudioClip[] { new AudioClip { name = "Sound 0" }, new AudioClip { name = "Sound 1" } };
        manager.musicToChange = new AudioClip { name = "Race Music" };
    }

    static void BuildMain()
    {
        GameObject ui = new GameObject("MainUI");
        InputCustomizer customizer = ui.AddComponent<InputCustomizer>();
        customizer.player = new GameObject("Player");
        customizer.player.AddComponent<KeyboardInputHandler>();
        customizer.txt = ui.AddComponent<Text>();
        new GameObject("GameManager").AddComponent<GameManager>().MainUI = ui;

        Transform wave = Box("Wave", 0, -10, 20, 2, false).transform;
        // With gravity off and the body not kinematic, Physics moves the wave by its velocity
        // alone.
        wave.gameObject.AddComponent<Rigidbody>().useGravity = false;
        // The tops are children, so they move with the wave. The front top at z -8.5 spans -9 to
        // -8, just past the wave's front edge at -9. The side tops at x ±10.5 sit just outside its
        // edges at ±10 and start inactive.
        GameObject[] tops = { Box("WaveTop", 0, -8.5f, 20, 1, true, wave), Box("WaveTop", 10.5f, -10, 1, 2, true, wave), Box("WaveTop", -10.5f, -10, 1, 2, true, wave) };
        tops[1].SetActive(false);
        tops[2].SetActive(false);
        wave.gameObject.AddComponent<Wave>().tops = tops;
        Box("BackWave", 0, -11.5f, 20, 1, true, wave);

        GameObject spray = new GameObject("Spray");
        for (int i = 1; i <= 4; i++)
        {
            // x = 4i - 10 places the four surfers at -6, -2, 2 and 6. Physics skips kinematic
            // bodies until isKinematic is cleared.
            GameObject surfer = Box("Surfer" + i, 4 * i - 10, 0, 1, 1);
            surfer.tag = "Player";
            surfer.AddComponent<Rigidbody>().isKinematic = true;
            Surfer rider = surfer.AddComponent<SurferTemplate>();
            rider.particle = spray;
            rider.crown = new GameObject("Crown" + i);
            rider.crown.SetActive(false);
        }

        Box("SlowDownObs", -6, 30, 2, 2).AddComponent<SlowDownObs>();
        Box("LethalObs", -6, 60, 2, 2).AddComponent<LethalObs>();
        Box("KnockBackHouse", -2, 20, 2, 2).AddComponent<KnockBackHouse>().explosion = new GameObject("Explosion");
        Box("BounceOffObs", -2, 70, 2, 2).AddComponent<BounceOffObs>();
        // These are not triggers, so when one meets the solid Wave box both get OnCollisionEnter
        // once per contact, not trigger messages.
        Box("RightMountain", 0, 50, 2, 2, false).tag = "Mountain";
        Box("LeftMountain", 16, 49, 2, 2, false).tag = "Mountain";
        Box("Mountain", -16, 49, 2, 2, false).tag = "Mountain";
    }

    // An object on the water with a box collider 2 high.
    static GameObject Box(string name, float x, float z, float width, float depth, bool trigger = true, Transform parent = null)
    {
        GameObject box = new GameObject(name);
        // The parent is set before the position, so x and z are world coordinates. In the other
        // order they would be stored unchanged as the offset from the parent.
        box.transform.parent = parent;
        box.transform.position = new Vector3(x, 0, z);
        Collider collider = box.AddComponent<Collider>();
        collider.size = new Vector3(width, 2, depth);
        collider.isTrigger = trigger;
        return box;
    }
}
