/*
 * Plays clips from the sound array through the main camera's AudioSource components, with each
 * method tied to one fixed source slot. Awake caches those sources in a static array shared by
 * every instance. Every method checks the "SFX" preference, and only a stored value of 1 makes
 * sound audible.
 */
using UnityEngine;
public class AudioFromAnim : MonoBehaviour
{
    /// <summary>
    /// Indices 0 through 5 are used, so the main camera needs at least six AudioSource components,
    /// in the order GetComponents returns them.
    /// </summary>
    static AudioSource[] mainCamera;
    public AudioClip[] sound;

    private void Awake()
    {
        mainCamera = Camera.main.GetComponents<AudioSource>();
    }
    public void PlayAudioBackground1(int audioToPlay, float volume)
    {
        if (this.sound != null)
        {
            // The clip is set and played even when SFX is off; the volume of 0 is what silences
            // it.
            mainCamera[0].clip = sound[audioToPlay];
            if (PlayerPrefs.GetInt("SFX") == 1)
            {
                mainCamera[0].volume = volume;
            }
            else
            {
                mainCamera[0].volume = 0;
            }
            mainCamera[0].Play();
        }
    }
    public void PlayAudioBackground2(int audioToPlay, float volume)
    {
        if (this.sound != null)
        {
            mainCamera[1].clip = sound[audioToPlay];
            if (PlayerPrefs.GetInt("SFX") == 1)
            {
                mainCamera[1].volume = volume;
            }
            else
            {
                mainCamera[1].volume = 0;
            }
            mainCamera[1].Play();
        }
    }
    public void PlayAudioSFX(int audioToPlay, float volume = 1f)
    {
        if (this.sound != null)
        {
            if (PlayerPrefs.GetInt("SFX") == 1)
            {
                // PlayOneShot layers the clip on source 2 without replacing its clip, so
                // overlapping effects don't cut each other off.
                mainCamera[2].PlayOneShot(sound[audioToPlay], volume);
            }
        }
    }
    public void PlayAudioSFX2(int audioToPlay, float volume = 1f)
    {
        if (this.sound != null)
        {
            mainCamera[3].clip = sound[audioToPlay];
            if (PlayerPrefs.GetInt("SFX") == 1)
            {
                mainCamera[3].volume = volume;
            }
            else
            {
                mainCamera[3].volume = 0;
            }
            mainCamera[3].Play();
        }
    }
    public void PlayAudioSFX3(int audioToPlay, float volume, float pitch)
    {
        if (this.sound != null)
        {
            mainCamera[4].clip = sound[audioToPlay];
            if (PlayerPrefs.GetInt("SFX") == 1)
            {
                mainCamera[4].volume = volume;
                // Pitch changes only while SFX is on, so a muted call keeps the pitch left by the
                // last audible one.
                mainCamera[4].pitch = pitch;
            }
            else
            {
                mainCamera[4].volume = 0;
            }
            mainCamera[4].Play();
        }
    }
    public void PlayAnimationAudio(string audioToPlay)
    {
        // audioToPlay packs two digits: the first picks the clip and the second gives the volume
        // in tenths, so "37" plays sound[3] at 0.7.
        int audio = (int)char.GetNumericValue(audioToPlay[0]);
        float volume = (float)char.GetNumericValue(audioToPlay[1]) / 10;
        if (this.sound != null)
        {
            if (PlayerPrefs.GetInt("SFX") == 1)
            {
                mainCamera[2].PlayOneShot(sound[audio], volume);
            }
        }
    }
    public void PlayAudioLoop(int audioToPlay, float volume)
    {
        if (this.sound != null)
        {
            mainCamera[5].clip = sound[audioToPlay];
            if (PlayerPrefs.GetInt("SFX") == 1)
            {
                mainCamera[5].volume = volume;
            }
            else
            {
                mainCamera[5].volume = 0;
            }
            // Skipping Play while already playing lets repeated calls keep the loop going without
            // restarting it.
            if (!mainCamera[5].isPlaying)
            {
                mainCamera[5].Play();
            }
        }
    }
    public void StopAudioLoop()
    {
        if (this.sound != null)
        {
            mainCamera[5].Stop();
        }
    }
}
