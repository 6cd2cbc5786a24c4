/*
 * Pages through the intro texts held by Alraren.Instance, firing an animator flip on each page
 * change and switching to a separate layout on the last page. Activate stores the completion
 * callback, resets to page zero and registers this window as the static instance. Closing or
 * registering runs that callback, except that in free-for-48-hours mode closing asks to quit
 * instead.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace VelmeRel
{
    public class IntroWindow : MonoBehaviour {

        private static IntroWindow _instance;
        public static IntroWindow Instance
        {
            get
            {
                return _instance;
            }
        }

        private void OnDestroy()
        {
            _instance = null;
        }

        public Text text;
        public Text inviteButtonText;
        public GameObject myGameObject;
        public GameObject lastPageLayout;
        public GameObject otherPagesLayout;
        public GameObject normalVersionButton;
        public GameObject limitedTimeVersionButton;
        public Animator windowAnimator;
        public GetPhoneSceneController controller;
        private int pageIndex;

        
        /// <summary>
        /// Setting the index only fires the "flip" trigger; the text and layouts change when
        /// ActuallyChangeThePage runs, which reads pageIndex against Alraren.Instance.introText.
        /// </summary>
        public int PageIndex
        {
            get
            {
                return pageIndex;
            }
            private set
            {
                pageIndex = value;
                windowAnimator.SetTrigger("flip");
            }
        }

        private void ActuallyChangeThePage()
        {
            text.text = Alraren.Instance.introText[pageIndex];
            // With four intro texts, page 3 shows the last-page layout and pages 0 to 2 show the
            // other one.
            bool isLastPage = pageIndex == (Alraren.Instance.introText.Length - 1);
            lastPageLayout.SetActive(isLastPage);
            otherPagesLayout.SetActive(!isLastPage);
        }

        
        private Action OnDone;
        public void Activate(Action OnDone)
        {
            this.OnDone = OnDone;
            PageIndex = 0;
            normalVersionButton.SetActive(!Alraren.Instance.IsFreeFor48Hours);
            limitedTimeVersionButton.SetActive(Alraren.Instance.IsFreeFor48Hours);
            inviteButtonText.text = Alraren.Instance.inviteText;
            // _instance is set only here and cleared in OnDestroy, so Instance is null until the
            // first Activate.
            _instance = this;
            myGameObject.SetActive(true);
        }


        public void NextPage_Click()
        {
            PageIndex++;
        }

        public void CloseButton_Click()
        {
            if (Alraren.Instance.IsFreeFor48Hours)
            {
                controller.GetQuitConfirm();
            }
            else
            {
                myGameObject.SetActive(false);
                if (OnDone != null)
                    OnDone();
            }
        }

        public void Register_Click()
        {
            Alraren.Instance.SubscribeRequest();
        }

        /// <summary>
        /// Runs the callback without hiding myGameObject, unlike CloseButton_Click.
        /// </summary>
        public void UserRegistered()
        {
            if (OnDone != null)
                OnDone();
        }


        void _Subscribed(int index, bool successful, string token)
        {
            if (successful)
            {
                Debug.Log("sub");
                // Only a successful result is handled: the token is recorded with an empty second
                // argument and the congratulation message is shown.
                Alraren.RegisteredViaStore(token, string.Empty);
                Alraren.Instance.ShowMessage(Messages.CongratsOnSubscribe);
            }
        }

        public void Deactivate()
        {
            myGameObject.SetActive(false);
        }           
    }
}
