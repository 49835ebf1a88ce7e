/*
 * Drives the game with the same typed commands as the console program and checks the captured log
 * and object state. The constructor sends console output to a StringWriter, clears the engine's
 * shared static state, registers the scene builders, loads Splash and runs until Main is loaded.
 * As a result, each test starts in the Main scene. Helpers find objects by name with
 * GameObject.Find, which sees only active objects. Log timestamps can be asserted exactly because
 * every click also advances one 0.02 s frame and every wait runs whole frames.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: xunit runs its tests one at a time, as they share the engine's state.
public class GameTests
{
    StringWriter log = new StringWriter();

    public GameTests()
    {
        Console.SetOut(log);
        // This is needed before every test, because the scene, timers, held keys, axes and time
        // live in static fields and would otherwise carry over from the last test.
        Time.Reset();
        Program.Register();
        SceneManager.LoadScene("Splash");
        // This rounds to 405 frames, leaving Time.time at 8.10, after Main loads at 8.02.
        Time.Run(8.1f);
    }

    static void Do(params string[] lines)
    {
        foreach (string line in lines)
            Program.Command(line.Split(' '));
    }

    static T Get<T>(string name)
    {
        // This throws NullReferenceException when the object is missing or inactive, because Find
        // then returns null.
        return GameObject.Find(name).GetComponent<T>();
    }

    static void MoveOnto(string name, string target)
    {
        // Equal world positions make the two boxes overlap fully, so the next frame sends the
        // enter messages.
        GameObject.Find(name).transform.position = GameObject.Find(target).transform.position;
    }

    // One player on Surfer1 (keys a d w s, or the control given), riding.
    static Rigidbody Ride(string control = "SetKeys 0")
    {
        // The control defaults to keyboard set 0, and the final wait of 2.5 s is 125 frames after
        // each click's own frame.
        Do("click MainUI " + control, "click MainUI SetSurfer Surfer1", "click Wave Play", "wait 2.5");
        return Get<Rigidbody>("Surfer1");
    }

    [Fact]
    public void SplashLoadsMain()
    {
        Do("click Splash CrossFade", "wait 1.5");
        // The constructor leaves the clock at 8.10, so the click logs at 8.10 and the fade out
        // follows 1.5 s later, at 9.60.
        Assert.Contains("[3.02] Splash animator: Fade In\n[8.02] scene Main loaded", log.ToString());
        Assert.Contains("[8.10] Splash animator: Fade In\n[9.60] Splash animator: Fade Out", log.ToString());
    }

    [Fact]
    public void PlayersAreSetUp()
    {
        Do("click MainUI SetKeys 1", "click MainUI SetSurfer Surfer1", "click MainUI NewPlayer", "click MainUI SetKeys 2",
            "click MainUI NewPlayer", "click MainUI SetJoystick", "click MainUI SetSurfer Surfer3");
        Assert.Equal("left", ((KeyboardInputHandler)Get<Surfer>("Surfer1").handler).keys[0]);
        Assert.IsType<JoystickInputHandler>(Get<Surfer>("Surfer3").handler);
        Assert.Contains("MainUI text: Player 3", log.ToString());
    }

    [Fact]
    public void KeysSteer()
    {
        Rigidbody body = Ride();
        Do("press d", "wait 0.5");
        Assert.True(body.velocity.x > 0);
        Do("release d", "press a", "wait 1.5");
        Assert.True(body.velocity.x < 0);
    }

    [Fact]
    public void JoystickAxesSteerAndBrake()
    {
        Rigidbody body = Ride("SetJoystick");
        Do("axis HorizontalJ1 -0.9", "axis VerticalJ1 0.9", "wait 0.5");
        Assert.True(body.velocity.x < 0);
        Assert.Equal(4, body.drag);
    }

    [Fact]
    public void WaveLaunchesOnlySurfersWithPlayers()
    {
        Ride();
        Assert.True(Get<Surfer>("Surfer1").inPlay);
        // Find skips inactive and removed objects, so null here means Surfer2 is one or the other.
        Assert.Null(GameObject.Find("Surfer2"));
        Assert.Equal(1, GameManager.instance.playersAlive);
    }

    [Fact]
    public void RiderIsPushedJumpsAndBrakes()
    {
        Rigidbody body = Ride();
        Assert.True(body.velocity.z > 10);
        Do("press w", "wait 0.1");
        Assert.True(body.velocity.y > 5);
        Do("wait 1");
        Assert.True(body.velocity.y <= 0);
        Do("press s", "wait 0.1");
        Assert.Equal(4, body.drag);
        Do("release s", "wait 0.1");
        Assert.Equal(1, body.drag);
    }

    [Fact]
    public void WaveTurnsAtMountainsAndStops()
    {
        Do("click Wave Play", "wait 1");
        GameObject right = GameObject.Find("RightMountain");
        string[] mountains = { "RightMountain", "LeftMountain", "Mountain" };
        Vector3[] ways = { Vector3.right, Vector3.left, Vector3.forward };
        for (int i = 0; i < 3; i++)
        {
            MoveOnto(mountains[i], "Wave");
            Do("wait 0.1");
            // Vector3 has no Equals of its own, so struct equality compares x, y and z exactly.
            Assert.Equal(ways[i] * 10, Get<Rigidbody>("Wave").velocity);
            // (i + 1) % 3 checks tops 1, 2 and 0 in turn.
            Assert.True(Wave.instance.tops[(i + 1) % 3].activeSelf);
        }
        Assert.False(right.activeSelf || Wave.instance.tops[1].activeSelf);
        Do("wait 5", "click Wave Stop");
        Assert.True(right.activeSelf);
        // (0, 0, -10) is the wave's position when the scene is built.
        Assert.Equal(new Vector3(0, 0, -10), Wave.instance.transform.position);
    }

    [Fact]
    public void ObstaclesAct()
    {
        Rigidbody body = Ride();
        Do("click Wave Stop");
        foreach (string obstacle in new string[] { "SlowDownObs", "BounceOffObs", "KnockBackHouse" })
        {
            float speed = body.velocity.z;
            MoveOnto(obstacle, "Surfer1");
            Do("wait 0.04");
            // The slow-down obstacle only has to lower the speed, while the other two must cut it
            // by more than 10.
            Assert.True(body.velocity.z < speed - (obstacle == "SlowDownObs" ? 0 : 10));
        }
        Vector3 house = GameObject.Find("KnockBackHouse").transform.position;
        // With the wave 1.5 ahead of the house in z, their boxes overlap: 1.5 * 2 = 3 is less than
        // the summed depth of 2 + 2 = 4.
        GameObject.Find("Wave").transform.position = house + Vector3.forward * 1.5f;
        MoveOnto("LethalObs", "Surfer1");
        Do("wait 0.1");
        Assert.Null(GameObject.Find("KnockBackHouse"));
        Assert.Contains("Explosion(Clone) created at " + house, log.ToString());
        Assert.False(Get<Surfer>("Surfer1").inPlay);
    }

    [Fact]
    public void LastPlayerOutEndsTheRound()
    {
        Ride();
        Do("click MainUI SetActive false", "wait 0.5");
        MoveOnto("LethalObs", "Surfer1");
        Do("wait 1.6");
        Assert.Contains("Spray(Clone) created", log.ToString());
        Assert.Equal(0, GameManager.instance.playersAlive);
        // (-6, 0, 0) is Surfer1's place when the scene is built, since x = 4 * 1 - 10.
        Assert.Equal(new Vector3(-6, 0, 0), GameObject.Find("Surfer1").transform.position);
        Assert.True(GameObject.Find("MainUI").activeSelf);
        Assert.Equal(new Vector3(0, 0, -10), Wave.instance.transform.position);
        Assert.DoesNotContain("Crown1 active: True", log.ToString());
    }

    [Fact]
    public void LastOneRidingIsCrowned()
    {
        // A round with one player first.
        Do("click GameManager Prepare", "wait 1", "click GameManager resetPlayers");
        Do("click MainUI SetKeys 1", "click MainUI SetSurfer Surfer2", "click MainUI NewPlayer");
        Ride();
        Do("click MainUI SetActive false");
        MoveOnto("LethalObs", "Surfer1");
        Do("wait 1.6");
        GameObject crown = Get<Surfer>("Surfer2").crown;
        Assert.True(crown.activeSelf);
        Do("wait 1");
        Assert.True(GameObject.Find("MainUI").activeSelf);
        Do("wait 1.5");
        Assert.False(crown.activeSelf);
    }

    [Fact]
    public void MenuButtonsWork()
    {
        Ride();
        Do("click GameManager resetPlayers");
        Assert.Equal(0, GameManager.instance.playersAlive);
        GameObject wave = GameObject.Find("Wave");
        Do("click GameManager RestartScene", "click GameManager Quit");
        Assert.NotSame(wave, GameObject.Find("Wave"));
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void MusicChangesOnceAtATime()
    {
        AudioSource music = Get<AudioSource>("SoundManager");
        Do("click SoundManager ChangeMusic", "wait 0.5", "click SoundManager ChangeMusic", "wait 2");
        Assert.Equal("Race Music", music.clip.name);
        // Splitting on the text gives two parts only when the text occurs exactly once.
        Assert.Equal(2, log.ToString().Split("SoundManager animator: Fade Out").Length);
        Do("click SoundManager ChangeMusic", "wait 2", "click SoundManager PlaySound 1");
        Assert.Equal("Menu Music", music.clip.name);
        Assert.Contains("SoundManager plays once Sound 1", log.ToString());
    }
}
