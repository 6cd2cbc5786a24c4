/*
 * Places a fingerprint sprite at a world point, scaled against screen height per DPI, and fades it
 * in through repeated alpha additions.
 */
using UnityEngine;

public class FingerPrint : MonoBehaviour
{
    public SpriteRenderer MySpriterendere;
    public float ScaleStandard = 3;
    public float Alpha;
    public Transform MyTransform;
    public GameObject MyGameObject;
    private void OnEnable()
    {
        // E.g. 1920 px height at 480 dpi gives 4 and a scale of 3 / 4 = 0.75; alpha restarts at 0
        // on each enable.
        float t = SceneLoader.Instance.ScreenHeight / SceneLoader.Instance.ScreenDpi;
        t = ScaleStandard / t;
        MyTransform.localScale = new Vector3(t, t, t);
        Color c = MySpriterendere.color;
        c.a = 0;
        MySpriterendere.color = c;
    }

    public void Active(Vector3 p)
    {
        MyTransform.position = p;
        MyGameObject.SetActive(true);
    }

    /// <summary>
    /// Alpha mirrors the sprite's alpha after each change.
    /// </summary>
    public void AddValue(float a)
    {
        Color c = MySpriterendere.color;
        c.a += a;
        Alpha = c.a;
        MySpriterendere.color = c;
    }
}
