using UnityEngine;
using UnityEngine.UI;

// A 0..100 bar: the fill's width is that share of FullWidth, and the text shows the value.
public class UIBarScript : MonoBehaviour
{
    public RectTransform Fill;
    public float FullWidth = 200;
    public Text ValueText;

    public void SetValue(float value)
    {
        Vector2 s = Fill.sizeDelta;
        s.x = FullWidth * Mathf.Min(1f, value < 0 ? 0f : value / 100f);
        Fill.sizeDelta = s;
        ValueText.text = Mathf.RoundToInt(value).ToString();
    }
}
