/*
 * Counts registered and living surfers, and ends a round by switching the music, stopping the wave
 * and showing MainUI. Each surfer calls Prepare to register, which adds one to playersAlive,
 * changes the music and starts the round a second later through Play; PlayerEliminated takes one
 * away. Update ends the round when the count reaches zero. Win ends a multiplayer round a second
 * later. Other scripts use the static instance set in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameObject MainUI;
    public Surfer[] players = new Surfer[8];
    public int playersAlive;
    bool inPlay;

    bool single;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;   
    }

    public void RestartScene()
    {
        SceneManager.LoadScene("Main");
    }

    private void Update()
    {
        if (inPlay && playersAlive == 0)
        {
            Restart();
            inPlay = false;
        }
    }
    public void PlayerEliminated()
    {
        playersAlive--;
        Debug.Log("Eliminated, " + playersAlive);
    }

    public bool Win()
    {
        Debug.Log("TRYING");
        if (inPlay && !single)
        {
            Invoke("Restart", 1);
            inPlay = false;
            return true;
        }
        
        return false;
    }

    private void Restart()
    {
        SoundManager.instance.ChangeMusic();
        Wave.instance.Stop();
        MainUI.SetActive(true);
    }

    public void resetPlayers()
    {
        playersAlive = 0;
    }

    private void Play()
    {
        if (inPlay)
            return;

        Debug.Log("Game Started with " + playersAlive + " players");
        inPlay = true;

        // single is set only on the first Play of a round, because Play returns early while inPlay
        // is true.
        single = playersAlive == 1;
    }

    public void Prepare()
    {
        Debug.Log("Player registered");
        playersAlive++;
        SoundManager.instance.ChangeMusic();
        Invoke("Play", 1);
    }

    public void Quit()
    {
        Application.Quit();
    }

}
