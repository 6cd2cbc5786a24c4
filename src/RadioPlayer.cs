/*
 * Starts the track chosen by DataBase.CurrentMusicSelected on one AudioSource, and stops it on
 * request.
 */
using UnityEngine;

// Plays the music the player selected.
public class RadioPlayer : MonoBehaviour
{
    public AudioSource MyAudioSource;

    public void StartRadio()
    {
        // CurrentMusicSelected must be a valid index into DataBase.Musics, or this lookup throws.
        MyAudioSource.clip = DataBase.Instance.Musics[DataBase.Instance.CurrentMusicSelected].AudioClip;
        MyAudioSource.Play();
    }

    public void StopRadio()
    {
        MyAudioSource.Stop();
    }
}
