/*
 * Plays the car's engine, horn and one-shot effects, and a mute flag silences the engine, horn and
 * effects. The last instance to wake becomes Instance.
 */
using UnityEngine;

public class CarAudioSystem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recent CarAudioSystem to wake replaces any earlier one.
    /// </summary>
    private static CarAudioSystem _refrence = null;
    public static CarAudioSystem Instance { get { return _refrence; } }

    public AudioSource EngineSource;
    public AudioSource HornSource;
    public AudioSource EffectSource;
    public AudioClip BumpClip;
    public AudioClip DoorClip;

    private bool _muted;

    void Awake()
    {
        _refrence = this;
    }

    public void UnMute()
    {
        _muted = false;
        // Unmuting restarts the engine loop, which Mute stopped.
        EngineSource.Play();
    }

    public void Mute()
    {
        _muted = true;
        EngineSource.Stop();
        // An effect that is already playing keeps going; muting only blocks new effects.
        HornSource.Stop();
    }

    public void PlayHornSound()
    {
        if (!_muted) HornSource.Play();
    }

    public void StopHornSound()
    {
        HornSource.Stop();
    }

    public void PlayBumpSound()
    {
        PlayEffect(BumpClip);
    }

    public void PlayDoorSound()
    {
        PlayEffect(DoorClip);
    }

    void PlayEffect(AudioClip clip)
    {
        if (_muted) return;
        EffectSource.clip = clip;
        // All effects share one source, so a new effect cuts off the one that is playing.
        EffectSource.Play();
    }
}
