/*
 * Fills one classified-ad entry for the second-hand car at index Id. Init gives the circle mark a
 * random tilt and mirror, builds the title, description and price text, and locks the button for
 * sold cars. OnClick records a visit, shows the mark and hands Id back to the Rozname parent.
 */
using UnityEngine;
using UnityEngine.UI;
using RTLService;

public class AgahiButton : MonoBehaviour
{
    public Rozname MyParent;
    public RectTransform MyRect;
    public int Id;
    public Text TitleText;
    public Text DescriptionText;
    public Text PriceText;
    public Button MyButton;
    public GameObject MyLock;
    public GameObject MyDayere;
    public RectTransform ZirDayere;

    public void Init(int id, Rozname parent)
    {
        // Only the z component varies, so the mark tilts by a small random amount around the view
        // axis.
        ZirDayere.localRotation = new Quaternion(0, 0, Random.Range(-0.3f, 0.2f), 1);
        // The mark is mirrored about half the time.
        if (Random.value > 0.5f)
        {
            ZirDayere.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            ZirDayere.localScale = new Vector3(-1, 1, 1);
        }
        MyParent = parent;
        Id = id;
        int Variant = Random.Range(0, NecessaryInfo.Instance.AgahiDetailsClass.Length);
        // A random title template is shaped for right-to-left display, and each "*" in it is
        // replaced by the car's FarsiName.
        TitleText.text = RTL.GetText(NecessaryInfo.Instance.AgahiDetailsClass[Variant].Title, RTL.NumberFormat.Persian, false, 0).Replace("*", DataBase.Instance.SecondHandCars[Id].FarsiName);
        DescriptionText.text = MainManager.Instance.MyNewsPaperFeed.GetDescription();
        // The price gets thousands separators and sits between two fixed strings.
        PriceText.text = "ﻪﻜﺳ" + MathHelper.GetStringWithComma(DataBase.Instance.SecondHandCars[Id].Price) + "ﺖﻤﯿﻗ";
        if (!DataBase.Instance.SecondHandCars[id].SecondHandCarSold)
        {
            MyButton.interactable = true;
            MyLock.SetActive(false);
        }
        else
        {
            MyButton.interactable = false;
            MyLock.SetActive(true);
        }
        // The mark reflects the visit flag set by OnClick, so running Init again keeps the mark on
        // cars already clicked.
        if (!DataBase.Instance.SecondHandCars[id].SecondHandCarVisit)
        {
            MyDayere.SetActive(false);
        }
        else
        {
            MyDayere.SetActive(true);
        }
    }

    public void OnClick()
    {
        MyDayere.SetActive(true);
        DataBase.Instance.SecondHandCars[Id].SecondHandCarVisit = true;
        MyParent.OnAgahiClick(Id);
    }
}
