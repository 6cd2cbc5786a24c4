using UnityEngine;

// A passenger's lines, queued on the AudioManager one after another.
public class PassengerVoices : MonoBehaviour
{
    public enum PassengerDialogs
    {
        Shipment,
        WantToExit,
        GreenExit,
        RedOrOutExit
    }

    // One clip per dialog, in the enum's order.
    public AudioClip[] Clips = new AudioClip[0];

    public void Play(params PassengerDialogs[] dialogs)
    {
        for (int i = 0; i < dialogs.Length; i++)
        {
            AudioManager.Instance.Play(new AudioManager.AudioPart() { Clip = new AudioClip[] { Clips[(int)dialogs[i]] }, MaxWait = 2f, Name = "Passenger" + dialogs[i] });
        }
    }
}
