/*
 * Keeps the music and effect sources plus one remembered current track, so that music and effects
 * can be muted separately and the track can resume later. The title and play music methods stop
 * everything, start the new track only if music is active, and record it as current either way.
 * TransitionToMusic instead runs one crossfade coroutine that fades the current track out over
 * half the given time and the new one in over the other half.
 */
using UnityEngine;
using System.Collections;

public class AudioController : MonoBehaviour {
    public AudioSource titleMusic;
    public AudioSource playMusic;
    public AudioSource gameOverMusic;
    public AudioSource healMusic;
    public AudioSource finalMusic;
    public AudioSource flySound;
    public AudioSource heartSound;
    public AudioSource healSound;
    public AudioSource hitSound;
    public AudioSource buttonBlockSound;
    /// <summary>
    /// Last track chosen by a play or transition call; while it is null, PlayCurrentMusic does
    /// nothing.
    /// </summary>
    AudioSource musicPlaying;
    /// <summary>
    /// The running crossfade, kept so that a new transition stops it first and only one fade
    /// changes volumes at a time.
    /// </summary>
    IEnumerator coroutine;
    public bool activeMusic = true;
    public bool activeSound = true;

    /// <summary>
    /// Meant to run after activeMusic changes: off stops every music source, and on restarts the
    /// remembered track through PlayCurrentMusic.
    /// </summary>
    public void UpdateMusic () {
        if(!activeMusic)
            StopAllMusic();
        else
            PlayCurrentMusic();
    }

    public void UpdateSound () {
        if(!activeSound)
            StopAllSounds();
    }

    public void StopAllMusic () {
        titleMusic.Stop();
        playMusic.Stop();
        gameOverMusic.Stop();
        healMusic.Stop();
        finalMusic.Stop();
    }

    public void StopAllSounds () {
        flySound.Stop();
        heartSound.Stop();
        healSound.Stop();
        hitSound.Stop();
    }

    public void PlayCurrentMusic () {
        if(activeMusic && musicPlaying != null)
            musicPlaying.Play();
    }

    public void PlayTitleMusic () {
        StopAllMusic();
        StopAllSounds();
        if(activeMusic)
            titleMusic.Play();
        musicPlaying = titleMusic;
    }

    public void PlayPlayMusic () {
        StopAllMusic();
        StopAllSounds();
        if(activeMusic)
            playMusic.Play();
        musicPlaying = playMusic;
    }

    public void PlayFlySound () {
        if(activeSound)
            flySound.Play();
    }

    public void PlayHeartSound () {
        if(activeSound)
            heartSound.Play();
    }

    public void PlayHealSound () {
        if(activeSound)
            healSound.Play();
    }

    public void PlayHitSound () {
        if(activeSound)
            hitSound.Play();
    }

    public void PlayButtonBlockSound () {
        if(activeSound)
            buttonBlockSound.Play();
    }

    public void TransitionToMusic (AudioSource appear, float time) {
        // A track that is already playing is left alone, so repeated calls do not restart the
        // fade.
        if(appear.isPlaying)
            return;
        if(musicPlaying != null && musicPlaying.isPlaying)
            TransitionMusic(musicPlaying, appear, time);
        else
            TransitionMusic(null, appear, time);
    }

    void TransitionMusic (AudioSource disappear, AudioSource appear, float time) {
        if(coroutine != null)
            StopCoroutine(coroutine);
        coroutine = TransitionMusicRoutine(disappear, appear, time);
        StartCoroutine(coroutine);
    }

    IEnumerator TransitionMusicRoutine (AudioSource disappear, AudioSource appear, float time) {
        float halfTime = time / 2f;
        float stepTime = 0.1f;
        // Volume change per step; e.g. time 2 gives halfTime 1 and 0.1 per 0.1-second step, so
        // about ten steps take a source from 1 to 0.
        float coefficient = stepTime / halfTime;
        float elapsed = 0f;
        // Fade out the current music
        if(disappear != null) {
            while(elapsed < halfTime) {
                yield return new WaitForSeconds(stepTime);
                disappear.volume -= coefficient;
                elapsed += stepTime;
            }
            disappear.Stop();
            disappear.volume = 1f;
        }
        StopAllMusic();
        // Fade in the new music
        appear.volume = 0f;
        // With music off the new track is not played, but it still becomes current, so turning
        // music on later resumes it.
        if(activeMusic)
            appear.Play();
        elapsed = 0f;
        while(elapsed < halfTime) {
            yield return new WaitForSeconds(stepTime);
            appear.volume += coefficient;
            elapsed += stepTime;
        }
        // Sets full volume exactly, since the summed float steps may land slightly off 1.
        appear.volume = 1f;
        musicPlaying = appear;
    }
}
