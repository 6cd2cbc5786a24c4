/*
 * Serves as the base for windows that show and hide a single GameObject. Activate and Deactivate
 * wrap the SetActive call with overridable hooks that run before and after it. The after-hooks
 * raise OnActivate and OnClose, so subclasses that override Activated or Deactivated must call the
 * base method to keep those events firing.
 */
using UnityEngine;
using System;

namespace VelmeRel
{
    public class WindowBase : MonoBehaviour
    {
        public GameObject myGameObject;
        public RectTransform myTransform;

        public void Activate()
        {
            Activating();
            myGameObject.SetActive(true);

            Activated();
        }

        public event Action OnActivate;
      
        public void Deactivate()
        {
            Deactivating();
            myGameObject.SetActive(false);

            Deactivated();
        }


        protected virtual void Activating()
        { }

        protected virtual void Activated()
        {
            if (OnActivate!= null)
                OnActivate();
        }

        protected virtual void Deactivating()
        { }

        protected virtual void Deactivated()
        {
            if (OnClose != null)
                OnClose();
        }

        /// <summary>
        /// Only deactivates the window. Subclasses override it to run their own logic first.
        /// </summary>
        public virtual void CloseButton_Click()
        {
            Deactivate();
        }
        
        public event Action OnClose;
    }
}
