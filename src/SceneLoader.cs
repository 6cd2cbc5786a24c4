/*
 * Load records the previous scene, puts up the black page and touch block, and loads the target
 * scene by name in single mode. The sceneLoaded handler lifts that cover for every scene but Map;
 * for Map, the cover stays until IAmLoaded is called. Until then, AvailbeScene still holds the
 * scene before CurrentScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes by Scenes value behind a black page and a touch block. A scene counts as available
/// once it is loaded; the map only once CoreManager calls IAmLoaded after wiring the car.
/// </summary>
public class SceneLoader : MonoBehaviour
{
    private static SceneLoader _refrence = null;

    public static SceneLoader Instance
    {
        get { return _refrence; }
    }

    public GameObject BlackPage;
    public GameObject ScreenTouchBlock;
    public float ScreenHeight = 1920;
    public float ScreenDpi = 480;

    public Scenes CurrentScene = Scenes.MainScene;
    public Scenes LastScene = Scenes.MainScene;
    public Scenes AvailbeScene = Scenes.MainScene;

    void Awake()
    {
        _refrence = this;
        // Subscribed here and removed in OnDestroy, so a destroyed loader isn't called on later
        // scene loads.
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
    }

    public void Load(Scenes scene)
    {
        // LastScene takes the old value before CurrentScene changes; loading the same scene twice
        // leaves the two equal.
        LastScene = CurrentScene;
        CurrentScene = scene;
        BlackPage.SetActive(true);
        ScreenTouchBlock.SetActive(true);
        SceneManager.LoadScene(SceneName(scene));
    }

    private void SceneManager_sceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // The name check ignores loads of any scene other than the one last requested through
        // Load, such as one loaded directly through SceneManager.
        if (mode == LoadSceneMode.Single && CurrentScene != Scenes.Map && scene.name == SceneName(CurrentScene))
            IAmLoaded(CurrentScene);
    }

    public void IAmLoaded(Scenes scene)
    {
        AvailbeScene = scene;
        DeactiveBlackPage();
        ScreenTouchBlock.SetActive(false);
    }

    public void DeactiveBlackPage()
    {
        BlackPage.SetActive(false);
    }

    /// <summary>
    /// Scenes without a special case use their enum name, so Menu loads the scene named "Menu".
    /// </summary>
    static string SceneName(Scenes scene)
    {
        switch (scene)
        {
            case Scenes.MainScene:
                return "Loader";
            case Scenes.DebuggerScene:
                return "AdTest";
            default:
                return scene.ToString();
        }
    }
}
