/*
 * Builds the flat-tyre mini-game scene in code, then wires every piece into one FlatTire
 * component. The camera gets a manager and a list of poses, and the canvas holds the box UI. The
 * scene also creates the object that takes the nuts, with its in and out marks, four screw and nut
 * pairs linked both ways, and the flat and new tyres. The jack comes with a fake copy and
 * FtJackClip, which drives its animation. The wrench, a tutorial finger and a jack hint complete
 * the set. FlatTire is created last, so each reference it gets already exists. FtObject makes each
 * named object through Game.Obj and sets its local position. That position is the world position
 * when there is no parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    public static partial class Builders
    {
        // The tyre mini-game seen from the car's left side: the camera looks along +x at the wheel plane x = 0,
        // where every tool is dragged (y up, z along the car). Hub at (0, 0.5, 0), screws 0.2 around it.
        public static void FlatTyre()
        {
            // Turning 90° about y swings the camera's forward from +z to +x, so every pose that
            // uses this rotation faces the wheel plane.
            Quaternion side = Quaternion.Euler(0, 90, 0);

            // The camera starts exactly where the first pose puts it.
            GameObject camera = FtObject("FlatTyreCamera", null, new Vector3(-12, 1, 0));
            Camera cam = camera.AddComponent<Camera>();
            FlatTyreCameraManager cameraManager = Game.Add<FlatTyreCameraManager>(camera);
            cameraManager.MyTransform = camera.transform;
            cameraManager.MyCamera = cam;
            cameraManager.Speed = 0.25f;
            // The poses step in along x (-12, -8, -6, -5) and then return to the start with a
            // narrower 50° view. The second pose is level with FlatTyrePos (y 0.5, z 1.5), and the
            // fourth is level with the hub (y 0.5, z 0).
            cameraManager.CamPoses = new List<FlatTyreCameraManager.CamPos>
            {
                new FlatTyreCameraManager.CamPos { Pos = new Vector3(-12, 1, 0), Rot = side, FieldOfView = 60 },
                new FlatTyreCameraManager.CamPos { Pos = new Vector3(-8, 0.5f, 1.5f), Rot = side, FieldOfView = 60 },
                new FlatTyreCameraManager.CamPos { Pos = new Vector3(-6, 0.5f, 1), Rot = side, FieldOfView = 60 },
                new FlatTyreCameraManager.CamPos { Pos = new Vector3(-5, 0.5f, 0), Rot = side, FieldOfView = 60 },
                new FlatTyreCameraManager.CamPos { Pos = new Vector3(-12, 1, 0), Rot = side, FieldOfView = 50 },
            };

            // The canvas is made with the plain constructor rather than FtObject, so no position
            // is set on it. Its 1080 × 1920 size is a portrait frame.
            GameObject canvas = new GameObject("Canvas");
            RectTransform canvasRect = canvas.AddComponent<RectTransform>();
            canvasRect.sizeDelta = new Vector2(1080, 1920);
            // The box is a child of the canvas, and the arrow below is a child of the box.
            GameObject box = FtObject("FlatTyreBox", canvas, new Vector3());
            FlatTyreBox flatTyreBox = Game.Add<FlatTyreBox>(box);
            flatTyreBox.MyRectTransform = box.AddComponent<RectTransform>();
            flatTyreBox.MyAnimator = box.AddComponent<Animator>();
            GameObject boxArrow = FtObject("BoxArrow", box, new Vector3());
            flatTyreBox.ButtonArrowRectTransform = boxArrow.AddComponent<RectTransform>();

            // Only this object's position is used afterwards. The flat tyre copies it once, at
            // creation.
            GameObject lent = FtObject("Lent", null, new Vector3(0, 0.5f, 0));

            // The box the nuts fly into: out of sight below, moving in beside the wheel.
            GameObject ghotiIn = FtObject("GhotiIn", null, new Vector3(0, 0, -0.8f));
            // The Ghoti object starts at the out mark, and both marks are passed on as transforms
            // the component can move between.
            GameObject ghotiOut = FtObject("GhotiOut", null, new Vector3(0, -1, -2));
            GameObject ghotiObject = FtObject("Ghoti", null, ghotiOut.transform.position);
            Ghoti ghoti = Game.Add<Ghoti>(ghotiObject);
            ghoti.MyTransform = ghotiObject.transform;
            ghoti.Position = ghotiIn.transform;
            ghoti.OutPosition = ghotiOut.transform;
            // The head sits 0.2 above the Ghoti object's origin.
            ghoti.HeadTransform = FtObject("GhotiHead", ghotiObject, new Vector3(0, 0.2f, 0)).transform;
            ghoti.ui = Game.Add<UiObject>(ghotiObject);
            ghoti.MyAnimator = ghotiObject.AddComponent<Animator>();

            // Four screws with their nuts on, tight. A nut's touch collider stays active (its own child) while the
            // model is hidden in the box.
            Vector3[] studs = { new Vector3(0, 0.7f, 0), new Vector3(0, 0.5f, 0.2f), new Vector3(0, 0.3f, 0), new Vector3(0, 0.5f, -0.2f) };
            // Both arrays follow the order of studs, so nuts[i] belongs to screws[i]. The studs
            // run top, +z, bottom, -z, going round the hub.
            FlatTyreScrew[] screws = new FlatTyreScrew[4];
            FlatTureNut[] nuts = new FlatTureNut[4];
            for (int i = 0; i < 4; i++)
            {
                // Names are 1-based: Screw1 to Screw4.
                GameObject screwObject = FtObject("Screw" + (i + 1), null, studs[i]);
                FlatTyreScrew screw = Game.Add<FlatTyreScrew>(screwObject);
                screw.MyTransform = screwObject.transform;

                // The nut is a top-level object at the same point as its screw, not a child of it,
                // so it can move away without carrying the screw along.
                GameObject nutObject = FtObject("Nut" + (i + 1), null, studs[i]);
                FlatTureNut nut = Game.Add<FlatTureNut>(nutObject);
                nut.MyTransfrom = nutObject.transform;
                nut.MyGameObject = FtObject("Nut" + (i + 1) + "Model", nutObject, new Vector3());
                GameObject nutUi = FtObject("Nut" + (i + 1) + "Ui", nutObject, new Vector3());
                nut.Ui = Game.Add<UiObject>(nutUi);
                nut.UiObjectGameObejct = nutUi.transform;
                // The nut starts at 1, the tight end of HardnessRotateCurve.
                nut.HardnessValue = 1;
                // The link is set in both directions, nut to screw here and screw to nut below, so
                // either side can reach the other.
                nut.MyScrew = screw;
                // Both scales are 1, so the nut keeps its size inside and outside the box.
                nut.ScaleInGhoti = new Vector3(1, 1, 1);
                nut.ScaleOutGhoti = new Vector3(1, 1, 1);
                screw.MyNut = nut;
                screws[i] = screw;
                nuts[i] = nut;
            }

            // The position is copied from the hub mark once; moving that mark later does not move
            // the tyre.
            GameObject flatTyreObject = FtObject("FlatTyre", null, lent.transform.position);
            FlatTireObejct flatTyre = Game.Add<FlatTireObejct>(flatTyreObject);
            flatTyre.MyTransform = flatTyreObject.transform;
            flatTyre.MyGameObejct = flatTyreObject;
            flatTyre.ZirPanchar = FtObject("ZirPanchar", flatTyreObject, new Vector3()).transform;
            flatTyre.Value = 1;
            flatTyre.Ui = Game.Add<UiObject>(flatTyreObject);
            // The mark is inactive and is used only for its transform, which FlatTire receives. It
            // sits 1.5 along +z, mirroring the new tyre's -1.5.
            GameObject flatTyrePos = FtObject("FlatTyrePos", null, new Vector3(0, 0.5f, 1.5f));
            flatTyrePos.SetActive(false);

            GameObject newTireObject = FtObject("NewTire", null, new Vector3(0, 0.5f, -1.5f));
            NewTire newTire = Game.Add<NewTire>(newTireObject);
            newTire.Ui = Game.Add<UiObject>(newTireObject);
            newTire.MyTransform = newTireObject.transform;
            // The new tyre stays hidden until the game shows it.
            newTireObject.SetActive(false);

            // The jack under the car: its crank pad, and the rod (the rotator) that the pad turns.
            GameObject jackObject = FtObject("Jack", null, new Vector3(0, 0, 0.8f));
            // The jack's Animator is added here on the same object that gets FtJackClip, because
            // FtJackClip reads it with GetComponent every frame.
            FlatTyreMiniGame jack = Game.Add<FlatTyreMiniGame>(jackObject);
            jack.MyAnimator = jackObject.AddComponent<Animator>();
            jack.MyTransform = jackObject.transform;
            // All four jack children start inactive. The pad sits at local (0, 0.5, 0.5), which
            // with the jack at z 0.8 puts it at world (0, 0.5, 1.3).
            jack.PosBoxObject = FtObject("JackPosBox", jackObject, new Vector3(), false);
            jack.TouchPad = FtObject("JackPad", jackObject, new Vector3(0, 0.5f, 0.5f), false);
            jack.ktc = Game.Add<JackTouchPad>(jack.TouchPad);
            jack.BaseObject = FtObject("JackBase", jackObject, new Vector3(), false);
            jack.MileObject = FtObject("JackMile", jackObject, new Vector3(), false);
            // The rotator is the rod object's own transform, so turning it turns that rod.
            jack.RotatorTransform = jack.MileObject.transform;
            // FtJackClip needs the Animator added above, and it reads that animator's "Speed"
            // float.
            jackObject.AddComponent<FtJackClip>();

            // The fake jack waits hidden at z 2.5 with its own Rigidbody.
            GameObject jackFakeObject = FtObject("JackFake", null, new Vector3(0, 0, 2.5f));
            FlatTyreJackModel jackFake = Game.Add<FlatTyreJackModel>(jackFakeObject);
            jackFake.Ui = Game.Add<UiObject>(jackFakeObject);
            jackFake.MyTransfrom = jackFakeObject.transform;
            jackFake.MyGameObject = jackFakeObject;
            jackFake.MyRigidbody = jackFakeObject.AddComponent<Rigidbody>();
            jackFakeObject.SetActive(false);

            // The wrench turns around its pivot, which sits on the nut it is put on.
            GameObject wrenchObject = FtObject("Wrench", null, new Vector3(0, 0, -1));
            FlatTyreWrench wrench = Game.Add<FlatTyreWrench>(wrenchObject);
            // The wrench is built hidden at (0, 0, -1), with Switch already on.
            wrench.Switch = true;
            wrench.MyTransform = wrenchObject.transform;
            // All three wrench children start at the wrench's origin.
            wrench.AcharTransform = FtObject("Achar", wrenchObject, new Vector3()).transform;
            wrench.PivotTransform = FtObject("WrenchPivot", wrenchObject, new Vector3()).transform;
            wrench.RotatorTransform = FtObject("WrenchRotator", wrenchObject, new Vector3()).transform;
            wrench.MyGameObject = wrenchObject;
            wrench.Ui = Game.Add<UiObject>(wrenchObject);
            wrenchObject.SetActive(false);

            // The finger starts inactive.
            GameObject fingerObject = FtObject("TutFinger", null, new Vector3(), false);
            TutFinger finger = Game.Add<TutFinger>(fingerObject);
            finger.MyGameObject = fingerObject;
            finger.MyTransform = fingerObject.transform;

            // The arrows are active children, but they stay hidden while their inactive parent is.
            GameObject jackHintObject = FtObject("JackHint", null, new Vector3(), false);
            JackHint jackHint = Game.Add<JackHint>(jackHintObject);
            jackHint.MyGameObject = jackHintObject;
            jackHint.UpArrow = FtObject("UpArrow", jackHintObject, new Vector3());
            jackHint.DownArrow = FtObject("DownArrow", jackHintObject, new Vector3());

            // The controller object is built after all the parts, so each field below can be
            // filled at once.
            GameObject game = new GameObject("FlatTire");
            FlatTire flatTire = Game.Add<FlatTire>(game);
            // The controller gets a single camera.
            flatTire.MyCameras = new Camera[] { cam };
            // Both camera-manager fields point at the same component.
            flatTire.CameraManage = cameraManager;
            flatTire.MyCameraManager = cameraManager;
            flatTire.MyNuts = nuts;
            // Loose nuts turn faster: a step's weight runs from 1 on a tight nut to 2 on a loose one.
            flatTire.HardnessRotateCurve = new AnimationCurve(new Keyframe(0, 2), new Keyframe(1, 1));
            flatTire.MaxFullRotate = 360;
            flatTire.MyScrews = screws;
            flatTire.MyFingers = new TutFinger[] { finger };
            flatTire.MyGhoti = ghoti;
            flatTire.MyJack = jack;
            flatTire.MyJackFake = jackFake;
            flatTire.MyJackHint = jackHint;
            flatTire.MyLent = lent.transform;
            flatTire.MyWrench = wrench;
            flatTire.FlatTireBad = flatTyre;
            flatTire.MyNewTire = newTire;
            flatTire.FlatTyrePos = flatTyrePos.transform;
            flatTire.CanvasRect = canvasRect;
        }

        /// <summary>
        /// The active flag defaults to true. With a null parent, the local position is also the
        /// world position.
        /// </summary>
        private static GameObject FtObject(string name, GameObject parent, Vector3 localPosition, bool active = true)
        {
            GameObject go = Game.Obj(name, parent, active);
            go.transform.localPosition = localPosition;
            return go;
        }

        // Plays the jack's clip as the animator would: one second long at speed 1, run at the "Speed" parameter the
        // crank sets; reaching its end raises the clip's event JackUped, coming back to its start raises JackDowned.
        private class FtJackClip : MonoBehaviour
        {
            /// <summary>
            /// This is the clip's time, clamped to 0..1. It starts at 0, the jack's lowest point.
            /// </summary>
            private float _time;

            private void Update()
            {
                Animator animator = GetComponent<Animator>();
                float was = _time;
                // The step is Speed × animator.speed × deltaTime, so a negative Speed runs the
                // clip back. For example, at Speed 1, animator speed 1 and 60 fps, each frame adds
                // 1/60, and 1 is reached after 60 frames, about one second.
                _time = Math.Max(0, Math.Min(1, _time + animator.GetFloat("Speed") * animator.speed * Time.deltaTime));
                // The event fires only on the frame that crosses the end. Resting at 1 does not
                // repeat it.
                if (was < 1 && _time >= 1)
                {
                    Host.SendMessage(gameObject, "JackUped");
                }
                // The test needs was > 0, so a negative Speed at the very start, with time already
                // 0, raises nothing.
                if (was > 0 && _time <= 0)
                {
                    Host.SendMessage(gameObject, "JackDowned");
                }
            }
        }
    }
}
