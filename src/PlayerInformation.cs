using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's cars and items. Each owned car is a clone of its catalogue car under a name of its
/// own, so its wear is saved apart. The garage is saved in PlayerData as "PlayerCarCount" and, per
/// car i, "PlayerCar"+i+"Type" (index into DataBase.Car) and "PlayerCar"+i+"Name".
/// </summary>
public class PlayerInformation : MonoBehaviour
{
    [Serializable]
    public class Ads
    {
        public long SetedTime;
        public long EndTimeLength;
    }

    private static PlayerInformation _refrence = null;

    public static PlayerInformation Instance
    {
        get { return _refrence; }
    }

    public List<DataBase.CarItem> PlayerCar = new List<DataBase.CarItem>();
    public string LastMakedCarName;
    public Ads CurrentAds = new Ads();

    void Awake()
    {
        _refrence = this;
    }

    /// <summary>
    /// Loads in Start, so DataBase has its catalogue by then.
    /// </summary>
    void Start()
    {
        PlayerCar.Clear();
        int count = PlayerData.GetInt("PlayerCarCount", 0);
        for (int i = 0; i < count; i++)
        {
            DataBase.CarItem car = (DataBase.CarItem)DataBase.Instance.Car[PlayerData.GetInt("PlayerCar" + i + "Type")].Clone();
            car.Name = PlayerData.GetString("PlayerCar" + i + "Name");
            PlayerCar.Add(car);
        }
    }

    void SaveCars()
    {
        PlayerData.SetInt("PlayerCarCount", PlayerCar.Count);
        for (int i = 0; i < PlayerCar.Count; i++)
        {
            PlayerData.SetInt("PlayerCar" + i + "Type", Array.FindIndex(DataBase.Instance.Car, c => c.MyType == PlayerCar[i].MyType));
            PlayerData.SetString("PlayerCar" + i + "Name", PlayerCar[i].Name);
        }
    }

    public bool IsRated
    {
        get { return PlayerData.GetInt("IsRated", 0) == 1; }
    }

    public bool IsRatedOnCurrentVersion
    {
        get { return PlayerData.GetString("RatedVersion") == Application.version; }
    }

    public int LastCarSelected
    {
        get { return PlayerData.GetInt("LastCarSelected", 0); }
        set { PlayerData.SetInt("LastCarSelected", value); }
    }

    /// <summary>
    /// True while one of the player's cars is advertised for sale.
    /// </summary>
    public bool Adveritised
    {
        get { return PlayerCar.Exists(c => c.IsAdvertised); }
    }

    /// <summary>
    /// Index of the car in PlayerCar, or -1 when the player has no car of that name.
    /// </summary>
    public int NumberOfThisCar(string carName)
    {
        return PlayerCar.FindIndex(c => c.Name == carName);
    }

    public void AddCar(CarType type)
    {
        DataBase.CarItem car = (DataBase.CarItem)Array.Find(DataBase.Instance.Car, c => c.MyType == type).Clone();
        car.Name += Unique.Instance.CreateInt(1000, 9999).ToString();
        PlayerCar.Add(car);
        LastMakedCarName = car.Name;
        SaveCars();
    }

    public void RemoveCar(string carName)
    {
        PlayerCar.RemoveAll(c => c.Name == carName);
        SaveCars();
    }

    /// <summary>
    /// Buys used car n of the newspaper: it joins the garage and its listing shows as sold.
    /// </summary>
    public void AddSecondHandCar(int n)
    {
        DataBase.CarItem car = DataBase.Instance.SecondHandCars[n];
        car.SecondHandCarSold = true;
        PlayerCar.Add(car);
        SaveCars();
    }

    /// <summary>
    /// Free repair consumables of type c won from an easter egg, saved as "EasterEgg" + c.
    /// </summary>
    public void SetEasterEggConsumbaleNumber(Consumables c, int n)
    {
        PlayerData.SetInt("EasterEgg" + c, n);
    }

    /// <summary>
    /// Seconds left until the pre-registered car at carIndex is delivered (0 once it is due).
    /// </summary>
    public long TimeToSabtenamCar(int carIndex, bool b)
    {
        return Math.Max(0, PlayerCar[carIndex].SabteNamBaTakhirBuyTime - ConvertToSecond(DateTime.Now.Ticks));
    }

    public long ConvertToSecond(long ticks)
    {
        return ticks / TimeSpan.TicksPerSecond;
    }
}
