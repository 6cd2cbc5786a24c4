/*
 * Runs the Easter egg reward panel: it spawns one egg per entry in CoreManager's egg list, lets
 * the player open one egg at a time, and applies each gift when the claim button is pressed.
 * Active must run before any egg is clicked, because it fills MyEggs and sets NumberOfEggs.
 * ShowEgg switches to EggShow and asks the egg to reveal a gift; EndAnimation shows the claim
 * button with a label; OnCorrectClick grants the gift, hides the egg and switches back to none.
 * Once every egg has been claimed, the panel closes and CoreManager moves to its game-over step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EasterEggRewardUIBase : MonoBehaviour
{
    /// <summary>
    /// none means no egg is open and clicks are accepted; EggShow blocks further clicks until the
    /// current gift is claimed.
    /// </summary>
    public enum State
    {
        none,
        EggShow
    }
    public State EggShowCurrent;

    public GameObject MyGameObject;
    public RectTransform ParentOfEggs;
    public int NumberOfEggs;
    public  EasterEggRewardUI Prefab;
    public EasterEggRewardUI CurrentEgg;
    public float DistanceAnyEgg = 10;
    /// <summary>
    /// Horizontal offsets for the eggs, read by index; it must hold at least NumberOfEggs entries.
    /// </summary>
    public List<float> Poses;

    public List<EasterEggRewardUI> MyEggs;

    public   GameObject CorrectButtonObj;
  public  Transform CorrectButtonObjTransform;
    public Text CorrectTextButton;
    /// <summary>
    /// Count of claimed eggs; the panel finishes when it reaches NumberOfEggs.
    /// </summary>
    private int _corrected;

    private void OnEnable()
    {
    }

    public void Active()
    {
        EggShowCurrent = State.none;
        NumberOfEggs = CoreManager.Instance.EasterEggNumber.Count;
           // With an even count the offsets are used as stored; with an odd count every offset is
           // shifted by the first one so the first egg sits at 0, e.g. 40, 80, 120 become 0, 40,
           // 80.
           if (NumberOfEggs % 2 == 0)
        {
            for (int i = 0; i < NumberOfEggs; i++)
            {
                var eg = Instantiate(Prefab);
                eg.Active(Poses[i], ParentOfEggs, this);
                MyEggs.Add(eg);
            }
        }
        else
        {
            for (int i = 0; i < NumberOfEggs; i++)
            {
                var eg = Instantiate(Prefab);

                eg.Active(Poses[i] - Poses[0], ParentOfEggs, this);
                MyEggs.Add(eg);
            }
        }
        
        MyGameObject.SetActive(true);
    }

    public void ShowEgg(EasterEggRewardUI egg)
    {
        if (EggShowCurrent != State.none)
            return;
        // Only eggs created by Active are accepted; an unknown egg leaves id at -1 and the click
        // is ignored.
        int id = -1;
        for (int i = 0; i < MyEggs.Count; i++)
        {
            if (MyEggs[i] == egg)
            {
                id = i;
                break;
            }
        }
        if (id != -1)
        {
            CurrentEgg = egg;
            EggShowCurrent = State.EggShow;

            // The egg goes to sibling index 7 and the claim button then moves to the end, so the
            // button is drawn above the opened egg.
            egg.MyRectTransform.SetSiblingIndex(7);
                CorrectButtonObjTransform.SetAsLastSibling();
            egg.Show(CoreManager.Instance.GetEasterGift());

        }

    }

    public void EndAnimation()
    {Debug.Log("end2");
        CorrectButtonObj.SetActive(true);
        // The label depends only on whether the gift is Nothing; the two fixed strings are shown
        // as stored.
        if (CurrentEgg.MyGift.Type != CoreManager.GiftBase.Nothing)
        {
            CorrectTextButton.text = "ﺖﻓﺎﯾﺭﺩ";
        }
        else
        {
            CorrectTextButton.text = "ﻩﺭﺍﺪﻧ ﻝﺎﻜﺷﺍ";
        }
    }

    public void OnCorrectClick()
    {
        switch (CurrentEgg.MyGift.Type)
        {
            case CoreManager.GiftBase.Coin:
                MainManager.Instance.Coin += CurrentEgg.MyGift.Value;
                break;
            case CoreManager.GiftBase.RepairConsmer:
               PlayerInformation.Instance.SetEasterEggConsumbaleNumber(CurrentEgg.MyGift.RepairConsumables, 1);
                break;
            case CoreManager.GiftBase.Decoration:
                // d is the decoration list for the gifted type; the item after the current one is
                // marked purchased and the current index advanced, e.g. current 2 marks index 3
                // and becomes 3.
                var d = DataBase.Instance.GetDecorationClass(CurrentEgg.MyGift.DecorationGifted);

                switch (CurrentEgg.MyGift.DecorationGifted)
                {
                    case DataBase.DecorationsType.ChairCover:
                        d[DataBase.Instance.CurrentDChairCover + 1].Purchased = true;

                        DataBase.Instance.CurrentDChairCover++;

                        break;
                    case DataBase.DecorationsType.Radio:
                        d[DataBase.Instance.CurrentDRadio + 1].Purchased = true;

                        DataBase.Instance.CurrentDRadio++;

                        break;
                    case DataBase.DecorationsType.Bogir:
                        d[DataBase.Instance.CurrentDBogir + 1].Purchased = true;

                        DataBase.Instance.CurrentDBogir++;

                        break;
                    case DataBase.DecorationsType.Mirror:
                        d[DataBase.Instance.CurrentDMirror + 1].Purchased = true;

                        DataBase.Instance.CurrentDMirror++;

                        break;
                    case DataBase.DecorationsType.Farmon:
                        d[DataBase.Instance.CurrentDDFarmon + 1].Purchased = true;

                        DataBase.Instance.CurrentDDFarmon++;

                        break;
                    default:
                        break;
                }
                break;
            case CoreManager.GiftBase.Nothing:
                break;
            default:
                break;
        }


        // The egg and button are hidden and the state reset before the completion check, so
        // another egg can be clicked right away unless this was the last one.
        _corrected++;

        CurrentEgg.gameObject.SetActive(false);
        CorrectButtonObj.SetActive(false);
        EggShowCurrent = State.none;

        if (_corrected == NumberOfEggs)
        {
            Deactive();
            CoreManager.Instance.GoGameOverStaff();
        }
    }

    public void Deactive()
    {
        MyGameObject.SetActive(false);
    }
}
