/*
 * Provides one modal dialog that shows either a plain message or a yes/no question. Calls made
 * while the dialog is open are stored as MessageStruct entries. Deactivated replays them one at a
 * time after the current dialog closes. Each button handler runs its stored callback and then
 * deactivates the window, which brings up the next queued entry.
 */
using VelmeRel;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VelmeRel
{
    public class MessageBox : WindowBase
    {
        public Text messageText;

        public GameObject questionLayout;
        public GameObject messageLayout;

        private Action yesMethod;
        private Action noMethod;

        /// <summary>
        /// A plain message stores done as both the yes and the no callback, so the OK button and
        /// the close button both run it.
        /// </summary>
        public void Show(string message, Action done = null)
        {
            if (myGameObject.activeSelf)
            {
                MessageStruct m = new MessageStruct();
                m.messageText = message;
                m.method1 = done;
                m.type = 2;
                queue.Add(m);
            }
            else
            {
                messageText.text = message;

                yesMethod = done;
                noMethod = done;

                questionLayout.SetActive(false);
                messageLayout.SetActive(true);

                Activate();
            }
        }

        public void Ask(string message, Action yes = null, Action no = null)
        {
            if(myGameObject.activeSelf)
            {
                MessageStruct m = new MessageStruct();
                m.messageText = message;
                m.method1 = yes;
                m.method2 = no;
                m.type = 1;
                queue.Add(m);
            }
            else
            {
                messageText.text = message;

                yesMethod = yes;
                noMethod = no;

                questionLayout.SetActive(true);
                messageLayout.SetActive(false);

                Activate();
            }
            
        }

        /// <summary>
        /// Waiting dialogs in arrival order. The head entry is shown once the current dialog
        /// closes.
        /// </summary>
        List<MessageStruct> queue=new List<MessageStruct>();


        public void YesButton_Click()
        {
            if(yesMethod!=null)
            {
                yesMethod();
            }
            Deactivate();
        }

        public void NoButton_Click()
        {
            if (noMethod != null)
            {
                noMethod();
            }
            Deactivate();
        }

        public void OKButton_Click()
        {
            if (yesMethod != null)
            {
                yesMethod();
            }
            Deactivate();
        }

        /// <summary>
        /// Closing the window counts as a no answer. The base handler then deactivates it.
        /// </summary>
        public override void CloseButton_Click()
        {
            if (noMethod != null)
            {
                noMethod();
            }
            base.CloseButton_Click();
        }


        /// <summary>
        /// The base call first raises OnClose. The head entry's values are copied out and re-shown;
        /// since the window is inactive at that moment, Show or Ask displays it directly instead of
        /// queueing it again. The entry is removed only afterwards.
        /// </summary>
        protected override void Deactivated()
        {
            base.Deactivated();
            if(queue.Count>0)
            {
                string msg = queue[0].messageText;
                Action method1 = queue[0].method1;
                Action method2 = queue[0].method2;
                int type = queue[0].type;


                if (type == 1)
                {
                    Ask(msg,method1,method2);
                }else if (type == 2)
                {
                    Show(msg, method1);
                }
                queue.RemoveAt(0);
            }

        }
    }

    /// <summary>
    /// A type of 1 is a question with method1 as yes and method2 as no. A type of 2 is a plain
    /// message that uses only method1.
    /// </summary>
    public class MessageStruct
    {
        public string messageText;
        public int type;
        public Action method1;
        public Action method2;

    }
}
