/*
 * Stores per-QuestType settings in arrays indexed by (int)QuestType: description texts, whether a
 * type counts within one game only, and whether it is unavailable. Awake stores this instance for
 * the static Instance.
 */
using UnityEngine;

public class QuestSettings : MonoBehaviour {
        private static QuestSettings _instance;

        public string[] editorDescText;
        public string[] descText;
        public string[] toGoText;
        public bool[] isOneGameRoundQuest;
        public bool[] IsNotAvailable;
        public string sideWalkText;

        public static QuestSettings Instance
        {
            get { return _instance; }
        }

        void Awake()
        {
            _instance = this;
        }

        public string GetDescriptionText(QuestType t)
        {
            return descText[(int)t];
        }
    }
