/*
 * Plays game sounds on several AudioSource channels, choosing the channel by sound category, and
 * toggles the background music. Awake stores one instance in a static field, so other scripts call
 * ChangeMusic with a Music value, and that value's ordinal indexes audioList to pick the clip.
 * Energy, money, wing, Lighting, record and handclap sounds each go to a dedicated source, and
 * every other value falls through to btnSource. LockAudio flips soundOn, which gates ChangeMusic
 * only; BgmPlay ignores it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last AudioManager to wake overwrites it.
    /// </summary>
    public static AudioManager instance;
    public AudioSource bgmSource;
    public AudioSource btnSource;
    public AudioSource moneySource;
    public AudioSource energySource;
    public AudioSource itemsSource;
    public AudioSource weatherSource;
    public AudioSource recordSource;
    /// <summary>
    /// Indexed by the integer value of Music, so clip order must follow the enum order; for
    /// example, Music.money1 reads audioList[15].
    /// </summary>
    public List<AudioClip> audioList;

    /// <summary>
    /// Member positions double as audioList indices, so inserting or reordering members changes
    /// which clip each name plays.
    /// </summary>
    public enum Music
    {
        Bgm,
        Fixed,
        Coincide,
        House,
        Lighting,
        key1,
        key2,
        record,
        handclap,
        death,
        boom,
        wing,
        energyFull,
        energyAdd,
        skin,
        money1,
        money2,
    }

    private bool soundOn;
    private void Awake()
    {
        instance = this;
        soundOn = true;
    }

    /// <summary>
    /// Swaps the clip on the chosen source and restarts it, so two sounds of the same category cut
    /// each other off, while sounds of different categories can overlap. A source that is not
    /// assigned drops the sound.
    /// </summary>
    public void ChangeMusic(Music music)
    {
        if (soundOn)
        {
            if (music == Music.energyAdd || music == Music.energyFull)
            {
                if (energySource != null)
                {
                    energySource.clip = audioList[(int)music];
                    energySource.Play();
                }
                return;
            }

            if (music == Music.money1 || music == Music.money2)
            {
                if (moneySource != null)
                {
                    moneySource.clip = audioList[(int)music];
                    moneySource.Play();
                }
                return;
            }

            if (music == Music.wing)
            {
                if (itemsSource != null)
                {
                    itemsSource.clip = audioList[(int)music];
                    itemsSource.Play();
                }
                return;
            }

            if (music == Music.Lighting)
            {
                if (weatherSource != null)
                {
                    weatherSource.clip = audioList[(int)music];
                    weatherSource.Play();
                }
                return;
            }

            if (music == Music.record || music == Music.handclap)
            {
                if (recordSource != null)
                {
                    recordSource.clip = audioList[(int)music];
                    recordSource.Play();
                }
                return;
            }

            // Fallback channel for every remaining value, including Bgm, House, key1, death and
            // boom.
            if (btnSource != null)
            {
                btnSource.clip = audioList[(int)music];
                btnSource.Play();
            }
        }
        

    }

    /// <summary>
    /// Pauses bgmSource if it is playing; otherwise starts or resumes it with whatever clip it
    /// already holds. soundOn is not consulted.
    /// </summary>
    public void BgmPlay()
    {
        if (bgmSource != null)
        {
            if (bgmSource.isPlaying)
            {
                bgmSource.Pause();
            }
            else
            {
                bgmSource.Play();
            }
        }
    }

    /// <summary>
    /// While soundOn is false, ChangeMusic starts nothing new, but sounds already playing continue.
    /// </summary>
    public void LockAudio()
    {
        if(soundOn)
            soundOn = false;
        else
            soundOn = true;
    }
}
