using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's account on the game's user server: name and level, the in-game phone number
/// ("0934" and 7 digits) that friends dial to send gifts, and the title data. Kept in PlayerData as
/// "UserName", "UserLevel" and "UserPhoneNumber".
/// </summary>
public class UserManager : MonoBehaviour
{
    [Serializable]
    public class Users
    {
        public int Level;
        public string Name;
    }

    public class TitleData
    {
        public Dictionary<string, string> Data;
    }

    private static UserManager _refrence = null;
    private static LoginState _loginState;

    public static UserManager Instance
    {
        get { return _refrence; }
    }

    public static LoginState CurrentLoginState
    {
        get { return _loginState; }
    }

    public Users MyUsers = new Users();
    public bool CreatedPhone;
    public bool RegisteredPhone;
    // 2 once a friend has given that gift.
    public int Gift1State;
    public int Gift2State;
    public int Gift3State;
    public string Gift1NameFriend;
    public string Gift2NameFriend;
    public string Gift3NameFriend;
    public int MaxPhoneNumber = 5;
    public bool GetTitleDataUpdated;
    public TitleData GetTitleDataResponseData;
    public bool LeagueSystemInit;

    public GameObject GiftViewPage;
    public GiftPartUi[] GiftParts;
    public GameObject UserInformationPage;
    public Text UserInformationName;

    public event Action<int> OnServerResponse;

    private int phoneNumber;

    void Awake()
    {
        _refrence = this;
        _loginState = LoginState.Offline;
        MyUsers.Name = PlayerData.GetString("UserName");
        MyUsers.Level = PlayerData.GetInt("UserLevel", 0);
        phoneNumber = PlayerData.GetInt("UserPhoneNumber", 0);
        CreatedPhone = phoneNumber != 0;
        SytaVel.LeagueSystem.OnInitialize += LeagueSystem_OnInitialize;
    }

    void OnDestroy()
    {
        SytaVel.LeagueSystem.OnInitialize -= LeagueSystem_OnInitialize;
    }

    private void LeagueSystem_OnInitialize()
    {
        LeagueSystemInit = true;
    }

    /// <summary>
    /// Logs in: the server gives a new player a phone number and registers the name with it.
    /// </summary>
    void Start()
    {
        phoneNumber = UserServer.Server.Register(MyUsers.Name, phoneNumber);
        PlayerData.SetInt("UserPhoneNumber", phoneNumber);
        CreatedPhone = true;
        RegisteredPhone = !string.IsNullOrEmpty(MyUsers.Name);
        _loginState = LoginState.Online;
        RefreshGifts();
    }

    void RefreshGifts()
    {
        List<string> names = UserServer.Server.Gifts(phoneNumber);
        Gift1State = names.Count > 0 ? 2 : 0;
        Gift2State = names.Count > 1 ? 2 : 0;
        Gift3State = names.Count > 2 ? 2 : 0;
        Gift1NameFriend = names.Count > 0 ? names[0] : string.Empty;
        Gift2NameFriend = names.Count > 1 ? names[1] : string.Empty;
        Gift3NameFriend = names.Count > 2 ? names[2] : string.Empty;
    }

    public void ShowGiftViewPage()
    {
        RefreshGifts();
        GiftViewPage.SetActive(true);
        for (int i = 0; i < GiftParts.Length; i++)
        {
            GiftParts[i].Active(i);
        }
    }

    public void DeactiveGiftViewPage()
    {
        GiftViewPage.SetActive(false);
        UserInformationPage.SetActive(false);
    }

    public void ShowUserInformation(string friendName)
    {
        UserInformationName.text = friendName;
        UserInformationPage.SetActive(true);
    }

    /// <summary>
    /// system: 0 tapsell, 1 dgad, 2 tapligh. Also counts the video in the player's statistics.
    /// </summary>
    public void SetAdVideoToServer(int system)
    {
        if (_loginState == LoginState.Online)
            UserServer.Server.AdVideoWatched(phoneNumber, system);
        StatisticsData.Instance.AddSdValue(StatisticsData.SDType.WatchAdVideo);
    }

    /// <summary>
    /// How many more friend numbers the player may dial.
    /// </summary>
    public int NumberCanUse()
    {
        return MaxPhoneNumber - UserServer.Server.FriendNumbers(phoneNumber).Count;
    }

    /// <summary>
    /// number is the 7 digits after "0934". Answers by OnServerResponse with the server's code, or
    /// 5 (no response) while offline.
    /// </summary>
    public void FriendRequest(int number)
    {
        int code = _loginState == LoginState.Online ? UserServer.Server.FriendRequest(phoneNumber, number, MaxPhoneNumber) : 5;
        if (OnServerResponse != null)
            OnServerResponse(code);
    }

    public void GetServerTitleData()
    {
        GetTitleDataResponseData = new TitleData();
        GetTitleDataResponseData.Data = UserServer.Server.GetTitleData();
        GetTitleDataUpdated = true;
    }
}
