/*
 * Runs a paged welcome screen. Start unblocks touch input and shows the first entry of Pages. Each
 * OK press starts an animator transition, and OnClickUpButtonOk then advances to the next page or,
 * on a page flagged EndPage, leaves through Close. Close sends users without a stored phone number
 * into the intro flow and everyone else to the menu. Escape opens the exit dialog, and OnPurchase
 * reports a purchase result in a dialog before returning to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VelmeRel;
using System;

public class Alraren_PageWelcome : MonoBehaviour
{
    /// <summary>
    /// One welcome page: its body text, the label for its button, and whether pressing the button
    /// leaves the screen instead of advancing.
    /// </summary>
    [System.Serializable]
    public class PageData
    {
        [Multiline]
        public string MainText;
        public string ButtonText;
        public bool EndPage;
    }
    public PageData[] Pages;

    private int currentPage;

    public Text MainText, ButtonText;

    public GameObject CloseButtonObject;

    public Animator PageAnimator;


    // Use this for initialization
    private void Start()
    {
        SceneLoader.Instance.ScreenTouchBlock.SetActive(false);

        currentPage = 0;
        RefreshPage();
    }

    /// <summary>
    /// Copies the current page's texts into the UI and shows the close button only on an end page.
    /// </summary>
    public void RefreshPage()
    {
        MainText.text = Pages[currentPage].MainText;
        ButtonText.text = Pages[currentPage].ButtonText;

        if (Pages[currentPage].EndPage)
        {
            CloseButtonObject.SetActive(true);
        }
        else
        {
            CloseButtonObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only sets the animator's Down flag. The page itself changes in OnClickUpButtonOk, which
    /// clears the flag again.
    /// </summary>
    public void OnClickButtonOk()
    {
        PageAnimator.SetBool("Down", true);
    }

    public void OnClickUpButtonOk()
    {
        PageAnimator.SetBool("Down", false);

        // Advancing stops only at an EndPage entry, so the last element of Pages must carry that
        // flag for currentPage to stay inside the array.
        if (Pages[currentPage].EndPage)
        {
            Close();
        }
        else
        {
            currentPage++;
            RefreshPage();
        }
    }
    
    void OnPurchase(int index, bool successful, string desc)
    {
        Debug.Log("Click");
        SceneLoader.Instance.DeactiveBlackPage();
        SceneManager.LoadScene("BlackNullScene");

        // On success, the store registration is recorded right away with desc as the subscription
        // token and no phone number. That call already runs the time-based reward once. The dialog
        // callback grants the reward a second time and then loads the menu.
        if (successful)
        {
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage, ".ﺪﯾﺪﺷ ﯽﯾﻭﺪﯿﺴﻛﺎﺗ ﺖﯿﻘﻓﻮﻣ ﺎﺑ ﺎﻤﺷ", string.Empty, p =>
            {
                Debug.Log("in if");
                Alraren.GiveRewardConsideringTime();

                SceneLoader.Instance.Load(Scenes.Menu);
            });
            Debug.Log("out if");
            Alraren.RegisteredViaStore(desc, string.Empty);
        }
        else
        {
            SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.CustomMessage, ".ﺪﺸﻧ ﻡﺎﺠﻧﺍ ﺪﯾﺮﺧ ﺕﺎﯿﻠﻤﻋ", string.Empty, p =>
            {
                SceneLoader.Instance.Load(Scenes.Menu);
            });
        }
    }

    public void Close()
    {
        // With no stored phone number, ShowIntro loads the GetPhone scene in either of its
        // branches.
        if (!Alraren.HasPhoneNumber)
        {
                
            Alraren.ShowIntro();
        }
        else
        {
            SceneLoader.Instance.Load(Scenes.Menu);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackFunc();
        }
    }
    public void BackFunc()
    {
        SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.Exit, string.Empty, string.Empty, null);
    }
}
