/*
 * Plays the tyre mini-game through mouse commands sent to named objects and checks each
 * FlatTire.MiniGameState it passes. Xyz, Dial and Pad build world points as three
 * invariant-culture numbers. PutWrench, Turn and DragNut each send a press, any drags and a
 * release, and that is how the game picks up, moves and drops its tools. At waits past the opening
 * step, calls one of the game's step methods directly and waits for the camera, so a test can
 * begin partway through the chain. Direct calls such as OpenedNut and ClosedNut skip the turning
 * where a test checks counts rather than input.
 */
using System;
using System.Globalization;
using Example;
using UnityEngine;
using Xunit;
using S = FlatTire.MiniGameState;

namespace Tests
{
    // The tyre mini-game through pointer commands, as the example plays it. World points are in the wheel plane x = 0;
    // at camera 3 one world unit is about 333 canvas units, so a stamp distance of 2 is about 0.006.
    public class FlatTyreTests : GameTest
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test starts a fresh FlatTyre scene.
        /// </summary>
        public FlatTyreTests()
        {
            Game.Start("FlatTyre");
        }

        static FlatTire Ft { get { return FlatTire.Instance; } }
        static FlatTyreWrench Wrench { get { return Ft.MyWrench; } }
        /// <summary>
        /// The tests number nuts and screws from 1 and the game's lists from 0, so Nut(1) is
        /// MyNuts[0].
        /// </summary>
        static FlatTureNut Nut(int i) { return Ft.MyNuts[i - 1]; }
        static Vector3 Screw(int i) { return Ft.MyScrews[i - 1].MyTransform.position; }

        static string Xyz(Vector3 p)
        {
            // Invariant culture keeps a dot as the decimal mark whatever the machine's locale. At
            // most three decimals are written, so 0.0041 is sent as 0.004.
            return string.Format(CultureInfo.InvariantCulture, "{0:0.###} {1:0.###} {2:0.###}", p.x, p.y, p.z);
        }

        // A point 0.3 from c at an angle of the wrench's dial: 0 along +y, 90 along +z.
        static string Dial(Vector3 c, double degrees)
        {
            // At 90 degrees cos is 0 and sin is 1, giving (c.x, c.y, c.z + 0.3). At 180 degrees
            // the point is (c.x, c.y - 0.3, c.z).
            double r = degrees * Math.PI / 180;
            return Xyz(new Vector3(c.x, c.y + 0.3f * (float)Math.Cos(r), c.z + 0.3f * (float)Math.Sin(r)));
        }

        // A point 0.3 from the jack's pad at a screen angle (0 to the right, counter-clockwise positive).
        static string Pad(double degrees)
        {
            double r = degrees * Math.PI / 180;
            // The pad centre is (0, 0.5, 1.3). Pad(0) is (0, 0.5, 1.0) and Pad(90) is (0, 0.8,
            // 1.3), so a step to the right lowers z.
            return Xyz(new Vector3(0, 0.5f + 0.3f * (float)Math.Sin(r), 1.3f - 0.3f * (float)Math.Cos(r)));
        }

        static void PutWrench(Vector3 at)
        {
            // The press at (0, 0, -1) takes the wrench, the drag carries it, and the release at
            // the target lets the game decide whether it snaps on.
            Play.Do("mouse Wrench down 0 0 -1");
            Play.Do("mouse Wrench drag " + Xyz(at));
            Play.Do("mouse Wrench up " + Xyz(at));
        }

        static void Turn(string obj, Func<double, string> point, params double[] degrees)
        {
            // The first angle is the press, each later angle is a drag, and the release repeats
            // the last angle. Turn(obj, point, 270, 180) therefore sends one drag. An empty angle
            // list throws at degrees[0].
            Play.Do("mouse " + obj + " down " + point(degrees[0]));
            for (int i = 1; i < degrees.Length; i++)
            {
                Play.Do("mouse " + obj + " drag " + point(degrees[i]));
            }
            Play.Do("mouse " + obj + " up " + point(degrees[degrees.Length - 1]));
        }

        static void DragNut(int nut, Vector3 to)
        {
            Play.Do("mouse Nut" + nut + "Ui down 0 0 -0.8");
            Play.Do("mouse Nut" + nut + "Ui drag " + Xyz(to));
            Play.Do("mouse Nut" + nut + "Ui up " + Xyz(to));
        }

        // Past the opening pick-up step, then one step of the chain and the camera's move to it.
        static void At(Action step)
        {
            // These waits match EachStateHasItsCamera, which finds the camera in its new place 2.5
            // seconds after a step.
            Play.Do("wait 1.5");
            step();
            Play.Do("wait 2.5");
        }

