using UnityEngine;

/// <summary>
/// Builds a quest's text from QuestSettings.descText of its type. {1}, {2}, ... become the quest's
/// other params; {0} is left for QuestManager, which puts the goal there.
/// </summary>
public class QuestTextTranslator : MonoBehaviour
{
    public string GetQuestDescText(Quest quest, QuestSettings settings)
    {
        string text = settings.GetDescriptionText(quest.type);
        for (int i = 1; i < quest.param.Length; i++)
        {
            text = text.Replace("{" + i + "}", quest.param[i].ToString());
        }
        return text;
    }
}
