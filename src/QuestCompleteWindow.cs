/*
 * Shows a text in a window for waitTime seconds, then fires the animator's "goout" trigger. Texts
 * that arrive while the window is shown wait in a first-in, first-out queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class QuestCompleteWindow : MonoBehaviour
{
    public GameObject myGameObject;
    public Animator myAnimator;
    public Text descText;
    public float waitTime;

    public bool IsActive
    { 
        get { return myGameObject.activeInHierarchy; }
    }

    List<string> queue = new List<string>();

    public void Activate(string text)
    {
        if (IsActive)
        {
            queue.Add(text);
        } else {
            descText.text = text;
            myGameObject.SetActive(true);
            StartCoroutine(GoOutAfter(waitTime));
        }
    }

    IEnumerator GoOutAfter(float wait)
    {
        yield return new WaitForSeconds(wait);

        myAnimator.SetTrigger("goout");
    }

    /// <summary>
    /// Hides the window first, so the Activate call below shows the oldest queued text directly;
    /// the text is removed from the queue only after it is displayed.
    /// </summary>
    public void Deactivate()
    {
        myGameObject.SetActive(false);

        if (queue.Count > 0)
        {
            Activate(queue[0]);
            queue.RemoveAt(0);
        }
    }
}
