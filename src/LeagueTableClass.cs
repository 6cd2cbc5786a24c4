using UnityEngine;
using UnityEngine.UI;

// The league ranking: a please-wait sign, an error sign, or one row a player (rank and score).
public class LeagueTableClass : MonoBehaviour
{
    public enum States
    {
        PleaseWait,
        Loeaded,
        Error
    }

    public GameObject PleaseWaitObject;
    public GameObject ErrorObject;
    public Text[] Rows;

    public void SetState(States state, SytaVel.LeagueSystem.LeaguePlayer[] players)
    {
        PleaseWaitObject.SetActive(state == States.PleaseWait);
        ErrorObject.SetActive(state == States.Error);
        for (int i = 0; i < Rows.Length; i++)
        {
            bool shown = state == States.Loeaded && i < players.Length;
            if (shown)
                Rows[i].text = (i + 1) + ". " + players[i].Score;
            Rows[i].gameObject.SetActive(shown);
        }
    }
}
