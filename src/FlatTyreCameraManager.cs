/*
 * Stores a list of named camera poses (position, rotation, field of view) captured in the editor,
 * and glides the camera between them at runtime. ChangeCamera sets the target index, and Update
 * blends from the current pose to it; when it arrives, the target becomes the current pose. Start
 * snaps to the pose at currntInt, which is 0 unless set otherwise, so the list must not be empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlatTyreCameraManager : MonoBehaviour
{

    [System.Serializable]
    public class CamPos
    {
        public string Name;
        public Vector3 Pos;
        public Quaternion Rot;
        public float FieldOfView;
    }
    public Transform MyTransform;
    public Camera MyCamera;
    public List<CamPos> CamPoses;
    public int EditModeNumber;
    public float Speed;
    private float _t;
    private bool _lerping;
    private int currntInt;
    private int nextInt;

    [ContextMenu("Capture")]
    public void Capture()
    {
        // Appends the camera's present pose, named by its 1-based position in the list.
        CamPoses.Add(new CamPos { Name = (CamPoses.Count + 1).ToString(), Pos = MyTransform.position, Rot = MyTransform.rotation, FieldOfView = MyCamera.fieldOfView });
    }

    [ContextMenu("AgainCapture")]
    public void AgainCapture()
    {
        // Rewrites the entry at EditModeNumber in place and keeps its name. An index past the end
        // does nothing.
        if (EditModeNumber < CamPoses.Count)
            CamPoses[EditModeNumber] = new CamPos { Name = CamPoses[EditModeNumber].Name, Pos = MyTransform.position, Rot = MyTransform.rotation, FieldOfView = MyCamera.fieldOfView };
    }

    [ContextMenu("Clear")]
    public void Clear()
    {
        CamPoses.Clear();
    }

    private void Start()
    {
        // Jumps with no blend to the starting pose.
        MyTransform.position = CamPoses[currntInt].Pos;
        MyTransform.rotation = CamPoses[currntInt].Rot;
        MyCamera.fieldOfView = CamPoses[currntInt].FieldOfView;
    }

    private void Update()
    {
        if (_lerping)
        {
            _t += Time.deltaTime;
            // The blend lasts Speed times the distance in seconds: Speed 0.5 over 4 units takes 2
            // s. If two poses share a position, the divisor is 0, the fraction becomes infinite
            // and Lerp clamps it to 1, so the camera jumps.
            MyTransform.position = Vector3.Lerp(CamPoses[currntInt].Pos, CamPoses[nextInt].Pos, _t / (Speed * Vector3.Distance(CamPoses[currntInt].Pos, CamPoses[nextInt].Pos)));
            MyTransform.rotation = Quaternion.Lerp(CamPoses[currntInt].Rot, CamPoses[nextInt].Rot, _t / (Speed * Vector3.Distance(CamPoses[currntInt].Pos, CamPoses[nextInt].Pos)));
            MyCamera.fieldOfView = Mathf.Lerp(CamPoses[currntInt].FieldOfView, CamPoses[nextInt].FieldOfView, _t / (Speed * Vector3.Distance(CamPoses[currntInt].Pos, CamPoses[nextInt].Pos)));
            // Rotation is compared with Unity's approximate quaternion equality, and field of view
            // within 1 degree. Position has to reach the target, which the clamped Lerp does once
            // the fraction hits 1.
            if (MyTransform.position == CamPoses[nextInt].Pos && MyTransform.rotation == CamPoses[nextInt].Rot && Mathf.Abs(MyCamera.fieldOfView - CamPoses[nextInt].FieldOfView) < 1)
            {
                currntInt = nextInt;
                _lerping = false;
                _t = 0;
            }
        }
    }

    public void ChangeCamera(int n)
    {
        // The blend starts from CamPoses[currntInt], not from where the camera is now, so a change
        // during a blend restarts from the last finished pose.
        nextInt = n;
        _t = 0;
        _lerping = true;
    }

}
