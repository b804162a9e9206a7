/*
 * Plays background music from _musics, starting with index 0, lets the Music button toggle mute,
 * and plays voice clips on a second source. ChangeTrack fades the current track to silence over 3
 * seconds, swaps the clip, waits 3 more seconds, then plays it at volume 0.09. playInhaleSound
 * plays the inhale clip 3 seconds after the call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MusicManager : MonoBehaviour
{
    [SerializeField] private AudioSource _musicSource;
    [SerializeField] private AudioSource _girlSource;
    [SerializeField] private AudioClip[] _musics;

    [SerializeField] private AudioClip _girlInhale;
    [SerializeField] private AudioClip[] _girlCollision;
    [SerializeField] private AudioClip _girlAwake;

    // Start is called before the first frame update
    void Start()
    {
        _musicSource.clip = _musics[0];
        _musicSource.Play();
    }

    public void ChangeTrack(int i)
    {
        // Overlapping calls start separate coroutines, and both write to the same source's volume
        // and clip.
        StartCoroutine(FadeMusic(i));
    }

    public void Muted()
    {
        _musicSource.mute = !_musicSource.mute;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Music"))
        {
            Muted();
        }
    }

    public void playCollisionSound()
    {
        // The int overload excludes 3, so one of the first three collision clips is chosen, and
        // the array needs at least three entries.
        _girlSource.clip = _girlCollision[Random.Range(0, 3)];
        _girlSource.Play();
    }

    public void playInhaleSound()
    {
        StartCoroutine(Inhale());
    }

    IEnumerator FadeMusic(int i)
    {
        float currentTime = 0;
        float start = _musicSource.volume;
        while (currentTime < 3)
        {

            currentTime += Time.deltaTime;
            // Example: starting from volume 0.5, the volume is 0.25 after 1.5 s. The loop ends
            // once 3 s have passed, with volume 0.
            _musicSource.volume = Mathf.Lerp(start, 0f, currentTime / 3);
            yield return null;
        }
        _musicSource.clip = _musics[i];
        _musicSource.volume = 0.09f;
        yield return new WaitForSeconds(3f);
        _musicSource.Play();


    }

    IEnumerator Inhale()
    {
        yield return new WaitForSeconds(3f);
        _girlSource.clip = _girlInhale;
        _girlSource.Play();
    }
}
