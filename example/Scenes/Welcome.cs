/*
 * Builds the welcome object with two fixed pages of text, the text and button fields those pages
 * fill, a close button object and an Animator.
 */
using UnityEngine;

namespace Example
{
    public static partial class Builders
    {
        // The welcome pages (Alraren_PageWelcome): no script loads this scene by name, so only the start opens it.
        public static void Welcome()
        {
            Alraren_PageWelcome welcome = Game.Add<Alraren_PageWelcome>("Welcome");
            // The second entry is marked EndPage, which makes it the last page of the sequence.
            welcome.Pages = new[]
            {
                new Alraren_PageWelcome.PageData { MainText = "Welcome, driver!", ButtonText = "Next" },
                new Alraren_PageWelcome.PageData { MainText = "Subscribe for a daily reward.", ButtonText = "Start", EndPage = true }
            };
            welcome.MainText = Game.Text("WelcomeText", welcome.gameObject);
            welcome.ButtonText = Game.Text("WelcomeButtonText", welcome.gameObject);
            welcome.CloseButtonObject = Game.Obj("WelcomeClose", welcome.gameObject, false);
            welcome.PageAnimator = Game.Add<Animator>(welcome.gameObject);
        }
    }
}
