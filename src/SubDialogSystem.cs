/*
 * Shows yes/no questions and notices in one shared window and acts on the player's answer. A
 * caller passes a dialog type to ShowSubDialog. If the window is already active, the request is
 * queued and replayed when the window hides; otherwise the type is stored in CurrentSubDialog and
 * mapped to fixed text. The window's static button-click event returns to the click handler, which
 * switches on CurrentSubDialog to quit, load scenes, grant coins, call other singletons or raise
 * this class's events, and then hides the window. Start must have run before clicks and hides
 * reach this component.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using VelmeRel;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SubDialogSystem : MonoBehaviour
{
    /// <summary>
    /// Static access point; Awake assigns it, so the most recently awakened instance is the one
    /// returned.
    /// </summary>
    public static SubDialogSystem Instance
    {
        get { return _refrence; }
    }
    public SubDialogWindow myWindow;
    /// <summary>
    /// Set only when a dialog is actually shown, not when it is queued, so the click handler always
    /// dispatches on the dialog that is on screen.
    /// </summary>
    public SubDialogTypes CurrentSubDialog;
    private static SubDialogSystem _refrence = null;
    /// <summary>
    /// Callback for CustomMessage, stored when that dialog is shown and invoked with the click
    /// result; it is not cleared afterwards.
    /// </summary>
    private Action<bool> positiveCatch;

    private void Awake()
    {
        _refrence = this;
    }
    private void OnDisable()
    {
        // Destroys this component when it is disabled, so a disabled service cannot be re-enabled
        // and reused; it stops taking the window's clicks.
        SubDialogWindow.OnSubDialogButtonClickedEvent -= SubDialogWindow_OnSubDialogButtonClickedEvent;
        Destroy(this);
    }
    /// <summary>
    /// Raised for the advertising dialogs with 0 for both GoToAdvertise types and 1 for
    /// RemoveAdvetise, plus whether the positive button was pressed.
    /// </summary>
    public event Action<int, bool> OnSubDialogClick;
    /// <summary>
    /// Raised for BuyQuestSlutQuestion with MainManager's CurrentSkipQuest and the click result.
    /// </summary>
    public event Action<int, bool> OnEndQuestQuestion;
    /// <summary>
    /// One postponed ShowSubDialog request, holding the same four arguments so it can be replayed
    /// unchanged.
    /// </summary>
    public class MessageKey
    {
        public SubDialogTypes Type;
        public string Message1;
        public string Message2;
        public Action<bool> positive;
        public MessageKey(SubDialogTypes Type,string Message1,string Message2,Action<bool> positive)
        {
            this.Type = Type;
            this.Message1 = Message1;
            this.Message2 = Message2;
            this.positive = positive;
        }
    }
    /// <summary>
    /// First-in, first-out list of requests made while the window was active; index 0 is the
    /// oldest.
    /// </summary>
    List<MessageKey> Queue = new List<MessageKey>();
    void Start()
    {
        // A static event: OnDisable unsubscribes, as this instance is then destroyed.
        SubDialogWindow.OnSubDialogButtonClickedEvent += SubDialogWindow_OnSubDialogButtonClickedEvent;
        myWindow.OnHide += myWindow_OnHide;
    }

    /// <summary>
    /// Replays one queued request per hide, so several requests made while the window was busy
    /// appear one after another. The entry is shown before it is removed; if the window were still
    /// active here, ShowSubDialog would append the entry again and RemoveAt would drop the
    /// original, moving it to the back.
    /// </summary>
    private void myWindow_OnHide()
    {
        if(Queue.Count>0)
        {
            ShowSubDialog(Queue[0].Type, Queue[0].Message1, Queue[0].Message2, Queue[0].positive);
            Queue.RemoveAt(0);
        }
    }

    /// <summary>
    /// Dispatches on the stored dialog type rather than on any argument, because the window reports
    /// only which button was pressed.
    /// </summary>
    private void SubDialogWindow_OnSubDialogButtonClickedEvent(bool positive)
    {
        switch (CurrentSubDialog)
        {
            case SubDialogTypes.Exit:
                if (positive)
                {
                    Application.Quit();
                }
                myWindow.Hide();
                break;
            case SubDialogTypes.NotEnoughCoin:
                if (positive && Alraren.Instance.Market!=VelmeRel.Markets.HamrahAval)
                {
                    CoinSystem.Instance.ShowStore(CoinStore.CoinStoreState.ShopCoin);
                }
                myWindow.Hide();
                break;
            case SubDialogTypes.GoToAdvertise:
                if (OnSubDialogClick != null)
                {
                    OnSubDialogClick(0 , positive);
                }
                myWindow.Hide();
                break;
            case SubDialogTypes.GoToAdvertiseWithDeleteAnother:
                if (OnSubDialogClick != null)
                {
                    OnSubDialogClick(0, positive);
                }
                myWindow.Hide();
                break;
            case SubDialogTypes.RemoveAdvetise:
                if (OnSubDialogClick != null)
                {
                    OnSubDialogClick(1, positive);
                }
                myWindow.Hide();
                break;
           
            // Hides before raising the event, so listeners run after the window has been told to
            // close.
            case SubDialogTypes.BuyQuestSlutQuestion:
                myWindow.Hide();
                if (OnEndQuestQuestion!=null)
                {
                    OnEndQuestQuestion(MainManager.Instance.CurrentSkipQuest, positive);
                }
                break;
            case SubDialogTypes.WantToReapirBody:
                if (positive)
                {
                    RepairBodySystem.Instance.Accept();
                }
                else
                {
                    RepairBodySystem.Instance.Close();
                }
                myWindow.Hide();
                break;
            case SubDialogTypes.AvialbeMissionUpdatGame:
                if (positive)
                    Application.OpenURL(NecessaryInfo.Instance.CafeBazaarGameLink);
                myWindow.Hide();
                break;
            // The coin gift is added whichever button was pressed; the same holds for the
            // watched-ad and league-winning cases below.
            case SubDialogTypes.SuccesfullInstallingAdsForCoin:
                MainManager.Instance.Coin += NecessaryInfo.Instance.InstalledAdsGift;
                myWindow.Hide();
                break;
            case SubDialogTypes.SuccesfullWatchingAdsForCoin:
                MainManager.Instance.Coin += NecessaryInfo.Instance.WatchAdsGift;
                myWindow.Hide();
                break;
            case SubDialogTypes.ExitStore:
                if (positive)
                {
                    StoreScene.Instance.OnCloseClick();
                }
                myWindow.Hide();
                break;
            case SubDialogTypes.WantToExitGamePlayToMenu:
                // Time scale is reset to 1 before loading another scene, so a paused gameplay
                // scene does not leave the next scene frozen.
                if (positive)
                {
                    //GamePlay
                    Time.timeScale = 1;
                    SceneLoader.Instance.Load(Scenes.Menu);
                }
                myWindow.Hide();
                break;
            case SubDialogTypes.WantToExitGamePlayToStore:
                if (positive)
                {
                    //GamePlay
                    Time.timeScale = 1;
                    SceneLoader.Instance.Load(Scenes.Store);
                }
                myWindow.Hide();
                break;
            case SubDialogTypes.OpenRateCafeBazzar:
                myWindow.Hide();
                break;
            case SubDialogTypes.GameUpdate:
                if (positive)
                {
                    Application.OpenURL(NecessaryInfo.Instance.CafeBazaarGameLink);
                }
                myWindow.Hide();
                break;
            case SubDialogTypes.WantResetGame:
                if (positive)
                {
                    Time.timeScale = 1;
                    SceneLoader.Instance.Load(Scenes.Map);

                }
                myWindow.Hide();
                break;
            case SubDialogTypes.WantGoTutorial:
                myWindow.Hide();
                if (positive)
                {
                    CoreManager.Instance.StartTutorial();
                }
                break;
            case SubDialogTypes.WantExitTutorial:
                // Runs before the positive check, so time resumes even when the player chooses to
                // stay in the tutorial.
                Time.timeScale = 1;
                myWindow.Hide();
                if (positive)
                {
                    QuestManager.Instance.IsCounting = true;
                    SceneLoader.Instance.Load(Scenes.Map);
                }
                break;
            // Hands the answer to the callback supplied with the message; with no callback the
            // click only hides the window.
            case SubDialogTypes.CustomMessage:
                if(positiveCatch!=null)
                {
                    positiveCatch(positive);
                }
                myWindow.Hide();
                break;
            case SubDialogTypes.WantSeeVidoeAdAndGetCoin:
                myWindow.Hide();
                if (positive)
                {
                    CoinSystem.Instance.MyCoinStore.OnVideoAdClick();
                }
                break;
            case SubDialogTypes.LeagueWinnig:
                // Grants the same Rewards[0] amount that the LeagueWinnig message displays.
                MainManager.Instance.EarnCoin(LeagueRewards.Instance.Rewards[0]);
                myWindow.Hide();
                break;
            default:
                myWindow.Hide();
                break;
        }
    }
    /// <summary>
    /// Optional arguments matter only for CustomMessage; every other type uses built-in text, and
    /// some of those texts are filled from other singletons when shown. The third Show argument is
    /// true for the question-style types.
    /// </summary>
    public void ShowSubDialog(SubDialogTypes type,string message = "",string message2="", Action<bool> positive=null)
    {
        // While a dialog is visible, the request is queued instead of replacing it, and the
        // visible dialog's CurrentSubDialog and callback remain in place.
        if (myWindow.gameObject.activeSelf==true)
        {
            Queue.Add(new MessageKey(type, message, message2, positive));
            return;
        }
        // Assigned before the switch, so a type with no case here (default) changes
        // CurrentSubDialog without showing anything.
        CurrentSubDialog = type;
        switch (type)
        {
            case SubDialogTypes.Exit:
                myWindow.Show("؟ﯽﺸﺑ ﺝﺭﺎﺧ ىﺍﻮﺧ ﯽﻣ", string.Empty , true);
                break;
            case SubDialogTypes.NotEnoughCoin:
                // The coin-shortage notice drops its follow-up question for this market, matching
                // the click handler, which skips opening the coin store for the same market.
                if (Alraren.Instance.Market == Markets.HamrahAval)
                    myWindow.Show(".ىﺭﺍﺪﻧ ﯽﻓﺎﻛ ﻪﻜﺳ", string.Empty , false);
                else
                    myWindow.Show(".ىﺭﺍﺪﻧ ﯽﻓﺎﻛ ﻪﻜﺳ", "؟ىﺮﺨﺑ ىﺍﻮﺧ ﯽﻣ" , true);

                break;
            case SubDialogTypes.GoToAdvertise:
                myWindow.Show("؟ﻪﺷ ﯽﻬﮔﺁ ﺵﻭﺮﻓ ﻪﺳﺍﻭ ﻪﻣﺎﻧﺯﻭﺭ ﻮﺗ ﺖﻨﯿﺷﺎﻣ ىﺍﻮﺨﯿﻣ", string.Empty,  true);
                break;
            case SubDialogTypes.GoToAdvertiseWithDeleteAnother:
                myWindow.Show(".ﻪﺷﺎﺑ ﯽﻬﮔﺁ ﻪﻧﻮﺘﯿﻣ ﻦﯿﺷﺎﻣ ﻪﯾ ﻂﻘﻓ ﺪﺣﺍﻭ ﻥﺁ ﺭﺩ","؟ﻪﺸﺑ ﯽﻬﮔﺁ ﻦﯿﺷﺎﻣ ﻦﯾﺍ ﻭ ﻮﻐﻟ ﯽﻠﺒﻗ ﯽﻬﮔﺁ ىﺍﻮﺧ ﯽﻣ" , true);
                break;
            case SubDialogTypes.RemoveAdvetise:
                myWindow.Show("؟ﺩﺎﯿﺑ ﺭﺩ ﻪﻣﺎﻧﺯﻭﺭ ﯽﻬﮔﺁ ﻮﺗ ﺯﺍ ﺖﻨﯿﺷﺎﻣ ىﺍﻮﺨﯿﻣ", string.Empty,  true);
                break;
            case SubDialogTypes.FreeCoinGiftTaghalob:
                myWindow.Show("ىﺪﺑ ﻡﺎﺠﻧﺍ ﻭﺭ ﻩﺪﺷ ﻪﺘﺳﺍﻮﺧ ﺭﺎﻛ ﺪﯾﺎﺑ", string.Empty, false);
                break;
            case SubDialogTypes.FreeCoinGiftTaked:
                myWindow.Show(".ﯽﺘﻓﺮﮔ ﻭﺭ ﺖﻤﺴﻗ ﻦﯾﺍ ﻪﻜﺳ ﻼﺒﻗ", string.Empty , false);
                break;
            case SubDialogTypes.FreeCoinGiftTaking:
                myWindow.Show(".ﺪﯿﺘﻓﺮﮔ ﻩﺰﯾﺎﺟ ﻪﻜﺳ 40٠٠" , string.Empty , false);
                break;
            case SubDialogTypes.NoInternetConnection:
                myWindow.Show(".ﯽﺘﺴﯿﻧ ﻞﺼﺘﻣ ﺖﻧﺮﺘﻨﯾﺍ ﻪﺑ ﺎﻤﺷ", string.Empty , false);
                break;
            case SubDialogTypes.SabteNamCarSuccesful:
                // The remaining time is computed for the last car in PlayerCar (index Count-1) and
                // formatted by Tools.
                myWindow.Show(".ﺪﺷ ﻡﺎﺠﻧﺍ ﻒﯿﻔﺨﺗ ١٠% ﺎﺑ ﺎﻤﺷ ﺪﯾﺮﺧ ﺶﯿﭘ", ".ﺮﮕﯾﺩ "+Tools.Instance.TimeToStringFarsi(PlayerInformation.Instance.TimeToSabtenamCar(PlayerInformation.Instance.PlayerCar.Count-1,false),false)+ " ﻞﯾﻮﺤﺗ ﻥﺎﻣﺯ" , false);
                break;
            case SubDialogTypes.ServerFriendFullFriend:
                myWindow.Show(".ﻪﺘﻓﺮﮔ ﻮﺷﺎﻫ ﻩﺰﯾﺎﺟ ى ﻪﻤﻫ ﻥﻮﻤﺘﺳﻭﺩ ﻦﯾﺍ", string.Empty , false);
                break;
            case SubDialogTypes.ServerMineFully:
                myWindow.Show(string.Format(".ﯽﻧﻮﺘﯿﻤﻧ ﻪﮕﯾﺩ ﯽﺘﻓﺮﮔ ﻮﺗﺭﺎﻤﺷ ﺎﺗ {0} ﺮﻫ ﺎﻤﺷ" , UserManager.Instance.MaxPhoneNumber), string.Empty, false);
                break;
            case SubDialogTypes.ServerNoResponse:
                myWindow.Show(".ﻦﻛ ﺵﻼﺗ ﻩﺭﺎﺑﻭﺩ ﺍﺪﻌﺑ .ﺪﺸﻧ ﺭﺍﺮﻗﺮﺑ ﻁﺎﺒﺗﺭﺍ", string.Empty, false);
                break;
            case SubDialogTypes.ServerNumberNotFind:
                myWindow.Show(".ﺪﺸﻧ ﺍﺪﯿﭘ ﻩﺭﺎﻤﺷ", string.Empty , false);
                break;
            case SubDialogTypes.ServerSuccesfull:
                myWindow.Show(".ﺪﺷ ﻡﺎﺠﻧﺍ", string.Format(".ىﺮﯿﮕﺑ ﯽﻧﻮﺘﯿﻣ ﻪﮕﯾﺩ ى هﺭﺎﻤﺷ ﺎﺗ {0} ﻪﺷﺎﺑ ﺖﺳﺍﻮﺣ", UserManager.Instance.NumberCanUse()), false);
                break;
            case SubDialogTypes.ServerThisNumberUsed:
                myWindow.Show(".ﯽﺘﻓﺮﮔ ﻮﻧﻮﻤﺘﺳﻭﺩ ىﺍ ﻩﺭﺎﻤﺷ ﺭﺎﺒﯾ ﻼﺒﻗ", string.Empty, false);
                break;
            case SubDialogTypes.ServerYourNumberInput:
                myWindow.Show(" (: ﻪﺗﺩﻮﺧ ى ﻩﺭﺎﻤﺷ ﻪﻛ ﻦﯾﺍ ﺵﺍﺩﺍﺩ", string.Empty, false);
                break;
            case SubDialogTypes.ServerNoAvailbeNumber:
                myWindow.Show("ﻦﻣ ِﺭﺩﺍﺮﺑ ﻥﺰﻧ ﯽﻜﻟﺍ .ﻪﺑﺎﺣﺎﺻ ﯽﺑ ﻩﺭﺎﻤﺷ ﻦﯾﺍ", string.Empty, false);
                break;
            case SubDialogTypes.CafeSuccesfullBuying:
                myWindow.Show(".ﺪﺷ ﻡﺎﺠﻧﺍ ﺖﯿﻘﻓﻮﻣ ﺎﺑ ﺎﻤﺷ ﺪﯾﺮﺧ", string.Empty , false);
                break;
            case SubDialogTypes.CafeFailBuying:
                myWindow.Show(".ﺪﺷ ﻪﺟﺍﻮﻣ ﻞﻜﺸﻣ ﺎﺑ ﺎﻤﺷ ﺪﯾﺮﺧ", string.Empty , false);
                break;
            case SubDialogTypes.BuyQuestSlutQuestion:
                // The quest-skip price is inserted with comma grouping from MathHelper.
                myWindow.Show("؟ﯽﻨﻛ ﺩﺭ ﻪﻜﺳ "+ MathHelper.GetStringWithComma(NecessaryInfo.Instance.QuestSkipCoinValue)+ " ﺎﺑ ﻭﺭ ﺖﯾﺭﻮﻣﺎﻣ ﻦﯾﺍ ىﺍﻮﺧ ﯽﻣ ", string.Empty , true);
                break;
            case SubDialogTypes.WantToReapirBody:
                // The repair price comes from the car currently held by RepairBodySystem, so that
                // system must have a CurrentCar before this type is shown.
                myWindow.Show(".ﻪﺸﻨﯾﺰﻫ "+ RepairBodySystem.Instance.CurrentCar.RepairBodyPrice()+" ﻭ ﻪﺸﻜﯿﻣ ﻝﻮﻃ ﻪﻘﯿﻗﺩ ٣٠ ىﺭﺎﻜﻓﺎﺻ", "؟ﻪﺸﺑ ﻡﺎﺠﻧﺍ ىﺍﻮﺨﯿﻣ" , true);
                break;
            case SubDialogTypes.AvialbeMissionUpdatGame:
                myWindow.Show(".ﺪﯿﻨﻛ ﯽﻧﺎﺳﺭﺯﻭﺮﺑ ﺍﺭ ىﺯﺎﺑ ﺪﯾﺎﺑ ﺍﺪﺘﺑﺍ ﯽﮕﺘﻔﻫ ﺖﯾﺭﻮﻣﺎﻣ ىﺍﺮﺑ", "؟ﺪﯿﺘﺴﻫ ﯽﻧﺎﺳﺭﺯﻭﺮﺑ ﻪﺑ ﻞﯾﺎﻣ ﺎﯾﺁ" , true);
                break;
            case SubDialogTypes.SuccesfullInstallingAdsForCoin:
                myWindow.Show(".ﺪﯾﺩﺮﻛ ﺖﻓﺎﯾﺭﺩ ﺍﺭ ﺩﻮﺧ ﻩﺰﯾﺎﺟ ﺖﯿﻘﻓﻮﻣ ﺎﺑ ﺎﻤﺷ",string.Empty, false);
                break;
            case SubDialogTypes.SuccesfullWatchingAdsForCoin:
                myWindow.Show(".ﺪﯾﺩﺮﻛ ﺖﻓﺎﯾﺭﺩ ﺍﺭ ﺩﻮﺧ ﻩﺰﯾﺎﺟ ﺖﯿﻘﻓﻮﻣ ﺎﺑ ﺎﻤﺷ", string.Empty, false);

                break;
            case SubDialogTypes.SuccesfullWatchingAdsForConsumable:
                myWindow.Show(".ﺪﺷ ﺮﯿﻤﻌﺗ ﺎﻤﺷ ﻦﯿﺷﺎﻣ ىﺎﻫ ﺖﻤﺴﻗ ى ﻪﻤﻫ", string.Empty , false);
                break;
            case SubDialogTypes.AdsCancelledByUser:
                myWindow.Show(".ﯽﻨﻛ ﺖﻓﺎﯾﺭﺩ ﻩﺰﯾﺎﺟ ﻪﻛ ﯽﻨﯿﺒﺑ ﺮﺧﺁ ﺎﺗ ﻭﺭ ﻮﯾﺪﯾﻭ ﺪﯾﺎﺑ", string.Empty , false);
                break;
            case SubDialogTypes.AdsFailed:
                myWindow.Show(".ﺪﻣﻭﺍ ﺶﯿﭘ ﯽﻠﻜﺸﻣ", ".ﺪﯿﻨﻛ ﺵﻼﺗ ﻩﺭﺎﺑﻭﺩ ﻪﮕﯾﺩ ﻪﻘﯿﻗﺩ ﺪﻨﭼ", false);
             break;
            case SubDialogTypes.WantToExitGamePlayToStore:
                myWindow.Show(".ﻩﺮﯿﻣ ﺖﺳﺩ ﺯﺍ ﺖﯾﺯﺎﺑ", "؟ىﺮﺑ ىﺍﻮﺨﯿﻣ ﯽﻨﻤﻄﻣ", true);
                break;
            case SubDialogTypes.WantToExitGamePlayToMenu:
                myWindow.Show(".ﻩﺮﯿﻣ ﺖﺳﺩ ﺯﺍ ﺖﯾﺯﺎﺑ", "؟ىﺮﺑ ىﺍﻮﺨﯿﻣ ﯽﻨﻤﻄﻣ", true);
                break;
            case SubDialogTypes.ExitStore:
                myWindow.Show("؟ﻥﻭﺮﯿﺑ ىﺮﺑ ﻩﺎﮕﺷﻭﺮﻓ ﺯﺍ ىﺍﻮﺨﯿﻣ", string.Empty, true);
                break;
            case SubDialogTypes.SuccesfullWatchForTryAgin:
                myWindow.Show("ىﺪﯾﺩ ﻭﺭ ﻮﯾﺪﯾﻭ ﻪﻜﻨﯾﺍ ﺯﺍ ﻥﻮﻨﻤﻣ", ".ىﺪﺑ ﻪﻣﺍﺩﺍ ىﺯﺎﺑ ﻪﺑ ﯽﻧﻮﺘﯿﻣ ﻻﺎﺣ", false);
                break;
            case SubDialogTypes.OpenRateCafeBazzar:
                myWindow.Show("؟ىﺪﺑ ﺯﺎﯿﺘﻣﺍ »ﻭﺪﯿﺴﻛﺎﺗ« ﻪﺑ ىﺍﻮﺧ ﯽﻣ", string.Empty, true);
                break;
            case SubDialogTypes.GameUpdate:
                myWindow.Show("ﻩﺪﻣﻭﺍ ﻭﺪﯿﺴﻛﺎﺗ ﺪﯾﺪﺟ ﻪﺨﺴﻧ", "؟ﯽﻨﻛ ﺖﯾﺪﭘﺁ ىﺍﻮﺨﯿﻣ", true);
                break;
            case SubDialogTypes.WantResetGame:
                myWindow.Show(".ﻩﺮﯿﻣ ﺖﺳﺩ ﺯﺍ ﺖﯾﺯﺎﺑ", "؟ﯽﻨﻤﻄﻣ", true);
                break;
            case SubDialogTypes.WantGoTutorial:
                myWindow.Show("؟ﯽﻨﯿﺒﺑ ﻭﺭ ىﺯﺎﺑ ﺵﺯﻮﻣﺁ ىﺍﻮﺨﯿﻣ", string.Empty,  true);
                break;
            case SubDialogTypes.WantExitTutorial:
                myWindow.Show("؟ﯽﺸﺑ ﺝﺭﺎﺧ ﺵﺯﻮﻣﺁ ﺯﺍ ىﺍﻮﺨﯿﻣ", string.Empty, true);
                break;
            case SubDialogTypes.DailyRewardCoin:
                myWindow.Show(".ﺪﺷ ﺰﯾﺭﺍﻭ ﺎﻤﺷ ىﺪﯿﻋ", string.Empty , false);
                break;
            case SubDialogTypes.EasterEggConsumables:
                myWindow.Show(".ﺪﺷ ﺮﯿﻤﻌﺗ ﺎﻤﺷ ﻩﺰﯾﺎﺟ ﺎﺑ ﻦﯿﺷﺎﻣ", string.Empty , false);

                break;
            case SubDialogTypes.NoVideoAdAvailbe:
                myWindow.Show(".ﺖﺴﯿﻧ ﺩﻮﺟﻮﻣ ﻎﯿﻠﺒﺗ ﺮﺿﺎﺣ ﻝﺎﺣ ﺭﺩ", ".ﺪﯿﻨﻛ ﻥﺎﺤﺘﻣﺍ ﻩﺭﺎﺑﻭﺩ ﺪﻌﺑ ﻪﻘﯿﻗﺩ ﺪﻨﭼ ﺎﻔﻄﻟ", false);
                break;
            case SubDialogTypes.WantSeeVidoeAdAndGetCoin:
                myWindow.Show("؟ىﺮﯿﮕﺑ ﻢﻫ ﻪﻜﺳ ﻭ ﯽﻨﯿﺒﺑ ﻎﯿﻠﺒﺗ ﻥﻻﺍ ىﺍﻮﺧ ﯽﻣ", string.Empty, true);
                break;
            case SubDialogTypes.LeagueWinnig:
                // The {0} placeholder is filled with Replace rather than string.Format, using the
                // first league reward.
                myWindow.Show("!ﻚﯾﺮﺒﺗ", ".ﺖﺳﺍ ﻩﺭﺎﺘﺳ ﻚﯾ ﻭ ﻪﻜﺳ {0} ﻥﻮﺗﺰﯾﺎﺟ .ﺪﯾﺪﺷ ﻝﻭﺍ ﺮﻔﻧ ﮓﯿﻟ ﺭﺩ ﺎﻤﺷ".Replace("{0}", LeagueRewards.Instance.Rewards[0].ToString()), false);
                break;
            case SubDialogTypes.LeagueRewardCarNotEnoughStar:
                myWindow.Show(".ﺪﯾﺭﺍﺪﻧ ﯽﻓﺎﻛ ﻩﺭﺎﺘﺳ", ".ﺪﯾﺭﺎﯿﻣ ﺖﺳﺪﺑ ﻩﺭﺎﺘﺳ ﻚﯾ ﻪﻘﺑﺎﺴﻣ ﺭﺩ ﻥﺪﺷ ﻝﻭﺍ ﺭﺎﺑ ﺮﻫ ﺎﺑ", false);
                break;

            case SubDialogTypes.CustomMessage:
                // Saves the caller's callback for the click handler; a CustomMessage that was
                // queued keeps its callback in its MessageKey until it is shown.
                positiveCatch = positive;
                myWindow.Show(message, message2,false);
                break;

            default:
                break;
        }
    }

 }
