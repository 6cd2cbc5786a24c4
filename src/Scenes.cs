/// <summary>
/// SceneLoader maps MainScene to the "Loader" scene and DebuggerScene to "AdTest"; the others are
/// their scene's name.
/// </summary>
public enum Scenes
{
    MainScene,
    Menu,
    Map,
    Store,
    DebuggerScene
}
