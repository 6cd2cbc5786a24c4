/*
 * Keeps the device awake and waits for the Loader scene to be loaded additively, then either goes
 * on to the menu at once or records that loading has finished. Going on requires two signals. If
 * EndAnimation is already true when Loader arrives, this object is destroyed and LoadMenuSi runs.
 * Otherwise Load is set so the step can happen later.
 */
using VelmeRel;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FirstLoading : MonoBehaviour
{
    private static FirstLoading _refrence = null;
    public static FirstLoading Instance { get { return _refrence; } }

    public GameObject MyGameObject;
    public bool Load;
    public bool EndAnimation;
    private void Awake()
    {
        _refrence = this;
    }
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }

    /// <summary>
    /// Unsubscribing stops the static sceneLoaded event from calling into a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }

    public void LoadMenuSi()
    {
        SceneLoader.Instance.DeactiveBlackPage();
        // Without a stored phone number, the coin board is hidden and the intro is shown instead
        // of the menu.
        if (!Alraren.HasPhoneNumber)
        {
            CoinSystem.Instance.SetStateCoinBoard(false);
            Alraren.ShowIntro();
            Debug.Log("Goto intro");
        }
        else
        {
            SceneLoader.Instance.Load(Scenes.Menu);
        }
    }

    private void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        if (arg0.name == "Loader")
        {
            switch (arg1)
            {
                case LoadSceneMode.Single:
                    break;
                case LoadSceneMode.Additive:
                    if (EndAnimation)
                    {
                        Destroy(MyGameObject);
                        LoadMenuSi();
                    }
                    else
                        Load = true;
                    break;
                default:
                    break;
            }
        }
    }
}
