// Stand-in for the Tapsell ad SDK's TapsellShowOptions: how an ad is shown.
public class TapsellShowOptions
{
    public const int ROTATION_LOCKED_LANDSCAPE = 2;

    public bool backDisabled;
    public bool immersiveMode;
    public int rotationMode;
    public bool showDialog;
}
