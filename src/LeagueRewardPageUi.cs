using System;
using UnityEngine;
using UnityEngine.UI;

// The winner's page after a league: shows the first place reward; taking it opens the
// league-winning dialog, whose answer pays the reward.
public class LeagueRewardPageUi : MonoBehaviour
{
    public GameObject MyGameObject;
    public Text RewardText;
    private Action _onEnd;

    public void Active(SytaVel.LeagueState state, Action onEnd)
    {
        _onEnd = onEnd;
        RewardText.text = MathHelper.GetStringWithComma(LeagueRewards.Instance.Rewards[0]);
        MyGameObject.SetActive(true);
    }

    public void Take_Click()
    {
        MyGameObject.SetActive(false);
        SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.LeagueWinnig);
        _onEnd();
    }
}