        [Fact]
        public void TyreIsChangedFromJackUpToCarDown()
        {
            Play.Do("wait 1.5");
            Assert.Equal(S.PickUpJack, Ft.CurrentState);
            // Dragging the jack from (0, 0, 2.5) to (0, 0, 0.8) places it and moves the game to
            // UseJack without any release.
            Play.Do("mouse JackFake down 0 0 2.5");
            Play.Do("mouse JackFake drag 0 0 0.8");
            Assert.Equal(S.UseJack, Ft.CurrentState);
            // A quarter turn of the pad from 0 to 90 degrees raises the car. The four-second wait
            // lets the lift finish and reach UseWrench.
            Play.Do("mouse JackPad down " + Pad(0));
            Play.Do("mouse JackPad drag " + Pad(90));
            Play.Do("wait 4");
            Assert.Equal(S.UseWrench, Ft.CurrentState);
            for (int i = 1; i <= 4; i++)
            {
                PutWrench(Screw(i));
                // The lambda reads i while Turn runs, before the loop moves on, so it targets the
                // current screw. Three quarter turns from 270 down to 0 loosen the nut, and the
                // wait lets it drop into the box.
                Turn("Wrench", d => Dial(Screw(i), d), 270, 180, 90, 0);
                Play.Do("wait 1");
            }
            Assert.Equal(S.DropFlatTyre, Ft.CurrentState);
            // The flat tyre is dragged off and the new one onto (0, 0.5, 0). Neither drag needs a
            // release to move the state on.
            Play.Do("mouse FlatTyre down 0 0.15 0");
            Play.Do("mouse FlatTyre drag 0 0.5 1.5");
            Play.Do("mouse NewTire down 0 0.5 -1.5");
            Play.Do("mouse NewTire drag 0 0.5 0");
            Assert.Equal(S.PickUpNutAndPutPosWithAchar, Ft.CurrentState);
            for (int i = 1; i <= 4; i++)
            {
                DragNut(i, Screw(i));
                PutWrench(Screw(i));
                // Closing turns the other way, from 0 up to 270, after each nut is dragged back
                // onto its screw.
                Turn("Wrench", d => Dial(Screw(i), d), 0, 90, 180, 270);
            }
            Assert.Equal(S.UseJackToDownedCar, Ft.CurrentState);
            // Lowering turns the pad from 180 to 90, the reverse of raising, and afterwards the
            // jack is hidden.
            Play.Do("mouse JackPad down " + Pad(180));
            Play.Do("mouse JackPad drag " + Pad(90));
            Play.Do("wait 4");
            Assert.Equal(S.EndMiniGame, Ft.CurrentState);
            Assert.False(Ft.MyJack.gameObject.activeSelf);
        }

        [Fact]
        public void WrenchLoosensByTheCurveOnlyTheLooseningWay()
        {
            At(Ft.JackUpAndCarUp);
            Vector3 c = Screw(1);
            PutWrench(c);
            Assert.Equal(FlatTyreWrench.State.Rotate, Wrench.CurrentState);
            // After one quarter turn hardness reads 0.75, and after two it reads 0.4375. The drop
            // grows from one step to the next, so the change follows a curve rather than a fixed
            // amount.
            Turn("Wrench", d => Dial(c, d), 270, 180);
            Assert.Equal(0.75f, Nut(1).HardnessValue, 4);
            Turn("Wrench", d => Dial(c, d), 180, 90);
            Assert.Equal(0.4375f, Nut(1).HardnessValue, 4);
            // The tightening way, and a step across 0 that reads as -340: neither counts.
            Turn("Wrench", d => Dial(c, d), 90, 180);
            Turn("Wrench", d => Dial(c, d), 350, 10);
            Assert.Equal(0.4375f, Nut(1).HardnessValue, 4);
            // Released between 0.1 and 0.9 the wrench stays on the nut; below 0.1 the nut goes to the box.
            Assert.Equal(FlatTyreWrench.State.Rotate, Wrench.CurrentState);
            // The third quarter turn takes hardness to 0.046875, a further drop of 0.390625. A
            // second later the nut is in the box's list, its screw is empty and the wrench can
            // move again.
            Turn("Wrench", d => Dial(c, d), 90, 0);
            Assert.Equal(0.046875f, Nut(1).HardnessValue, 4);
            Play.Do("wait 1");
            Assert.Equal(FlatTureNut.State.InBox, Nut(1).CurrentState);
            Assert.Contains(Nut(1), Ft.MyGhoti.MyNuts);
            Assert.Equal(FlatTyreScrew.State.HavntNut, Ft.MyScrews[0].CurrentState);
            Assert.Equal(FlatTyreWrench.State.ChangePos, Wrench.CurrentState);
        }

