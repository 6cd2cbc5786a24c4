/*
 * Shows the end-of-game league table and a description line. Acitve first fills the table with the
 * current league's players and a loading indicator, then swaps in the ranking once it arrives. It
 * also asks the time service for the current time and builds the text from the reward title for
 * that week. The title is split near its middle and its halves swapped across a line break.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameOverLeagueTableUi : MonoBehaviour
{
    public GameObject MyGameObject;
    public LeagueTableClass Table;
    public Text DescText;
    public GameObject LoadingGameObject;
    private Action onEnd;

    void Awake()
    {
        MyGameObject.SetActive(false);
    }

    public void Acitve(Action OnEnd)
    {
        onEnd = OnEnd;
        MyGameObject.SetActive(true);
        // Shows the local player list straight away so the table is not empty while the ranking
        // loads.
        Table.SetState(LeagueTableClass.States.Loeaded, SytaVel.LeagueSystem.Instance.CurrentLeague.MyPlayers.ToArray());
        LoadingGameObject.SetActive(true);
        try
        {
            SytaVel.LeagueSystem.GetRankingTable(rank =>
            {
                // Unity's overloaded == is true for a destroyed object, so a callback that arrives
                // after the panel is gone does nothing.
                if (LoadingGameObject == null)
                    return;
                Table.SetState(LeagueTableClass.States.Loeaded, rank.ToArray());
                LoadingGameObject.SetActive(false);
            });
        }
        catch (System.Exception)
        {
            // Only synchronous throws from GetRankingTable land here. The loader is hidden and the
            // exception is rethrown.
            if (LoadingGameObject == null)
                return;
            LoadingGameObject.SetActive(false);
            throw;
        }

        SytaVel.LeagueSystem.Instance.MyTimeService.GetTime(t =>
         {
             var titleKeyIndex = 0;

             // Weeks 0 to 2 pick their reward entry. Any other week keeps index 0.
             switch (SytaVel.LeagueSystem.Instance.GetCurrentWeek(t))
             {
                 case 0:
                     titleKeyIndex = LeagueRewards.Instance.CurrentLeagueMatchActive1;
                     break;
                 case 1:
                     titleKeyIndex = LeagueRewards.Instance.CurrentLeagueMatchActive2;
                     break;
                 case 2:
                     titleKeyIndex = LeagueRewards.Instance.CurrentLeagueMatchActive3;
                     break;

                 default:
                     break;
             }

             var descText = LeagueRewards.Instance.LeagueMatchs[titleKeyIndex].FarsiTitle;

             // Searches outward from the middle, checking the left side first, for a space that
             // has no digit on either side.
             int middleIndex = Mathf.FloorToInt(descText.Length / 2);
             int breakIndex = -1;

             // Example: for "ab cd ef" the middle is 4, and the first valid space found is at 5,
             // so t1 = "ab cd" and t2 = " ef".
             for (int i = 0; i < middleIndex; i++)
             {
                 if (descText[middleIndex - i] == ' ' && !hasDigitAround(descText, middleIndex - i))
                 {
                     breakIndex = middleIndex - i; break;
                 }
                 if (descText[middleIndex + i] == ' ' && !hasDigitAround(descText, middleIndex + i))
                 {
                     breakIndex = middleIndex + i; break;
                 }
             }

             if (breakIndex != -1)
             {
                 string t1 = descText.Substring(0, breakIndex);
                 string t2 = descText.Substring(breakIndex);

                 // The second half goes on the first line. With no valid space the title stays
                 // whole.
                 descText = t2 + Environment.NewLine + t1;
             }

             // Each "*" in the title becomes daysTextFormat with its own "*" replaced by
             // LeagueDays. For a format of "* days" and 7 days, "*" turns into "7 days".
             DescText.text = descText.Replace("*", LeagueRewards.Instance.daysTextFormat.Replace("*", SytaVel.LeagueSystem.Instance.LeagueDays.ToString()));
         },null);
    }

    /// <summary>
    /// Reports whether the character just before or just after index is a digit, checking bounds at
    /// both ends.
    /// </summary>
    private bool hasDigitAround(string text, int index)
    {
        if (index > 0 && char.IsDigit(text[index - 1]))
            return true;
        if (index < text.Length - 1 && char.IsDigit(text[index + 1]))
            return true;
        return false;
    }

    public void Close()
    {
        MyGameObject.SetActive(false);
        onEnd();
    }
}
