using System;
using UnityEngine;
using UnityEngine.UI;

// The popup: two texts, then Yes and No for a question or a single Ok. Its object is active
// while it is shown.
public class SubDialogWindow : MonoBehaviour
{
    public static event Action<bool> OnSubDialogButtonClickedEvent;
    public event Action OnHide;

    public Text Message1Text;
    public Text Message2Text;
    public GameObject YesButton;
    public GameObject NoButton;
    public GameObject OkButton;

    public void Show(string message1, string message2, bool question)
    {
        Message1Text.text = message1;
        Message2Text.text = message2;
        Message2Text.gameObject.SetActive(!string.IsNullOrEmpty(message2));
        YesButton.SetActive(question);
        NoButton.SetActive(question);
        OkButton.SetActive(!question);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        if (OnHide != null)
            OnHide();
    }

    // Yes and Ok.
    public void Positive_Click()
    {
        if (OnSubDialogButtonClickedEvent != null)
            OnSubDialogButtonClickedEvent(true);
    }

    public void Negative_Click()
    {
        if (OnSubDialogButtonClickedEvent != null)
            OnSubDialogButtonClickedEvent(false);
    }
}
