using UnityEngine;
using UnityEngine.UI;

// Shows something the player just got, with its picture and name, until closed.
public class ShowThingsSystem : MonoBehaviour
{
    private static ShowThingsSystem _refrence;
    public static ShowThingsSystem Instance { get { return _refrence; } }

    public GameObject MyGameObject;
    public Image ThingImage;
    public Text NameText;

    void Awake()
    {
        _refrence = this;
    }

    public void Active(Sprite sprite, string name)
    {
        ThingImage.sprite = sprite;
        NameText.text = name;
        MyGameObject.SetActive(true);
    }

    public void Close()
    {
        MyGameObject.SetActive(false);
    }
}
