/*
 * Persists across scene loads and drives a fade animator. Start fades out, and three seconds later
 * Play runs Starting, which fades in, waits five seconds, loads the Main scene and fades out.
 * CrossFade fades in, then fades out 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashHandler : MonoBehaviour
{

    public Animator fader;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        fader.SetTrigger("Fade Out");
        Invoke("Play", 3);

    }

    public void FadeOut()
    {
        fader.SetTrigger("Fade Out");
    }

    public void FadeIn()
    {
        fader.SetTrigger("Fade In");
    }

    
    public void CrossFade()
    {
        StartCoroutine(CrossF());
    }

    void Play()
    {
        
        StartCoroutine(Starting());
    }

    IEnumerator Starting()
    {
        FadeIn();
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene("Main");
        FadeOut();
    }

    IEnumerator CrossF()
    {
        FadeIn();
        yield return new WaitForSeconds(1.5f);
        FadeOut();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
