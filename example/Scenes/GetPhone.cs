/*
 * Builds the intro and phone-number scene. A GetPhoneSceneController on the "GetPhone" root gets
 * its message strings, then an IntroWindow with its text, page layouts and last-page buttons. A
 * hidden phone section holds the InputField, and a MessageBox follows. The controller receives
 * each of these, and the intro window and message box get back their own game objects and
 * transforms.
 */
using UnityEngine;
using UnityEngine.UI;
using VelmeRel;

namespace Example
{
    public static partial class Builders
    {
        // The intro pages (Alraren.introText) and the phone number page, with their message box.
        public static void GetPhone()
        {
            GetPhoneSceneController controller = Game.Add<GetPhoneSceneController>("GetPhone");
            GameObject root = controller.gameObject;
            controller.rootGameObject = root;
            // {0} is a composite-format placeholder for the count of digits.
            controller.tooLong = "Remove {0} digits.";
            controller.tooShort = "Add {0} digits.";
            controller.wrongFormat = "The number must start with 09.";
            controller.illegalCharacters = "Digits only, please.";
            controller.exitConfirmText = "Quit the game?";

            IntroWindow intro = Game.Add<IntroWindow>("IntroWindow", root);
            intro.myGameObject = intro.gameObject;
            intro.controller = controller;
            intro.text = Game.Text("IntroText", intro.gameObject);
            intro.otherPagesLayout = Game.Obj("NextPage", intro.gameObject);
            intro.lastPageLayout = Game.Obj("LastPage", intro.gameObject);
            intro.normalVersionButton = Game.Obj("NormalVersion", intro.lastPageLayout);
            intro.limitedTimeVersionButton = Game.Obj("LimitedTimeVersion", intro.lastPageLayout);
            intro.inviteButtonText = Game.Text("InviteButtonText", intro.lastPageLayout);
            intro.windowAnimator = Game.Add<Animator>(intro.gameObject);
            // The animator's "flip" trigger is tied to ActuallyChangeThePage by its name as a
            // string. Renaming that method would break the link without an error.
            Game.OnTrigger(intro.windowAnimator, "flip", "ActuallyChangeThePage");
            controller.introWindow = intro;

            // The phone section starts inactive, so only the intro shows at first.
            controller.phoneSectionGameObject = Game.Obj("PhoneSection", root, false);
            controller.inputfield = Game.Add<InputField>("PhoneInput", controller.phoneSectionGameObject);

            MessageBox box = Game.Add<MessageBox>("MessageBox", root);
            box.myGameObject = box.gameObject;
            // The box's RectTransform is added here and kept as its transform.
            box.myTransform = box.gameObject.AddComponent<RectTransform>();
            box.messageText = Game.Text("MessageText", box.gameObject);
            box.questionLayout = Game.Obj("Question", box.gameObject);
            box.messageLayout = Game.Obj("Message", box.gameObject);
            controller.messageBox = box;
        }
    }
}
