using System;

/// <summary>
/// param[0] is the goal; the others are the quest's conditions (speed limit, type, distances).
/// </summary>
[Serializable]
public class Quest
{
    public QuestType type;
    public int[] param;
    public int xp;
    public int rewardCoins;
    public bool isNotAvailable;

    private float progress;

    public float ProgressFloat
    {
        get { return progress; }
    }

    /// <summary>
    /// 1 or more once the goal is reached; a goal of 0 or less counts as reached.
    /// </summary>
    public float ProgressPercent
    {
        get { return param[0] > 0 ? progress / param[0] : 1f; }
    }

    public bool Finished
    {
        get { return progress >= param[0]; }
    }

    public void SetProgress(float progress)
    {
        this.progress = progress;
    }

    public void ProgressHappened(float amount)
    {
        progress += amount;
    }

    public void Reset()
    {
        progress = 0;
    }

    public string GetDescriptionText()
    {
        return QuestManager.Instance.GetQuestDescText(this);
    }

    /// <summary>
    /// True for the same type and for a type and its OneGame twin (Jump and JumpOneGame).
    /// </summary>
    public static bool IsThisQuestsFromAFamily(QuestType a, QuestType b)
    {
        return Family(a) == Family(b);
    }

    static string Family(QuestType t)
    {
        string s = t.ToString();
        return s.EndsWith("OneGame") ? s.Substring(0, s.Length - "OneGame".Length) : s;
    }
}
