/*
 * Decides at scene start whether to show the intro, the phone entry section or neither, and
 * validates a typed phone number before passing it to Alraren.PhoneNumberRegistered. The intro
 * window calls IntroDone when it finishes. IntroDone opens the phone section, or, if a number is
 * already stored, hides the root and tells Alraren the intro is done. Escape steps back from the
 * phone section to the intro, or asks to quit while the intro is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DgadUnity;

namespace VelmeRel
{
    public class GetPhoneSceneController : MonoBehaviour
    {
        public GameObject rootGameObject;
        public GameObject phoneSectionGameObject;
        public IntroWindow introWindow;
        public InputField inputfield;
        public MessageBox messageBox;
        /// <summary>
        /// tooLong and tooShort are string.Format patterns whose {0} receives how many digits are
        /// over or under 11, so literal braces in them must be doubled to avoid a FormatException.
        /// </summary>
        [Multiline]public string tooLong;
        [Multiline]public string tooShort;
        [Multiline]public string wrongFormat;
        [Multiline]public string illegalCharacters;
        [Multiline]public string exitConfirmText;

        // Use this for initialization
        void Start()
        {
            messageBox.Deactivate();
            if (Alraren.DoesNeedToSeeIntro())
            {
                phoneSectionGameObject.SetActive(false);
                introWindow.Activate(IntroDone);
            }
            else if (!Alraren.HasPhoneNumber)
            {
                introWindow.Deactivate();
                phoneSectionGameObject.SetActive(true);
            }
            else
                IntroReallyDone();
        }

        void IntroReallyDone()
        {
            rootGameObject.SetActive(false);
            Alraren.IntroDone();
        }

        void IntroDone()
        {
            if (!Alraren.HasPhoneNumber)
            {
                introWindow.Deactivate();
                phoneSectionGameObject.SetActive(true);
            }
            else
                IntroReallyDone();
        }

        public void OKButton_Click()
        {
            string text = inputfield.text;
            bool badChars = false;
            // Any non-digit, such as a space or a plus sign, marks the input bad. An empty field
            // has no bad characters and falls through to the too-short case with 11 missing.
            for (int i = 0; i < text.Length; i++)
            {
                if (!char.IsDigit (text[i]))
                {
                    badChars = true;
                    break;
                }
            }
            string err = string.Empty;
            // Checks run in order and only the first failure is reported: 13 digits give tooLong
            // with 2, and "1234567890" gives tooShort with 1 before the 09 prefix is checked.
            if (badChars)
            {
                err = illegalCharacters;
            }
            else if (text.Length > 11)
            {
                err = string.Format(tooLong, text.Length - 11);
            }
            else if (inputfield.text.Length < 11)
            {
                err = string.Format(tooShort, 11 - text.Length);
            }
            else if (!inputfield.text.StartsWith("09"))
            {
                err = wrongFormat;
            }

            if (!string.IsNullOrEmpty(err))
            {
                messageBox.Show(err, null);
            }
            else
            {
                Debug.Log("done with " + text);
                Alraren.PhoneNumberRegistered(text);
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (phoneSectionGameObject.activeSelf)
                    Phone_BackButton_Click();
                else if (introWindow.myGameObject.activeSelf)
                    GetQuitConfirm();
            }
        }

        public void ExitGame_Click()
        {
            Debug.Log("Quiting the game");
            Application.Quit();
        }

        public void Phone_BackButton_Click()
        {
            phoneSectionGameObject.SetActive(false);
            introWindow.Activate(IntroDone);
        }

        public void GetQuitConfirm()
        {
            messageBox.Ask(exitConfirmText, ExitGame_Click, null);
        }
    }
}
