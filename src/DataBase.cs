/*
 * Holds the game's store catalogue in inspector-set arrays: cars, drivers, music, horns,
 * decorations, coin packs and special items. Per-player state for these is kept in PlayerData,
 * mostly under keys that begin with each item's Name. Awake publishes the component as a static
 * Instance, which the car properties and the second-hand code use. Start first decides whether
 * today's second-hand cars must be regenerated, then rebuilds SecondHandCars from the saved slots.
 * Regeneration is delayed by one second, so the load always runs before any new list replaces it.
 * Context-menu methods at the end edit or inspect the catalogue from the editor.
 */
using System;
using System.IO;
using UnityEngine;

public class DataBase : MonoBehaviour{

    /// <summary>
    /// Backing field for Instance. Awake sets it, so Instance is null until a DataBase has awoken,
    /// and when several exist the last one to awake wins.
    /// </summary>
    private static DataBase _refrence = null;

    /// <summary>
    /// Base for every buyable entry: inspector data plus purchase and price state in PlayerData
    /// under keys built from Name. Two items with the same Name therefore share saved state, and
    /// renaming an item detaches it from what was saved.
    /// </summary>
    [Serializable]
    public class StoreItem
    {
        [Header("General")]
        public string Name;
        public string FarsiName;
        [Multiline]
        public string Description;
        public Sprite DefultSprite;

        [Header("Purchase")]
        public string InAppPurchaseId;
        /// <summary>
        /// Read through CashPrice and Price. ImportPrices and LoadPrice overwrite these fields, and
        /// for second-hand clones MakeSecondCars replaces PriceDefault with the computed resale
        /// price.
        /// </summary>
        public bool CashPriceDefault;
        public int PriceDefault;
        /// <summary>
        /// In this file only MakeSecondCars writes it, setting it equal to the resale PriceDefault.
        /// </summary>
        public int PriceHamrahAval;
        public bool AvailableInStore;

        [Header("Offer")]
        public string[] OfferTitle;
        [Multiline]
        public string[] OfferDescription;
        public Sprite OfferSprite;

        [Header("secondhand")]
        public string[] SecondHandTitle;
        [Multiline]
        public string[] SecondHandDescription;
        public Sprite SecondHandSprite;
        /// <summary>
        /// Returns the default field unchanged, which is why SetPriceDefault's copy back into the
        /// defaults leaves values as they were.
        /// </summary>
        public bool CashPrice
        {
            get
            {
               return CashPriceDefault;
            }
        }

        public int Price
        {
            get
            {
                 return PriceDefault;
            }            
        }

        /// <summary>
        /// Saves under Name + "-Price". LoadPrice reads the same key, so both must run while Name
        /// holds the same value.
        /// </summary>
        public void SavePrice()
        {
            PlayerData.SetInt(Name + "-Price",PriceDefault);
        }

        public void LoadPrice()
        {
            // The current PriceDefault is passed as the fallback, so the inspector price is the
            // value offered when nothing has been saved for this Name.
            PriceDefault = PlayerData.GetInt(Name + "-Price", PriceDefault);
        }




        #region Purchased

