/*
 * Plays queued audio parts one at a time through a single AudioSource. Play stamps a part with the
 * time and appends it, optionally after stopping and clearing the queue. _play starts the front
 * part only when the source is idle. Update drops the front part when its clip ends and starts the
 * next one.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public enum PlayerState
    {
        Stop, Play
    }
    /// <summary>
    /// Clip holds the alternatives for one part, and LastClip is the last index picked, so a
    /// multi-clip part never repeats a clip twice in a row. Since LastClip starts at 0, a
    /// multi-clip part's first pick skips index 0. MaxWait is in seconds after AddTime; the default
    /// -1 means the part waits however long it takes.
    /// </summary>
    [System.Serializable]
    public class AudioPart
    {
        public string Name;
        public AudioClip[] Clip;
        public float AddTime;
        public bool Instant;
        [HideInInspector]
        public int LastClip;
        public float MaxWait = -1;
    }
    public PlayerState CurrentPlayerState;
    private static AudioManager _refrence = null;
    public AudioSource Player;
    public List<AudioPart> PlayList;
    public static AudioManager Instance
    {
        get
        {
            return _refrence;
        }
    }
    void Awake()
    {
        _refrence = this;
    }
    void OnDisable()
    {
        // Disabling the object destroys this component.
        Destroy(this);
    }

    public void Play(AudioPart part, bool instant = false)
    {
        // AddTime is written on the part object itself, so passing the same AudioPart again
        // restamps any queued entry of it too.
        part.AddTime = Time.time;
        if (instant)
        {
            Player.Stop();
            PlayList.Clear();
            PlayList.Add(part);
            // With instant, the new part is the only entry and starts at once, because the source
            // was just stopped.
            _play();
        }
        else
        {
            PlayList.Add(part);
            _play();
        }
    }

    private void _play()
    {
        // While a clip plays nothing starts here; the queued part waits until Update sees the clip
        // end.
        if (!Player.isPlaying)
        {
            CurrentPlayerState = PlayerState.Stop;
            Player.Stop();
            if (PlayList.Count > 0)
            {
                if (PlayList[0].Clip.Length > 0)
                {
                    // MaxWait is compared through its text form, so only exactly -1 disables the
                    // limit. Example: with MaxWait 2 and AddTime 10, a check at time 13 fails 12
                    // >= 13, so the part is dropped and the next one is tried.
                    if (PlayList[0].MaxWait.ToString() != "-1")
                    {
                        if (PlayList[0].AddTime + PlayList[0].MaxWait >= Time.time)
                        {
                            if (PlayList[0].Clip.Length > 1)
                            {
                                // Loops until the random index differs from LastClip; with two or
                                // more clips, such an index always exists.
                                while (true)
                                {
                                    int music = Random.Range(0, PlayList[0].Clip.Length);
                                    if (music != PlayList[0].LastClip)
                                    {
                                        Player.clip = PlayList[0].Clip[music];
                                        PlayList[0].LastClip = music;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                Player.clip = PlayList[0].Clip[Random.Range(0, PlayList[0].Clip.Length)];
                            }
                            Player.Play();
                            CurrentPlayerState = PlayerState.Play;
                        }
                        else
                        {
                            PlayList.Remove(PlayList[0]);
                            _play();
                        }
                    }
                    else
                    {
                        Player.Stop();
                        if (PlayList[0].Clip.Length > 1)
                        {
                            while (true)
                            {
                                int music = Random.Range(0, PlayList[0].Clip.Length);
                                if (music != PlayList[0].LastClip)
                                {
                                    Player.clip = PlayList[0].Clip[music];
                                    PlayList[0].LastClip = music;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            Player.clip = PlayList[0].Clip[Random.Range(0, PlayList[0].Clip.Length)];
                        }
                        Player.Play();
                        CurrentPlayerState = PlayerState.Play;
                    }
                }
                else
                {
                    // A part with no clips is discarded and the next one tried, so the recursion
                    // walks past every empty or expired part.
                    PlayList.Remove(PlayList[0]);
                    _play();
                }
            }
        }
    }

    private void Update()
    {
        // A Play state with an idle source means the clip just finished, so the front part is
        // removed before the next one starts.
        if (CurrentPlayerState == PlayerState.Play && (!Player.isPlaying))
        {
            {
                CurrentPlayerState = PlayerState.Stop;
                PlayList.Remove(PlayList[0]);
                _play();
            }
        }
    }
}
