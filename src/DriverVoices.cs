using UnityEngine;

// The driver's lines, played through the AudioManager queue.
public class DriverVoices : MonoBehaviour
{
    public enum DriverDiloges
    {
        PasserCrash,
        PassengerGreenPay,
        PassengerRedPay,
        PassengerDontPay,
        GetOutLock,
        Bumbing,
        Chale,
        Jarime
    }

    private static DriverVoices _refrence = null;
    public static DriverVoices Instance { get { return _refrence; } }

    // One clip per dialog, in the enum's order.
    public AudioClip[] Clips = new AudioClip[0];

    void Awake()
    {
        _refrence = this;
    }

    public void Play(DriverDiloges d)
    {
        AudioManager.Instance.Play(new AudioManager.AudioPart() { Clip = new AudioClip[] { Clips[(int)d] }, MaxWait = 1f, Name = "Driver" + d });
    }
}