        // A switched-off wrench is let go on release, and after a nut came off a release away from the nuts
        // only lets the wrench go.
        [Fact]
        public void TheWrenchLetsGoWhenSwitchedOffAndAfterANutCameOff()
        {
            At(Ft.JackUpAndCarUp);
            Vector3 c = Screw(1);
            // With Switch off, a drop on the screw neither selects nor attaches, so the wrench
            // stays in ChangePos.
            Wrench.Switch = false;
            PutWrench(c);
            Assert.False(Ft.Selected);
            Assert.Equal(FlatTyreWrench.State.ChangePos, Wrench.CurrentState);
            Wrench.Switch = true;
            PutWrench(c);
            // The log text caught during the full loosening and the stray release half a unit away
            // must show no exception.
            string log = Logged(() =>
            {
                Turn("Wrench", d => Dial(c, d), 270, 180, 90, 0);
                PutWrench(c + new Vector3(0, 0, 0.5f));
            });
            Assert.DoesNotContain("Exception", log);
            Assert.Equal(FlatTureNut.State.InBox, Nut(1).CurrentState);
            Assert.False(Ft.Selected);
        }

        [Fact]
        public void ToolsSnapOnlyWithinTheirStampDistance()
        {
            At(Ft.JackUpAndCarUp);
            Vector3 c = Screw(1);
            // 0.01 from the screw is beyond the stamp distance of about 0.006, and 0.004 is within
            // it.
            PutWrench(c + new Vector3(0, 0, 0.01f));
            Assert.Equal(FlatTyreWrench.State.ChangePos, Wrench.CurrentState);
            PutWrench(c + new Vector3(0, 0, 0.004f));
            Assert.Equal(FlatTyreWrench.State.Rotate, Wrench.CurrentState);

            // OpenedNut skips the turning so the nut can be dragged back by hand.
            Wrench.OpenedNut(Nut(1));
            Play.Do("wait 1");
            // Dropped 0.01 away, the nut goes to the box and is hidden. Dropped 0.004 away, it
            // sits on the screw.
            DragNut(1, c + new Vector3(0, 0.01f, 0));
            Play.Do("wait 1");
            Assert.Equal(FlatTureNut.State.InBox, Nut(1).CurrentState);
            Assert.False(Nut(1).MyGameObject.activeSelf);
            DragNut(1, c + new Vector3(0, 0.004f, 0));
            Assert.Equal(FlatTureNut.State.OnScrew, Nut(1).CurrentState);
            // Unity's Vector3 == compares within a small tolerance, so the snapped position passes
            // even with float rounding.
            Assert.True(c == Nut(1).MyTransfrom.position);

            // The flat tyre goes within three times the distance.
            Ft.EndOpeningNuts();
            Play.Do("wait 1");
            Vector3 place = Ft.FlatTyrePos.position;
            Play.Do("mouse FlatTyre down 0 0.15 0");
            Play.Do("mouse FlatTyre drag " + Xyz(place + new Vector3(0, 0, 0.025f)));
            Play.Do("mouse FlatTyre up " + Xyz(place + new Vector3(0, 0, 0.025f)));
            Assert.Equal(S.DropFlatTyre, Ft.CurrentState);
            Play.Do("mouse FlatTyre down 0 0.15 0");
            Play.Do("mouse FlatTyre drag " + Xyz(place + new Vector3(0, 0, 0.015f)));
            Assert.Equal(S.UseNewTire, Ft.CurrentState);
        }

        [Fact]
        public void EachStateHasItsCamera()
        {
            FlatTyreCameraManager cm = Ft.MyCameraManager;
            // Camera pose 0 is where the scene starts, and pose 1 is where the camera rests three
            // seconds later, before any step.
            Assert.True(cm.CamPoses[0].Pos == cm.MyTransform.position);
            Play.Do("wait 3");
            Assert.True(cm.CamPoses[1].Pos == cm.MyTransform.position);
            // Each step is called directly and paired with the pose it must end on. Several steps
            // share pose 3, so staying in place is checked too.
            var steps = new (Action step, int camera)[]
            {
                (Ft.JackUse, 2), (Ft.JackUpAndCarUp, 3), (Ft.EndOpeningNuts, 3), (Ft.FlatTyreInPos, 3),
                (Ft.NewTireOnLent, 3), (Ft.EndNutsClosing, 2), (Ft.CarDowned, 4),
            };
            foreach (var s in steps)
            {
                s.step();
                Play.Do("wait 2.5");
                // The step's method name is the failure message, and field of view is compared
                // with no decimal places.
                Assert.True(cm.CamPoses[s.camera].Pos == cm.MyTransform.position, s.step.Method.Name);
                Assert.Equal(cm.CamPoses[s.camera].FieldOfView, cm.MyCamera.fieldOfView, 0);
            }
        }

