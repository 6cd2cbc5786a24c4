/*
 * Scene singleton whose Show activates the object in D and plays MyAudioSource; nothing here turns
 * D off again.
 */
using UnityEngine;

public class BumpNotfication : MonoBehaviour
{
    private static BumpNotfication _refrence = null;
    public AudioSource MyAudioSource;
    public GameObject D;
    public static BumpNotfication Instance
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
        Destroy(this);
    }

    public void Show()
    {
        D.SetActive(true);
        MyAudioSource.Play();
    }
}
