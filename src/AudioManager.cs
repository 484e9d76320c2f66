/*
 * Holds one globally reachable audio player with two child sources: child 0 loops background
 * music, starting with the first clip in music, and child 1 plays sound effects as overlapping
 * one-shots.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    internal AudioSource musicSource, soundSource;

    public AudioClip[] music;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        musicSource = transform.GetChild(0).GetComponent<AudioSource>();
        soundSource = transform.GetChild(1).GetComponent<AudioSource>();

        PlayMusic(music[0]);
    }
    
    public void PlayMusic(AudioClip _clip)
    {
        musicSource.clip = _clip;
        musicSource.Play();
        musicSource.loop = true;
    }

    public void PlaySound(AudioClip _clip)
    {
        soundSource.PlayOneShot(_clip);
    }
}
