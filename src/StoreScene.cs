using UnityEngine;

// The store scene's manager: closing the store goes back to the menu.
public class StoreScene : MonoBehaviour
{
    private static StoreScene _refrence;
    public static StoreScene Instance { get { return _refrence; } }

    void Awake()
    {
        _refrence = this;
    }

    public void OnCloseClick()
    {
        SceneLoader.Instance.Load(Scenes.Menu);
    }
}
