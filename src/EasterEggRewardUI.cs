/*
 * Shows one clickable egg in the Easter reward panel and, once it is opened, moves it to the panel
 * centre while it reveals its gift. The owning EasterEggRewardUIBase places the egg through Active
 * and receives its clicks through OnClick. It then calls Show with a gift, which fills the image
 * and label from the gift type, disables the button and starts the tween that Update runs. When
 * the tween ends the Animator is switched on, and MyGift keeps the shown gift so the base can
 * apply it later.
 */
using static CoreManager;
using UnityEngine;
using UnityEngine.UI;

public class EasterEggRewardUI : MonoBehaviour
{
    public Image ItemImage;
    public Text ItemText;

    public EasterGift MyGift;

    public EasterEggRewardUIBase baseA;

    public Button MyButton;
    public Animator MyAnimator;

    public RectTransform MyRectTransform;

    /// <summary>
    /// Seconds elapsed in the reveal tween; Update divides this by DURATION to get progress.
    /// </summary>
    float t;

    const float DURATION = 0.5f;

    /// <summary>
    /// True while the reveal tween runs; Show only sets it when it is false, so a second Show call
    /// does not restart the tween or capture a new start position.
    /// </summary>
    bool _lerp;

    /// <summary>
    /// Anchored position captured when the tween starts; the tween moves from here to the parent's
    /// anchor point (zero).
    /// </summary>
    Vector2 pos;

    public Sprite CoinSprite;
    public string CoinText;

    /// <summary>
    /// Both arrays are indexed by the integer value of the gift's repair consumable, so they must
    /// share that order and be long enough for its largest value.
    /// </summary>
    public Sprite[] RepairConsumerSprite;
    public string[] TextRepairConsumer;

    public Sprite NothingSprite;
    public string NothingText;

    /// <summary>
    /// Reassigning Transform.parent keeps world position and scale, so localScale is reset to 1 and
    /// anchoredPosition is written after the reparent; the name suffix tells instances apart in the
    /// log, e.g. offset 120 appends "-120".
    /// </summary>
    public void Active(float x, RectTransform parent, EasterEggRewardUIBase b)
    {
        baseA = b;

        name += "-" + x;
        MyRectTransform.parent = parent;
        Debug.Log(name + " " + parent);
        Vector2 p = MyRectTransform.anchoredPosition;
        p.x = x;
        p.y = 0;
        MyRectTransform.anchoredPosition = p;
         MyRectTransform.localScale = new Vector3(1, 1, 1);
    }

    public void OnClick()
    {
        baseA.ShowEgg(this);
    }
    public void Show(EasterGift eg)
    {
        MyGift = eg;
        switch (eg.Type)
        {
            case CoreManager.GiftBase.Coin:
                ItemImage.sprite = CoinSprite;
                ItemText.text = CoinText + " " + eg.Value;
                break;
            case CoreManager.GiftBase.RepairConsmer:
                ItemImage.sprite = RepairConsumerSprite[(int)eg.RepairConsumables];
                ItemText.text = TextRepairConsumer[(int)eg.RepairConsumables];
                break;
            case CoreManager.GiftBase.Decoration:
                switch (eg.DecorationGifted)
                {
                    case DataBase.DecorationsType.ChairCover:
                        // The decoration shown is the entry after CurrentDChairCover plus
                        // NumberOfEasterEggGiftDChairCover, e.g. current 2 and count 0 show index
                        // 3; every decoration case below uses the same pattern, while
                        // OnCorrectClick in the base marks index current + 1 as purchased.
                        ItemImage.sprite = DataBase.Instance.DChairCover[DataBase.Instance.CurrentDChairCover + DataBase.Instance.NumberOfEasterEggGiftDChairCover + 1].DefultSprite;

                        ItemText.text = DataBase.Instance.DChairCover[DataBase.Instance.CurrentDChairCover + DataBase.Instance.NumberOfEasterEggGiftDChairCover + 1].FarsiName;
                        break;
                    case DataBase.DecorationsType.Radio:
                         ItemImage.sprite = DataBase.Instance.DRadio[DataBase.Instance.CurrentDRadio + DataBase.Instance.NumberOfEasterEggGiftDRadio + 1].DefultSprite;

                        ItemText.text = DataBase.Instance.DRadio[DataBase.Instance.CurrentDRadio + DataBase.Instance.NumberOfEasterEggGiftDRadio + 1].FarsiName;
                        break;
                    case DataBase.DecorationsType.Bogir:
                          ItemImage.sprite = DataBase.Instance.DBogir[DataBase.Instance.CurrentDBogir + DataBase.Instance.NumberOfEasterEggGiftDBogir + 1].DefultSprite;

                        ItemText.text = DataBase.Instance.DBogir[DataBase.Instance.CurrentDBogir + DataBase.Instance.NumberOfEasterEggGiftDBogir + 1].FarsiName;
                        break;
                    case DataBase.DecorationsType.Mirror:
                        ItemImage.sprite = DataBase.Instance.DMirror[DataBase.Instance.CurrentDMirror + DataBase.Instance.NumberOfEasterEggGiftDMirror + 1].DefultSprite;

                        ItemText.text = DataBase.Instance.DMirror[DataBase.Instance.CurrentDMirror + DataBase.Instance.NumberOfEasterEggGiftDMirror + 1].FarsiName;

                        break;
                    case DataBase.DecorationsType.Farmon:
                         ItemImage.sprite = DataBase.Instance.DFarmon[DataBase.Instance.CurrentDDFarmon + DataBase.Instance.NumberOfEasterEggGiftDFarmon + 1].DefultSprite;

                        ItemText.text = DataBase.Instance.DFarmon[DataBase.Instance.CurrentDDFarmon + DataBase.Instance.NumberOfEasterEggGiftDFarmon + 1].FarsiName;
                        break;
                    default:
                        break;
                }
                break;
            case CoreManager.GiftBase.Nothing:
                ItemImage.sprite = NothingSprite;
                ItemText.text = NothingText;
                break;
            default:
                break;
        }
        // Disabling the button here stops a second click from reaching the base while the egg is
        // being revealed.
        if (!_lerp)
        {
            MyButton.enabled = false;
            _lerp = true;
            pos = MyRectTransform.anchoredPosition;
        }
    }
    private void Update()
    {

        if (_lerp)
        {
            t += Time.deltaTime;
            // Raw progress, e.g. 0.25 s elapsed gives 0.5, before the cubic ease is applied.
            var v = t / DURATION;
            v = MathHelper.GetEaseFlow(v, NemoEaseMode.CubicInOut);
            MyRectTransform.anchoredPosition = Vector2.Lerp(pos, Vector2.zero, v);
            float sc = 3;
            MyRectTransform.localScale = Vector3.Lerp(new Vector3(1, 1, 1), new Vector3(sc, sc, sc), v);
            // Vector3.Lerp clamps its factor to [0, 1], so the x scale equals 3 exactly once the
            // eased progress reaches 1; that ends the tween and hands over to the Animator.
            if (MyRectTransform.localScale.x == sc)
            {
                _lerp = false;
                MyAnimator.enabled = true;

            }
        }

    }
}