        [Fact]
        public void FourthNutEndsEachNutPhase()
        {
            At(Ft.JackUpAndCarUp);
            // Three opened nuts leave the game in UseWrench. The fourth moves it to DropFlatTyre
            // and switches every nut to Closing.
            for (int i = 1; i <= 3; i++)
            {
                Wrench.OpenedNut(Nut(i));
            }
            Play.Do("wait 1");
            Assert.Equal(S.UseWrench, Ft.CurrentState);
            Wrench.OpenedNut(Nut(4));
            Play.Do("wait 1");
            Assert.Equal(S.DropFlatTyre, Ft.CurrentState);
            Assert.All(Ft.MyNuts, n => Assert.Equal(FlatTureNut.OpenClose.Closing, n.CurrentType));

            Ft.NewTireOnLent();
            for (int i = 1; i <= 3; i++)
            {
                // Three closed nuts leave the game placing nuts. The fourth moves it to lowering
                // the car and puts the jack in JackDown.
                Nut(i).HardnessValue = 0.9f;
                Wrench.ClosedNut(Nut(i));
            }
            Assert.Equal(S.PickUpNutAndPutPosWithAchar, Ft.CurrentState);
            Nut(4).HardnessValue = 0.95f;
            Wrench.ClosedNut(Nut(4));
            Assert.Equal(S.UseJackToDownedCar, Ft.CurrentState);
            Assert.Equal(FlatTyreMiniGame.State.JackDown, Ft.MyJack.CurrentState);
        }

        [Fact]
        public void HintsComeAfterIdleTimeAndGoOnSelect()
        {
            GameObject finger = Ft.MyFingers[0].MyGameObject;
            // The first finger is hidden at 2.5 seconds and shown by 3.5, so it appears between
            // the two. Pressing the jack hides it, and it does not return while the jack is held.
            Play.Do("wait 2.5");
            Assert.False(finger.activeSelf);
            Play.Do("wait 1");
            Assert.True(finger.activeSelf);
            Play.Do("mouse JackFake down 0 0 2.5");
            Assert.False(finger.activeSelf);
            Play.Do("wait 4");
            Assert.False(finger.activeSelf);
            // Once the jack is placed, the jack hint with its up arrow appears within 3.5 seconds,
            // and pressing the pad hides it.
            Play.Do("mouse JackFake drag 0 0 0.8");
            Play.Do("wait 3.5");
            Assert.True(Ft.MyJackHint.MyGameObject.activeSelf);
            Assert.True(Ft.MyJackHint.UpArrow.activeSelf);
            Play.Do("mouse JackPad down " + Pad(0));
            Assert.False(Ft.MyJackHint.MyGameObject.activeSelf);
        }

        [Fact]
        public void JackMovesOnlyTheWayItsStepNeeds()
        {
            Animator animator = Ft.MyJack.MyAnimator;
            At(Ft.JackUse);
            // In the raising step a turn from 180 to 90 goes the lowering way: the speed stays 0
            // and the state does not move.
            Turn("JackPad", Pad, 180, 90);
            Play.Do("wait 4");
            Assert.Equal(0f, animator.GetFloat("Speed"));
            Play.Do("mouse JackPad down " + Pad(0));
            Play.Do("mouse JackPad drag " + Pad(90));
            // Speed is 0.3 only while the raising way is dragged. It drops back to 0 on release,
            // before the car is up, so the game stays in UseJack.
            Assert.Equal(0.3f, animator.GetFloat("Speed"));
            Play.Do("mouse JackPad up " + Pad(90));
            Assert.Equal(0f, animator.GetFloat("Speed"));
            Assert.Equal(S.UseJack, Ft.CurrentState);

            Ft.EndNutsClosing();
            // In the lowering step 0 to 90 does nothing, while 180 to 90 gives speed -0.3 and
            // reaches EndMiniGame within one second.
            Turn("JackPad", Pad, 0, 90);
            Play.Do("wait 4");
            Assert.Equal(S.UseJackToDownedCar, Ft.CurrentState);
            Play.Do("mouse JackPad down " + Pad(180));
            Play.Do("mouse JackPad drag " + Pad(90));
            Assert.Equal(-0.3f, animator.GetFloat("Speed"));
            Play.Do("wait 1");
            Assert.Equal(S.EndMiniGame, Ft.CurrentState);
        }
    }
}