        public bool Purchased
        {
            get
            {
                // Stored as 1 for true and 0 for false. Any other stored number reads as false.
                if (PlayerData.GetInt(Name + "-Purchase", 0) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            set
            {
                if (value)
                {
                    PlayerData.SetInt(Name + "-Purchase", 1);
                }
                else
                {
                    PlayerData.SetInt(Name + "-Purchase", 0);
                }
            }
        }
        #endregion

    }

    /// <summary>
    /// Car entry with driving stats, a prefab per damage tier and per-car consumable state
    /// persisted under Name. Second-hand cars are Clone copies of catalogue cars that get a new
    /// Name, so their saved health and consumables stay separate from the catalogue car's.
    /// </summary>
    [Serializable]
    public class CarItem : StoreItem, ICloneable
    {
        [Header("Type")]
        public CarType MyType;
        public int TypeNumber;

        [Header("Technical")]
        public float MaxSpeed;
        public float MinSpeed;
        public float AccelerationTime;
        public float BrakeTime;
        public float BackToNormalTime;
        public float BodyStrong;
        public AnimationCurve TurningOffCurve;

        [Header("Consumable Custome")]
        public float EngineDuringUse;
        public float EngineStepDown;
        public float BreakeaPadDuringUse;

        [Header("Prefabs")]
        public GameObject NormalPrefab;
        public GameObject HalfRuinedPrefab;
        public GameObject RuinedPrefab;
        public GameObject Menu3DPrefab;
        public GameObject Menu2DPrefab;
        public GameObject Store3DPrefab;
        public int ClassNumber;


        #region Availblity
        /// <summary>
        /// Unlike the other keys this one has no hyphen after Name. The enum is stored as its int,
        /// so 0 reads back as Usable.
        /// </summary>
        public CarAvailblity CurrentAvailblity
        {
            get
            {
                return (CarAvailblity)PlayerData.GetInt(Name + "CurrentAvailblity", 0);
            }
            set
            {
                PlayerData.SetInt(Name + "CurrentAvailblity", (int)value);
            }
        }
        
        /// <summary>
        /// Tiers are health above 70 for Normal, above 40 for HalfRuined, and the rest for Ruined.
        /// For example, 71 gives Normal, 70 gives HalfRuined and 40 gives Ruined. The tier drives
        /// GetUsablePrefab and body repair pricing.
        /// </summary>
        public HealthState CarHealthState
        {
            get
            {
                if (Health>70)
                {
                    return HealthState.Normal;
                }
                else if(Health>40)
                {
                    return HealthState.HalfRuined;
                }
                else
                {
                    return HealthState.Ruined;
                }
            }
        }
        #endregion

        #region Cunsumbale

        //How long we have to wait for this carto repair conmpletly

        public long RepairingBodySetTime
        {
            // The long is split into two ints: the quotient by 10000 and the remainder. For
            // example, 1234567 is saved as 123 and 4567, then read back as 123 * 10000 + 4567. The
            // round trip holds while the quotient fits in an int.
            get
            {
                return PlayerData.GetInt(Name + "-RepairingBodySetTime1") * 10000L + PlayerData.GetInt(Name + "-RepairingBodySetTime2");

            }
            set
            {
                PlayerData.SetInt(Name + "-RepairingBodySetTime1", (int)(value / 10000));
                PlayerData.SetInt(Name + "-RepairingBodySetTime2", (int)(value % 10000));
            }
        }

        public float Health
        {
            get
            {
                // 100 is passed as the fallback, which falls in the Normal tier.
                return PlayerData.GetFloat(Name + "-Health", 100);
            }
            set
            {
                PlayerData.SetFloat(Name + "-Health", value);
            }
        }


        public float OilValue
        {
            get
            {
                // The fallback comes from DefaultOil, so changing that field changes what cars
                // without a saved oil value report.
                return PlayerData.GetFloat(Name + "-OilValue", DefaultOil);
            }
            set
            {
                PlayerData.SetFloat(Name + "-OilValue", value);
            }
        }
        public int OilRepairMan
        {
            get
            {
                // The fallback is a fresh random index into DataBase.Instance.MyRepairMans on
                // every read. Until a value is set, two reads can return different repairmen, and
                // Instance must already be assigned.
                return PlayerData.GetInt(Name + "-OilRepairMan", UnityEngine.Random.Range(0, DataBase.Instance.MyRepairMans.Length));
            }
            set
            {
                PlayerData.SetInt(Name + "-OilRepairMan", value);
            }
        }




        public float BreakePadValue
        {
            get
            {
                return PlayerData.GetFloat(Name + "-BreakePadValue", DefaultBreakePad);
            }
            set
            {
                PlayerData.SetFloat(Name + "-BreakePadValue", value);
            }
        }
        public int BreakePadRepairMan
        {
            get
            {
                // Same random, unsaved fallback as OilRepairMan.
                return PlayerData.GetInt(Name + "-BreakePadRepairMan", UnityEngine.Random.Range(0, DataBase.Instance.MyRepairMans.Length));
            }
            set
            {
                PlayerData.SetInt(Name + "-BreakePadRepairMan", value);
            }
        }




        public float TireValue
        {
            get
            {
                return PlayerData.GetFloat(Name + "-TireValue", DefaultTire);

            }
            set
            {
                PlayerData.SetFloat(Name + "-TireValue", value);
            }
        }

        public int TireRepairMan
        {
            get
            {
                // Same random, unsaved fallback as OilRepairMan.
                return PlayerData.GetInt(Name + "-TireRepairMan", UnityEngine.Random.Range(0, DataBase.Instance.MyRepairMans.Length));
            }
            set
            {
                PlayerData.SetInt(Name + "-TireRepairMan", value);
            }
        }

        public float PileValue
        {
            get
            {
                return PlayerData.GetFloat(Name + "-PileValue",DefaultPile);
            }
            set
            {
                PlayerData.SetFloat(Name + "-PileValue", value);
            }
        }

        /// <summary>
        /// Writes 100 directly rather than DefaultPile, so a car with a different DefaultPile still
        /// resets to 100.
        /// </summary>
        public void ResetPileValue()
        {
            PlayerData.SetFloat(Name + "-PileValue",100);
        }

        public int PileRepairMan
        {
            get
            {
                // Same random, unsaved fallback as OilRepairMan.
                return PlayerData.GetInt(Name + "-PileRepairMan", UnityEngine.Random.Range(0, DataBase.Instance.MyRepairMans.Length));
            }
            set
            {
                PlayerData.SetInt(Name + "-PileRepairMan", value);
            }
        }

        #endregion
        #region Passenger
        /// <summary>
        /// Inspector slider limited to 0 to 5, default 1.
        /// </summary>
        [Header("Passenger")]
        [Range(0f,5f)]
        public float RatioCarForPassenger = 1f;
        #endregion
        #region Consumable Defaults
        /// <summary>
        /// These are the fallbacks for the consumable getters above. They are ints but are read
        /// back as floats.
        /// </summary>
        [Header("Consumable")]
        public int DefaultOil = 100;
        public int DefaultBreakePad = 100;
        public int DefaultTire = 100;
        public int DefaultPile = 100;
        #endregion
        #region Advertised
        public bool IsAdvertised
        {
            get
            {
                // Same 1/0 flag scheme as Purchased, under Name + "-IsAdvertised".
                if (PlayerData.GetInt(Name + "-IsAdvertised", 0) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            set
            {
                if (value)
                {
                    PlayerData.SetInt(Name + "-IsAdvertised", 1);
                }
                else
                {
                    PlayerData.SetInt(Name + "-IsAdvertised", 0);
                }
            }
        }

        #endregion
        #region SecondHandCarSecondHandCar
        public bool SecondHandCarSold
        {
            get
            {
                // Same 1/0 flag scheme as Purchased, under Name + "-SecondHandCarSold".
                if (PlayerData.GetInt(Name + "-SecondHandCarSold", 0) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            set
            {
                if (value)
                {
                    PlayerData.SetInt(Name + "-SecondHandCarSold", 1);
                }
                else
                {
                    PlayerData.SetInt(Name + "-SecondHandCarSold", 0);
                }
            }
        }
        //Vaghti sath e mashin e secondhand ro baz krd yekbar albazezash ro afzayesh mide ta namayesh dade beshe
        public bool SecondHandCarVisit
        {
            get
            {
                if (PlayerData.GetInt(Name + "-SecondHandCarVisit", 0) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            set
            {
                if (value)
                {
                    PlayerData.SetInt(Name + "-SecondHandCarVisit", 1);
                }
                else
                {
                    PlayerData.SetInt(Name + "-SecondHandCarVisit", 0);
                }
            }
        }


        public int SecondHandCarTitlePlusCount
        {
            get
            {
                // The key text differs from the property name. Saved values depend on the key, so
                // it must stay as written.
                return PlayerData.GetInt(Name + "-SecondHandCarSoldTitlecount", 0);
            }
            set
            {
                PlayerData.SetInt(Name + "-SecondHandCarSoldTitlecount", value);
            }
        }



        public int SecondHandCarTitlePlusDescriptionCount
        {
            get
            {
                // Holds the random description index chosen in MakeSecondCars, under a key that
                // also differs from the property name.
                return PlayerData.GetInt(Name + "-SecondHandCarSoldTitleDescriptioncount", 0);
            }
            set
            {
                PlayerData.SetInt(Name + "-SecondHandCarSoldTitleDescriptioncount", value);
            }
        }
        public float PilePriceRatio=1;
        public float OilPriceRatio=1;
        public float BreakePadPriceRatio=1;
        public float TirePriceRatio=1;
        #endregion
        
        //If dont active this car will become defund and player cant active it again i used this in Tab in store
        public bool DontCanUse
        {
            // Same 1/0 flag scheme as Purchased, under Name + "-DontCanUse".
            get
            {
                if (PlayerData.GetInt(Name + "-DontCanUse", 0) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }

            set
            {
                if (value)
                {
                    PlayerData.SetInt(Name + "-DontCanUse", 1);
                }
                else
                {
                    PlayerData.SetInt(Name + "-DontCanUse", 0);
                }
            }

        }

        //mohlate extra carhaye saber nam
        public long SabteNamBaTakhirBuyTime
        {
            // Uses the same two-int split as RepairingBodySetTime, but under the
            // "-LastEnergyDeliverTimePart" keys. Changing those keys loses the stored times.
            get
            {
                return PlayerData.GetInt(Name + "-LastEnergyDeliverTimePart1") * 10000L + PlayerData.GetInt(Name + "-LastEnergyDeliverTimePart2");

            }
            set
            {
                PlayerData.SetInt(Name + "-LastEnergyDeliverTimePart1", (int)(value / 10000));
                PlayerData.SetInt(Name + "-LastEnergyDeliverTimePart2", (int)(value % 10000));
            }

        
    }
        /// <summary>
        /// Starts from Price and subtracts the NecessaryInfo cost of each consumable below 100,
        /// cast to int so fractions are dropped. It also subtracts the tier's body repair cost when
        /// Health is below 100. For example, Price 20000, oil 60, other values 100 and OilPrice
        /// 450.7 gives 20000 - 450 = 19550. The result goes negative when the deductions exceed
        /// Price.
        /// </summary>
        public int CalcuteSecondCarPrice()
        {
            int Changeprice = 0;
            if (PileValue < 100)
            {
                Changeprice += (int)NecessaryInfo.Instance.PilePrice;
            }
            if (OilValue < 100)
            {
                Changeprice += (int)NecessaryInfo.Instance.OilPrice;
            }
            if (BreakePadValue < 100)
            {
                Changeprice += (int)NecessaryInfo.Instance.BreakePadPrice;
            }
            if (TireValue < 100)
            {
                Changeprice += (int)NecessaryInfo.Instance.TirePrice;
            }
            // The cost depends only on the tier, so Health 99 and Health 71 both pay the
            // Normal-tier price.
            if (Health < 100)
            {
                Changeprice += NecessaryInfo.Instance.RepairBodyHealthPrice(CarHealthState);
            }
            return Price - Changeprice;
        }

        /// <summary>
        /// Looks up the current tier's cost without first checking that Health is below 100.
        /// </summary>
        public int RepairBodyPrice()
        {
            return NecessaryInfo.Instance.RepairBodyHealthPrice(CarHealthState); 
        }

        /// <summary>
        /// MemberwiseClone is shallow: arrays, sprites, prefabs and the curve are shared with the
        /// original. Saved state is not copied, because it is read from PlayerData by Name.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Chooses the prefab for the current health tier. The null return is reached only for a
        /// value outside the three HealthState members handled here.
        /// </summary>
        public GameObject GetUsablePrefab()
        {
            switch (CarHealthState)
            {
                case HealthState.Normal:
                    return NormalPrefab;
                    
                case HealthState.HalfRuined:
                    return HalfRuinedPrefab;

                case HealthState.Ruined:
                    return RuinedPrefab;

            }

            return null;
        }
    }

    /// <summary>
    /// Entry of MyRepairMans. The per-car repairman properties store indexes into that array.
    /// </summary>
    [Serializable]
    public class Repairman
    {
        public string Name;
        public Sprite Avatar;
        public float Ratio;
        public float Price;
    }

    [Serializable]
    public class Driver : StoreItem
    {
        public GameObject DriverPrefab;
        public AudioClip[] Clips;
    }

    [Serializable]
    public class Music : StoreItem
    {
        public AudioClip AudioClip;
    }

    [Serializable]
    public class Horn : StoreItem
    {
        public AudioClip AudioClip;
    }

    [Serializable]
    public class Decoration:StoreItem
    {
        [Header("Settings")]
        public float Ratio;
        public DecorationsType Type;
    }

    [Serializable]
    public class CoinStoreItem
    {
        public string Name;
        public int Price;
        public int Value;        
        public string CafeBazaarId;
    }

    [Serializable]
    public class ResponseAdTimeInfo
    {
        [HideInInspector]
        public string Name;
        public int MinHealth;
        public int MaxHelth;
        public int MinTime;
        public int MaxTime;
        public bool PossibilityNotSelling;
        public float NotSellingChance;
    }

    [Serializable]
    public class Gift{
        public string Name;
        public Sprite Sprite;
    }

    /// <summary>
    /// Pairs a passenger type with its model. GetPasserModel searches PassersList by MyType.
    /// </summary>
    [Serializable]
    public class Passers
    {
        public PassengerType MyType;
        public PasserModel Model;
    }

    #region Decoration

    /// <summary>
    /// تنظیمات دکور های ماشین بصورت انایوم 
    /// دکوراسیون فرمان
    /// دکوراسیون رادیو
    /// دکوراسیون بغل
    /// دکوراسیون اینه داش
    /// دکوراسیون ضافمن
    /// </summary>
    public enum DecorationsType
    {
        /// <summary>
        /// Each member selects one of the five D arrays in GetDecorationClass, plus the matching
        /// current-selection and gift counters.
        /// </summary>
        ChairCover,
        Radio,
        Bogir,
        Mirror,
        Farmon
    }
    #endregion



    #region Driver 
    public enum CarAvailblity
    {
        /// <summary>
        /// Stored as its int, so an unset CurrentAvailblity reads back as Usable.
        /// </summary>
        Usable,        //Useble
        IsAdvertised,      //Car Advertising 
        SabteNamI,      //در حال ثبت نام شدن
        Repairing      //Repairing OIl And ...
    }
   #endregion


    #region StoreItem
    /// <summary>
    /// Second-hand slots save indexes into this array. Reordering or removing entries changes which
    /// car a saved slot loads.
    /// </summary>
    public CarItem[] Car;
    /// <summary>
    /// The per-car repairman getters draw their random fallback index below this array's length.
    /// </summary>
    public Repairman[] MyRepairMans;
    #endregion

    #region Second Hand car
    [Header("Second Hand Cars")]
    public int SecondHandCarsCount;
    public float SecondHandPrice;
    public CarItem [] SecondHandCars;
    #endregion

    #region رانندگان
    [Header("Drivers")]
    public Driver[] Drivers;
    #endregion

    #region موزیک ها
    [Header("Musics")]
    public Music[] Musics;
    /// <summary>
    /// A plain field, so unlike the other current selections it is not persisted.
    /// </summary>
    public int CurrentMusicSelected = 0;
    #endregion

    #region بوق ها
    [Header("Horns")]
    public Horn[] Horns;
    #endregion

    #region ترمز دستی و راننده بیرون رو
    [Header("Special Items")]
    public StoreItem HandBrake;
    [Header("Special Items")]
    public StoreItem GetOutDriver;
    [Header("Special Items")]
    public StoreItem PlusPassenger;
    [Header("Special Items")]
    public StoreItem BuyAllSpecials;
    [Header("Special Items")]
    public StoreItem AdsClear;
    #endregion

    #region دکوراسیون
    [Header("Decorations")]
    public Decoration[] DChairCover;
    public Decoration[] DRadio;
    public Decoration[] DBogir;
    public Decoration[] DMirror;
    public Decoration[] DFarmon;
    #endregion

    #region تعمیرکاران
    public int CurrentRepairMan
    {
        get
        {
            // One global key shared by all cars, unlike the per-car repairman properties.
            return PlayerData.GetInt("CurrentRepairMan");
        }
        set
        {
            PlayerData.SetInt("CurrentRepairMan",value);
        }
    }
    #endregion  

    #region دستکاری موجودی داده ها جهت تحت نظرداشتن پیوسته ی باقی ماندهی سکه
    [Header("CoinStore")]
    public CoinStoreItem[] StoreCoins;
    #endregion  

    #region SecondHandCar 
    /// <summary>
    /// Rebuilds each slot from its saved Car index and Name, and LoadPrice restores the resale
    /// price. Health and consumables are not loaded here, because their getters read PlayerData
    /// under the restored Name when asked.
    /// </summary>
    public void LoadSecondHandCars()
    {
        SecondHandCars = new CarItem[SecondHandCarsCount];
        for (int i = 0; i < SecondHandCarsCount; i++)
        {
            // The saved index must still lie inside Car.
            SecondHandCars[i] = (CarItem)Instance.Car[PlayerData.GetInt("SecondHand" + i + "Type")]
                .Clone();
            SecondHandCars[i].Name = PlayerData.GetString("SecondHand" + i + "Name");
            SecondHandCars[i].LoadPrice();
        }
    }

    //برای این که هربار که سال تغییر پیدا کرد محتوی
    int lastDayRefreshInt
    {
        get
        {
            return PlayerData.GetInt("LastDayGive");
        }
        set
        {
            PlayerData.SetInt("LastDayGive", value);
        }
    }

    bool firstTime
    {
        get
        {
            return PlayerData.GetInt("firstTimeSecondCAr") == 1;
        }
        // Ignores the assigned value and always stores 1.
        set
        {
            PlayerData.SetInt("firstTimeSecondCAr", 1);
        }
    }

    //Farakhuani Bazi   
    public void CheckTimeForRefreshRozname()
    {
        // On the first run it sets the flag, records today's day of year and schedules
        // regeneration. Later runs regenerate only when the day of year differs from the stored
        // one. Invoke looks the method up by its string name one second later, so renaming
        // MakeSecondCars breaks the call, and Start's LoadSecondHandCars runs before it.
        if (!firstTime)
        {
            firstTime = true;
            lastDayRefreshInt = DateTime.Now.DayOfYear;
            Invoke("MakeSecondCars", 1f);
        }
        else
        {
            if (DateTime.Now.DayOfYear != lastDayRefreshInt)
            {
                lastDayRefreshInt = DateTime.Now.DayOfYear;
                Invoke("MakeSecondCars", 1f);
            }
        }
    }

    public void PurchasedSecondCar(int n)
    {
     

        // Passes the slot index straight to PlayerInformation.
        PlayerInformation.Instance.AddSecondHandCar(n);
    }

    /// <summary>
    /// Fills every slot with a clone of a random eligible catalogue car. It gives each clone a new
    /// Name and saves that Name with the drawn index. It then randomises the clone's wear and saves
    /// a discounted resale price under the new Name.
    /// </summary>
    public void MakeSecondCars()
    {
        SecondHandCars = new CarItem[SecondHandCarsCount];
        for (int i = 0; i < SecondHandCarsCount; i++)
        {
            int k = UnityEngine.Random.Range(0, Instance.Car.Length);
            SecondHandCars[i] = (CarItem)Instance.Car[k]
                .Clone();
                // Redraws until the clone is not cash-priced, is available in the store and has a
                // nonzero price. Car must hold at least one such entry for the loop to end. k is
                // redrawn together with the clone, so the saved index matches the chosen car.
                for (;;)
                {
                    if (SecondHandCars[i].CashPrice || !SecondHandCars[i].AvailableInStore || SecondHandCars[i].Price == 0)
                    {
                    k = UnityEngine.Random.Range(0, Instance.Car.Length);
                    SecondHandCars[i]= (CarItem)Instance.Car[k]
                .Clone();
                }
                else
                    {
                        break;
                    }
                }
            // The suffix is added before any state setter below runs, because those setters write
            // PlayerData under Name. This keeps the new car apart from the catalogue car and from
            // other slots that drew the same car.
            SecondHandCars[i].Name += Unique.Instance.CreateInt(1000, 9999).ToString();
            PlayerData.SetString("SecondHand" + i + "Name", SecondHandCars[i].Name);
            // The drawn index is saved, so loading clones this same car even when several cars
            // share a MyType.
            PlayerData.SetInt("SecondHand" + i + "Type",k);
            SecondHandCars[i].SecondHandCarTitlePlusCount =  UnityEngine.Random.Range(0, SecondHandCars[i].SecondHandTitle.Length);
            SecondHandCars[i].SecondHandCarTitlePlusDescriptionCount = UnityEngine.Random.Range(
                0, SecondHandCars[i].SecondHandDescription.Length);
            // The int Range excludes 100, so every value is 0 to 99. CalcuteSecondCarPrice
            // therefore always deducts all four consumables and the body repair cost.
            SecondHandCars[i].PileValue = UnityEngine.Random.Range(0,100);
            SecondHandCars[i].BreakePadValue = UnityEngine.Random.Range(0, 100);
            SecondHandCars[i].OilValue = UnityEngine.Random.Range(0, 100);
            SecondHandCars[i].TireValue = UnityEngine.Random.Range(0, 100);
            SecondHandCars[i].Health = UnityEngine.Random.Range(0, 100);
            // Takes 15 to 20 percent off the worn price. For example, 20000 with a draw of 0.18
            // gives 16400.
            var price = Mathf.RoundToInt((SecondHandCars[i].CalcuteSecondCarPrice() *
                (1 - UnityEngine.Random.Range(0.15f, 0.2f))));
            // price / 500 is integer division, so 16400 gives 32, RoundToInt keeps 32, and the
            // result is 16000. The price is rounded down to a multiple of 500, and anything below
            // 500 becomes 0.
            float valueToShow = price / 500;
            valueToShow = Mathf.RoundToInt(valueToShow) * 500;
            SecondHandCars[i].PriceDefault = SecondHandCars[i].PriceHamrahAval = (int)valueToShow;
            // Saves the price under the new Name so LoadSecondHandCars can restore it.
            SecondHandCars[i].SavePrice();
        }
        
    }

    #endregion  

    #region GetSetCurerntDriver
    public int CurrentDriverId
    {
        get
        {
            // Global selections kept in PlayerData, not tied to any item's Name.
            return PlayerData.GetInt("CurrentDriverId");
        }
        set
        {
            PlayerData.SetInt("CurrentDriverId", value);
        }
    }

    public int CurrentHornSelected
    {
        get
        {
            return PlayerData.GetInt("CurrentHornNumber");
        }
        set
        {
            PlayerData.SetInt("CurrentHornNumber", value);
        }
    }

    public int CurrentDChairCover
    {
        get
        {
            // The decoration selections and gift counts go through PlayerPrefs directly rather
            // than PlayerData, and PlayerPrefs.GetInt returns 0 when the key is absent. Only
            // ChairCover's key has the "Current" prefix; the others use bare names such as
            // "DRadio".
            return PlayerPrefs.GetInt("CurrentDChairCover");
        }
        set
        {
            PlayerPrefs.SetInt("CurrentDChairCover", value);
        }
    }

    public int NumberOfEasterEggGiftDChairCover
    {
        get
        {
            return PlayerPrefs.GetInt("NumberOfEasterEggGiftDChairCover");

        }
        set
        {
            PlayerPrefs.SetInt("NumberOfEasterEggGiftDChairCover", value);
        }
    }

    public int CurrentDRadio
    {
        get
        {
            return PlayerPrefs.GetInt("DRadio");
        }
        set
        {
            PlayerPrefs.SetInt("DRadio", value);
        }
    }

    public int NumberOfEasterEggGiftDRadio
    {
        get
        {
            return PlayerPrefs.GetInt("NumberOfEasterEggGiftDRadio");
        }
        set
        {
            PlayerPrefs.SetInt("NumberOfEasterEggGiftDRadio", value);
        }
    }

    public int CurrentDBogir
    {
        get
        {
            return PlayerPrefs.GetInt("DBogir");
        }
        set
        {
            PlayerPrefs.SetInt("DBogir", value);
        }
    }

    public int NumberOfEasterEggGiftDBogir
    {
        get
        {
            return PlayerPrefs.GetInt("NumberOfEasterEggGiftDBogir");
        }
        set
        {
            PlayerPrefs.SetInt("NumberOfEasterEggGiftDBogir", value);
        }
    }

    public int CurrentDMirror
    {
        get
        {
            return PlayerPrefs.GetInt("DMirror");
        }
        set
        {
            PlayerPrefs.SetInt("DMirror", value);
        }
    }

    public int NumberOfEasterEggGiftDMirror
    {
        get
        {
            return PlayerPrefs.GetInt("NumberOfEasterEggGiftDMirror");
        }
        set
        {
            PlayerPrefs.SetInt("NumberOfEasterEggGiftDMirror", value);
        }
    }

    public int CurrentDDFarmon
    {
        get
        {
            return PlayerPrefs.GetInt("DFarmon");
        }
        set
        {
            PlayerPrefs.SetInt("DFarmon", value);
        }
    }

    public int NumberOfEasterEggGiftDFarmon
    {
        get
        {
            return PlayerPrefs.GetInt("NumberOfEasterEggGiftDFarmon");
        }
        set
        {
            PlayerPrefs.SetInt("NumberOfEasterEggGiftDFarmon", value);
        }
    }

    public Decoration[] GetDecorationClass(DecorationsType type)
    {
        // Returns the live array, not a copy, so changes made by callers affect the catalogue.
        // Returns null for a value outside the enum.
        switch (type)
        {
            case DecorationsType.ChairCover:
                {
                    return DChairCover;
                }
            case DecorationsType.Radio:
                {
                    return DRadio;
                }
            case DecorationsType.Bogir:
                {
                    return DBogir;
                }
            case DecorationsType.Mirror:
                {
                    return DMirror;
                }
            case DecorationsType.Farmon:
                {
                    return DFarmon;
                }
        }
        return null;
    }
    public int GetDecorationCurrentNumber(DecorationsType type)
    {
        // Returns -1 for a value outside the enum.
        switch (type)
        {
            case DecorationsType.ChairCover:
                {
                    return CurrentDChairCover;

                }
            case DecorationsType.Radio:
                {
                    return CurrentDRadio;

                }
            case DecorationsType.Bogir:
                {
                    return CurrentDBogir;

                }
            case DecorationsType.Mirror:
                {
                    return CurrentDMirror;

                }
            case DecorationsType.Farmon:
                {
                    return CurrentDDFarmon;

                }
        }
        return -1;
    }
    public int GetDistanceDecorationCurrentNumber(DecorationsType type)
    {
        // Counts items after the current one, less gifted items: Length - (current + 1) - gifts.
        // For example, 8 items, current 2 and 1 gift gives 8 - 3 - 1 = 4. A computed result can
        // itself be negative, so -1 does not by itself mean an unknown type.
        switch (type)
        {
            case DecorationsType.ChairCover:
                {
                    return DChairCover.Length - (CurrentDChairCover + 1) - NumberOfEasterEggGiftDChairCover;

                }
            case DecorationsType.Radio:
                {
                    return DRadio.Length - (CurrentDRadio + 1) - NumberOfEasterEggGiftDRadio;

                }
            case DecorationsType.Bogir:
                {
                    return DBogir.Length - (CurrentDBogir + 1) - NumberOfEasterEggGiftDBogir;

                }
            case DecorationsType.Mirror:
                {
                    return DMirror.Length - (CurrentDMirror + 1) - NumberOfEasterEggGiftDMirror;

                }
            case DecorationsType.Farmon:
                {
                    return DFarmon.Length - (CurrentDDFarmon + 1) - NumberOfEasterEggGiftDFarmon;

                }
        }
        return -1;
    }

    public void SetDecorationsEasterEggGift(DecorationsType type)
    {
        switch (type)
        {
            case DecorationsType.ChairCover:
                {
                    break;
                }
            case DecorationsType.Radio:
                {
                    break;
                }
            case DecorationsType.Bogir:
                {
                    break;
                }
            case DecorationsType.Mirror:
                {
                    break;
                }
            case DecorationsType.Farmon:
                {
                    break;
                }
        }
    }
    #endregion

    #region GetDecorationRatio
    public float GetDecorationsRatio()
    {
        // Starts at 1 and adds the Ratio of every purchased decoration, whether selected or not.
        // For example, two owned items with 0.1 and 0.25 give 1.35.
        float value = 1;
        for (int i = 0; i < DChairCover.Length; i++)
        {
            if (DChairCover[i].Purchased)
            {
                value += DChairCover[i].Ratio;
            }
        }
        for (int i = 0; i < DRadio.Length; i++)
        {
            if (DRadio[i].Purchased)
            {
                value += DRadio[i].Ratio;
            }
        }
        for (int i = 0; i < DBogir.Length; i++)
        {
            if (DBogir[i].Purchased)
            {
                value += DBogir[i].Ratio;
            }
        }
        for (int i = 0; i < DMirror.Length; i++)
        {
            if (DMirror[i].Purchased)
            {
                value += DMirror[i].Ratio;
            }
        }
        for (int i = 0; i < DFarmon.Length; i++)
        {
            if (DFarmon[i].Purchased)
            {
                value += DFarmon[i].Ratio;
            }
        }

        return value;
    }
    #endregion

    #region Customer Photos
    [Header("Customer")]
    public Sprite[] CustomerPhotos;
    public string[] CustomerNames;
    public int ActiveCustomerPhotoNumber
    {
        get
        {
            return PlayerData.GetInt("ActiveCustomerPhotoNumber");
        }
        set
        {
            PlayerData.SetInt("ActiveCustomerPhotoNumber", value);
        }
    }
    public int ActiveCustomerNameNumber
    {

        get
        {
            return PlayerData.GetInt("ActiveCustomerNameNumber");
        }
        set
        {
            PlayerData.SetInt("ActiveCustomerNameNumber", value);
        }
    }
    #endregion

    #region Startup
    void Start()
    {
        // The check runs first, but its regeneration is delayed, so the load below runs on the
        // saved slots first.
        CheckTimeForRefreshRozname();
        LoadSecondHandCars();
    }

    void Update()
    {
        // Development builds regenerate on R right away. This skips the day check and leaves
        // lastDayRefreshInt unchanged.
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.R))
        {
            MakeSecondCars();
        }
    }
    #endregion

    #region Messages
    [Header("Telegram Customer Messages ")]
    [Multiline()]
    public string[] CustomerFirstMessage;
    [Multiline()]
    public string[] CustomerContinueMessage;
    [Multiline()]
    public string[] CustomerAgreementMessege;
    [Multiline()]
    public string[] CustomerOppositionMesssage;
    [Multiline()]
    public string[] CustomerBargainMessage;

    [Header("Telegram Player Messages ")]
    [Multiline()]
    public string[] PlayerAgreementMessage;
    [Multiline()]
    public string[] PlayerOppositionMesssage;
    [Multiline()]
    public string[] PlayerBargainMessage;

    [Header("Advertising Setting Time")]
    public ResponseAdTimeInfo[] ResponseAdTimeInfoList;
    #endregion

    #region Stickers
    [Header("Telegram Sticker")]
    public Sprite[] TelegramSticker;
    #endregion

    #region

    [Header("Friends Gift")]
    public Gift[] FriendsGift;
    #endregion

    #region Passengers 
    public Passer PasserPrefab;
    public Passers[] PassersList;

    public PasserModel GetPasserModel(PassengerType type)
    {
        // Linear search returning the first model whose MyType matches, or null when none does.
        for (int i = 0; i < PassersList.Length; i++)
        {
            if (PassersList[i].MyType == type)
            {
                return PassersList[i].Model;

            }
        }

        return null;
    }
    #endregion

    #region ChooneTimeRatio
    public float ChooneTimeRatio = 0.5f;
    #endregion

    #region SingleTon
    /// <summary>
    /// تنها نمونه از موجودیت شیء جهت استفاده سریع در مراجع بوسیله نام کلاس
    /// </summary>
    public static DataBase Instance
    {
        get
        {
            return _refrence;
        }
    }

    void Awake()
    {
        // Assigns unconditionally, with no check for an existing instance.
        _refrence = this;
    }

    /// <summary>
    /// Destroys this component when it is disabled. Instance is not cleared.
    /// </summary>
    void OnDisable()    
    {
        Destroy(this);
    }
#endregion

#region MyTest
    [ContextMenu("Calcute Car Store Detail")]
    public void CalcuteCarDetail()
    {
        // Each car's NormalPrefab must carry a CarModel. All four stats get RangePower plus one
        // random bonus: 0.05 to 0.1 when the MyType name starts with "P", 0 to 0.05 otherwise.
        // This overwrites the inspector values.
        for (int i = 0; i <  Car.Length;i++)
        {
            float clc =  Car[i].NormalPrefab.GetComponent<CarModel>().RangePower;
            float extraClc = 0;
            if (Car[i].MyType.ToString().StartsWith("P"))
            {
                extraClc = UnityEngine.Random.Range(0.05f, 0.1f);
            }
            else{
                extraClc =UnityEngine.Random.Range(0, 0.05f);
            }

            Car[i].MaxSpeed = clc + extraClc;
            Car[i].AccelerationTime = clc + extraClc;
            Car[i].BodyStrong = clc + extraClc;
            Car[i].BrakeTime = clc + extraClc;
        }
    }

    [ContextMenu("SetTurnOffRandomToCars")]
    public void SetTurnOffRandomToCars()
    {
        // Car must not be empty. Every car receives the same AnimationCurve object as the first
        // car, not a random or separate curve.
        var preCurves = Car[0].TurningOffCurve;
        for (int i = 0; i < Car.Length; i++)
        {
            Car[i].TurningOffCurve = preCurves;
        }
    }

    [ContextMenu("FindLonggestTitle")]
    public void FindLonggestTitle()
    {
        // Besides finding the longest text, this also rewrites the Music and Horn offer titles,
        // and those changes stay on the component.
        string Longest = string.Empty;
        for (int i = 0; i < Car.Length; i++)
        {
            for (int j = 0; j < Car[i].OfferTitle.Length; j++)
            {
                if (Longest.Length < Car[i].OfferTitle[j].Length)
                {
                    Longest = Car[i].OfferTitle[j];
                }
            }

        }

        for (int i = 0; i < Drivers.Length; i++)
        {
            if (Longest.Length < Drivers[i].FarsiName.Length)
            {
                Longest = Drivers[i].FarsiName;
            }
        }

        for (int i = 0; i < Musics.Length; i++)
        {
            // Clears each music's offer titles to an empty array. The music measurement then uses
            // only FarsiName.
            Musics[i].OfferTitle = new string[0];
        }
        for (int i = 0; i < Musics.Length; i++)
        {
            if (Longest.Length < Musics[i].FarsiName.Length)
            {
                Longest = Musics[i].FarsiName;
            }

        }


        for (int i = 0; i < Horns.Length; i++)
        {
            // Replaces each horn's offer titles with a single entry: FarsiName followed by a fixed
            // suffix.
            Horns[i].OfferTitle = new string[1];
            Horns[i].OfferTitle[0] = Horns[i].FarsiName + " ﻕﻮﺑ";
        }
        for (int i = 0; i < Horns.Length; i++)
        {
            if (Longest.Length < Horns[i].FarsiName.Length)
            {
                Longest = Horns[i].FarsiName;
            }

        }

        UnityEngine.Debug.Log("Longest :" + Longest);
    }

    [ContextMenu("CalcuteAllStore")]
    public void CoinAndNumberOfStoreItems()
    {
        // Coin sums the prices of non-cash items and Value counts every item. The five special
        // items are not included.
        int Coin = 0;
        int Value = 0;
        for (int i = 0; i < Car.Length; ++i)
        {
            if (Car[i].CashPrice == false)
            {
                Coin += Car[i].Price;

            }
            Value++;

        }
        for (int i = 0; i < Drivers.Length; ++i)
        {
            if (Drivers[i].CashPrice == false)
            {
                Coin += Drivers[i].Price;

            }
            Value++;
        }
        for (int i = 0; i < Horns.Length; ++i)
        {
            if (Horns[i].CashPrice == false)
            {
                Coin += Horns[i].Price;

            }
            Value++;
        }
        for (int i = 0; i < Musics.Length; ++i)
        {
            if (Musics[i].CashPrice == false)
            {
                Coin += Musics[i].Price;
            }
            Value++;
        }
        for (int i = 0; i < DRadio.Length; ++i)
        {
            if (DRadio[i].CashPrice == false)
            {
                Coin += DRadio[i].Price;

            }
            Value++;
        }
        for (int i = 0; i < DBogir.Length; ++i)
        {
            if (DBogir[i].CashPrice == false)
            {
                Coin += DBogir[i].Price;

            }
            Value++;
        }
        for (int i = 0; i < DChairCover.Length; ++i)
        {
            if (DChairCover[i].CashPrice == false)
            {
                Coin += DChairCover[i].Price;

            }
            Value++;
        }
        for (int i = 0; i < DFarmon.Length; ++i)
        {
            if (DFarmon[i].CashPrice == false)
            {
                Coin += DFarmon[i].Price;

            }
            Value++;
        }
        for (int i = 0; i < DMirror.Length; ++i)
        {
            if (DMirror[i].CashPrice == false)
            {
                Coin += DMirror[i].Price;

            }
            Value++;
        }



        UnityEngine.Debug.Log("StoreItems - Count : " + Value + " Coins :" + Coin);

    }

    [ContextMenu("Import Prices")]
    void ImportPrices()
    {
        using StreamReader reader = new StreamReader("D:\\taxidoprices.txt");
        // Reads two lines per item: "1" marks a cash price, any other line, missing ones included,
        // means coins, and the next line is the integer price. The order is cars, drivers, horns,
        // musics, DRadio, DBogir, DChairCover, DFarmon, DMirror, then the five special items.
        // int.Parse throws on a non-numeric or missing line, and items already read keep their new
        // values.
        for (int i = 0; i < Car.Length; ++i)
        {
            Car[i].CashPriceDefault = reader.ReadLine() == "1";
            Car[i].PriceDefault = int.Parse(reader.ReadLine());
        }

        for (int i = 0; i < Drivers.Length; ++i)
        {
            Drivers[i].CashPriceDefault = reader.ReadLine() == "1";
            Drivers[i].PriceDefault = int.Parse(reader.ReadLine());
        }
        for (int i = 0; i < Horns.Length; ++i)
        {
            Horns[i].CashPriceDefault = reader.ReadLine() == "1";
            Horns[i].PriceDefault = int.Parse(reader.ReadLine());
        }
        for (int i = 0; i < Musics.Length; ++i)
        {
            Musics[i].CashPriceDefault = reader.ReadLine() == "1";
            Musics[i].PriceDefault = int.Parse(reader.ReadLine());
        }

        for (int i = 0; i < DRadio.Length; ++i)
        {
            DRadio[i].CashPriceDefault = reader.ReadLine() == "1";
            DRadio[i].PriceDefault = int.Parse(reader.ReadLine());
        }
        for (int i = 0; i < DBogir.Length; ++i)
        {
            DBogir[i].CashPriceDefault = reader.ReadLine() == "1";
            DBogir[i].PriceDefault = int.Parse(reader.ReadLine());
        }
        for (int i = 0; i < DChairCover.Length; ++i)
        {
            DChairCover[i].CashPriceDefault = reader.ReadLine() == "1";
            DChairCover[i].PriceDefault = int.Parse(reader.ReadLine());
        }
        for (int i = 0; i < DFarmon.Length; ++i)
        {
            DFarmon[i].CashPriceDefault = reader.ReadLine() == "1";
            DFarmon[i].PriceDefault = int.Parse(reader.ReadLine());
        }
        for (int i = 0; i < DMirror.Length; ++i)
        {
            DMirror[i].CashPriceDefault = reader.ReadLine() == "1";
            DMirror[i].PriceDefault = int.Parse(reader.ReadLine());
        }


        HandBrake.CashPriceDefault = reader.ReadLine() == "1";
        HandBrake.PriceDefault = int.Parse(reader.ReadLine());
        GetOutDriver.CashPriceDefault = reader.ReadLine() == "1";
        GetOutDriver.PriceDefault = int.Parse(reader.ReadLine());
        PlusPassenger.CashPriceDefault = reader.ReadLine() == "1";
        PlusPassenger.PriceDefault = int.Parse(reader.ReadLine());
        BuyAllSpecials.CashPriceDefault = reader.ReadLine() == "1";
        BuyAllSpecials.PriceDefault = int.Parse(reader.ReadLine());
        AdsClear.CashPriceDefault = reader.ReadLine() == "1";
        AdsClear.PriceDefault = int.Parse(reader.ReadLine());


        reader.Close();
        Debug.Log("Done successfully");
    }

    [ContextMenu("SetPriceDeafaults")]
    public void SetPriceDefault()
    {
        // CashPrice and Price return these same default fields, so each assignment here leaves the
        // value as it was.
        for (int i = 0; i < Car.Length; ++i)
        {
            Car[i].CashPriceDefault = Car[i].CashPrice;   
            Car[i].PriceDefault = Car[i].Price;  
        }

        for (int i = 0; i < Drivers.Length; ++i)
        {
            Drivers[i].CashPriceDefault = Drivers[i].CashPrice;   
            Drivers[i].PriceDefault = Drivers[i].Price;  

        }
        for (int i = 0; i < Horns.Length; ++i)
        {
            Horns[i].CashPriceDefault = Horns[i].CashPrice;   
            Horns[i].PriceDefault = Horns[i].Price;  

        }
        for (int i = 0; i < Musics.Length; ++i)
        {
            Musics[i].CashPriceDefault = Musics[i].CashPrice;   
            Musics[i].PriceDefault = Musics[i].Price;  
        }

        for (int i = 0; i < DRadio.Length; ++i)
        {
            DRadio[i].CashPriceDefault = DRadio[i].CashPrice;   
            DRadio[i].PriceDefault = DRadio[i].Price;  
        }
        for (int i = 0; i < DBogir.Length; ++i)
        {
            DBogir[i].CashPriceDefault = DBogir[i].CashPrice;   
            DBogir[i].PriceDefault = DBogir[i].Price;  
        }
        for (int i = 0; i < DChairCover.Length; ++i)
        {
            DChairCover[i].CashPriceDefault = DChairCover[i].CashPrice;   
            DChairCover[i].PriceDefault = DChairCover[i].Price;  
        }
        for (int i = 0; i < DFarmon.Length; ++i)
        {
            DFarmon[i].CashPriceDefault = DFarmon[i].CashPrice;   
            DFarmon[i].PriceDefault = DFarmon[i].Price;  

        }
        for (int i = 0; i < DMirror.Length; ++i)
        {
            DMirror[i].CashPriceDefault = DMirror[i].CashPrice;   
            DMirror[i].PriceDefault = DMirror[i].Price;  
        }



        HandBrake.CashPriceDefault = HandBrake.CashPrice;   
        HandBrake.PriceDefault = HandBrake.Price;  
        GetOutDriver.CashPriceDefault = GetOutDriver.CashPrice;   
        GetOutDriver.PriceDefault = GetOutDriver.Price;  
        PlusPassenger.CashPriceDefault = PlusPassenger.CashPrice;   
        PlusPassenger.PriceDefault = PlusPassenger.Price;  
        BuyAllSpecials.CashPriceDefault = BuyAllSpecials.CashPrice;   
        BuyAllSpecials.PriceDefault = BuyAllSpecials.Price;   
        AdsClear.CashPriceDefault = AdsClear.CashPrice;   
        AdsClear.PriceDefault = AdsClear.Price;  

    }

    #endregion
}
