/*
 * Pops up the description of each completed quest. Start subscribes to QuestManager.OnQuestDone
 * and hides the panel. Activate shows a text for stayTime seconds before triggering "goout", and
 * texts that arrive meanwhile are queued. Deactivate hides the panel and checks the queue 0.1
 * seconds later, showing the oldest waiting text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

    public class QuestDoneNotifier : MonoBehaviour
    {
        public GameObject myGameObject;
        public Animator myAnimator;
        public Text descText;
        public float stayTime;
        public AudioSource MyAuidoSource;
        List<string> queue = new List<string>();

        public bool IsActive
    {
        get { return myGameObject.activeInHierarchy; }
    }

        void Start()
        {
            // Relies on QuestManager.Instance being set in QuestManager's Awake, which Unity runs
            // before this Start for objects loaded with the scene.
            QuestManager.Instance.OnQuestDone += QuestManager_OnQuestDone;
            Deactivate();
        }

        void QuestManager_OnQuestDone(Quest q)
        {
            Activate(q.GetDescriptionText());
        }
        

        public void Activate(string text)
    {
        // While the queue check is pending after a hide, a new text waits behind the queued ones.
        if (IsActive || (queue.Count > 0 && IsInvoking("_CheckQueue")))
        {
            queue.Add(text);
        } else {
            descText.text = text;
            myGameObject.SetActive(true);
            StartCoroutine(GoOutAfter(stayTime));
        }
    }

    IEnumerator GoOutAfter(float wait)
    {
        yield return new WaitForSeconds(wait);

        myAnimator.SetTrigger("goout");
    }

    public void Deactivate()
    {
        myGameObject.SetActive(false);
        
       
            Invoke("_CheckQueue", 0.1f);
    }

    /// <summary>
    /// Invoked and checked only by its string name, so renaming it means changing the strings in
    /// Deactivate and Activate too.
    /// </summary>
    void _CheckQueue()
    {
        if (queue.Count > 0)
        {
            Activate(queue[0]);
            queue.RemoveAt(0);
        }
    }

    public void PlaySound()
    {
        MyAuidoSource.Play();
    }
}
