/*
 * Holds the game's sounds and plays them through four sources. Music uses one source that each new
 * track replaces, and effects overlap as one-shots on another. The timer tick and the looping
 * machine gun each have their own source. Other scripts reach it through the static instance that
 * Awake sets.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

    public static SoundManager instance;
    public AudioSource BackGroundSource;
    public AudioSource effectSource;
    public AudioSource timmerSource;
    public AudioSource machineGunSource;

    public AudioClip[] backGroundClips;
    public AudioClip blastClip;
    public AudioClip buttonClickClip;
    public AudioClip impactClip;
    public AudioClip levelFailedClip;
    public AudioClip levelWinClip;
    public AudioClip airForceClip;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The index points into backGroundClips, 0 to 3 as Scenes fills it; an index outside that
    /// range throws.
    /// </summary>
    public void startBackGoundMusic(int index)
    {
        playMusic(backGroundClips[index], true);
    }

    /// <summary>
    /// Win and fail music replace whatever track was playing, because all music shares one source.
    /// </summary>
    void playMusic(AudioClip clip, bool loop)
    {
        BackGroundSource.clip = clip;
        BackGroundSource.loop = loop;
        BackGroundSource.Play();
    }

    public void playBlastSound()
    {
        effectSource.PlayOneShot(blastClip);
    }

    public void playButtonClick()
    {
        effectSource.PlayOneShot(buttonClickClip);
    }

    public void playTimmer()
    {
        // Called every frame of the last ten seconds, so a tick still playing is left to finish.
        if (!timmerSource.isPlaying)
        {
            timmerSource.Play();
        }
    }

    public void playLevelFailedMusic()
    {
        playMusic(levelFailedClip, false);
    }

    public void playLevelWinMusic()
    {
        playMusic(levelWinClip, false);
    }

    public void playAirForceMusic()
    {
        effectSource.PlayOneShot(airForceClip);
    }

    public void playMachineGun()
    {
        machineGunSource.Play();
    }

    public void stopMachineGun()
    {
        machineGunSource.Stop();
    }

    /// <summary>
    /// This is a coroutine, so it does nothing unless started with StartCoroutine; the impact then
    /// sounds after delay seconds.
    /// </summary>
    public IEnumerator playImpactSound(float delay)
    {
        yield return new WaitForSeconds(delay);
        effectSource.PlayOneShot(impactClip);
    }
}
