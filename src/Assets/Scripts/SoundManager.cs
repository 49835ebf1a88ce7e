/*
 * Persists across scene loads, publishes itself as instance, plays one-shot clips and swaps
 * between two music tracks. ChangeMusic fades out, waits two seconds, plays musicToChange and then
 * swaps it with the previous clip, so the next call switches back. It then fades in. transition
 * blocks overlapping calls until half a second after the fade-in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;
    public AudioClip[] audio;

    public AudioClip musicToChange;
    AudioClip music;

    AudioSource Track;

    bool transition;
    AudioSource player;

    Animator anim;

    public void PlaySound(int i)
    {
        player.PlayOneShot(audio[i]);
    }
    public void ChangeMusic()
    {
        if (transition)
            return;
        transition = true;
        StartCoroutine(MusicChange());
    }

    IEnumerator MusicChange()
    {
        anim.SetTrigger("Fade Out");
        yield return new WaitForSeconds(2);

        Track.clip = musicToChange;

        musicToChange = music;
        music = Track.clip;
        Track.Play();
        anim.SetTrigger("Fade In");
        yield return new WaitForSeconds(.5f);
        transition = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Track = GetComponent<AudioSource>();
        music = Track.clip;
        anim = GetComponent<Animator>();
        // GetComponent returns the same AudioSource as Track, so one-shot sounds play through the
        // music source.
        player = GetComponent<AudioSource>();
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
