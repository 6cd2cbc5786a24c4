using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The Map's parts for after a ride: the league alert with its clips, the game over's league pages and
    // the egg's opening clip. Map() calls them.
    public static partial class Builders
    {
        // The alert over a view whose Animator plays the fade and number clips; their events reach LeagueAlertAnimator.
        static LeagueAlert RideLeagueAlert(GameObject canvas)
        {
            LeagueAlert alert = Game.Add<LeagueAlert>("LeagueAlert", canvas);
            alert.MyGameObject = Game.Obj("LeagueAlertView", alert.gameObject);
            alert.MyTransform = alert.MyGameObject.transform;
            alert.MyAnimator = Game.Add<Animator>(alert.MyGameObject);
            Game.Add<LeagueAlertAnimator>(alert.MyGameObject).Parent = alert;
            alert.DingAudio = Game.Add<AudioSource>(alert.MyGameObject);
            alert.DingAudio.clip = RideClip("Ding", 0.5f);
            alert.NumberText = Game.Text("LeagueAlertNumber", alert.MyGameObject);
            alert.TitleText = Game.Text("LeagueAlertTitle", alert.MyGameObject);
            alert.WaitTime = 1;
            BoolClip.Add(alert.MyAnimator, "Show", true, "OnFadeIn");
            BoolClip.Add(alert.MyAnimator, "Show", false, "OnFadeOut");
            Game.OnTrigger(alert.MyAnimator, "ShowNumber", "OnChangeNumber");
            return alert;
        }

        // The game over's league pages: the ranking while the league runs, and the page of an ended league.
        static void RideLeaguePages(SystemHUD system)
        {
            GameOverLeagueTableUi ranking = Game.Add<GameOverLeagueTableUi>("LeagueRankingPage", system.gameObject);
            ranking.MyGameObject = Game.Obj("LeagueRankingView", ranking.gameObject);
            ranking.Table = Game.Add<LeagueTableClass>(ranking.MyGameObject);
            ranking.Table.PleaseWaitObject = Game.Obj("RankingPleaseWait", ranking.MyGameObject, false);
            ranking.Table.ErrorObject = Game.Obj("RankingError", ranking.MyGameObject, false);
            ranking.Table.Rows = new Text[3];
            for (int i = 0; i < 3; i++)
                ranking.Table.Rows[i] = Game.Text("RankingRow" + (i + 1), ranking.MyGameObject);
            ranking.DescText = Game.Text("RankingDesc", ranking.MyGameObject);
            ranking.LoadingGameObject = Game.Obj("RankingLoading", ranking.MyGameObject, false);
            system.LeageRankingPage = ranking;

            GameOverEndOfLeague end = Game.Add<GameOverEndOfLeague>("EndOfLeaguePage", system.gameObject);
            end.MyGameObject = Game.Obj("EndOfLeagueView", end.gameObject, false);
            system.EndOfLeaguePage = end;
        }

        // A clip that plays when an animator's bool turns to a value; its end event calls method on the animator's object.
        public class BoolClip : MonoBehaviour
        {
            public Animator Animator;
            public string Bool;
            public bool Value;
            public string Method;
            bool _last;

            public static void Add(Animator animator, string name, bool value, string method)
            {
                BoolClip c = animator.gameObject.AddComponent<BoolClip>();
                (c.Animator, c.Bool, c.Value, c.Method) = (animator, name, value, method);
            }

            void Update()
            {
                bool now = Animator.GetBool(Bool);
                if (now != _last && now == Value)
                    Host.SendMessage(Animator.gameObject, Method);
                _last = now;
            }
        }

        // The egg's open clip: it plays once the egg has grown (its Animator enabled); its end shows the claim button.
        public class EggOpenClip : MonoBehaviour
        {
            bool _played;

            void Update()
            {
                EasterEggRewardUI egg = GetComponent<EasterEggRewardUI>();
                if (!_played && egg.MyAnimator.enabled)
                {
                    _played = true;
                    Host.SendMessage(egg.baseA.gameObject, "EndAnimation");
                }
            }
        }
    }
}
