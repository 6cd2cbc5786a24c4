/*
 * A pedestrian obstacle that paces sideways between the LineManager's lanes and flees when the car
 * scares it. PasserPool builds it and calls SetModel once. Activate places it at the first lane
 * and starts a walk. Update lerps ModelTransfrom's x toward _targetPos and picks the next move on
 * arrival. GoNextLine and GoPreviusLine turn back at the ends of the lane array, and Danger,
 * called from PasserTriggerManage, sends it running 6 units away at double speed.
 */
using UnityEngine;

public class Passer : Obstacle
{
    public PasserModel MyModel;
    public Transform ParentOfModel;
    public Transform ModelTransfrom;
    public Transform ObjectTransform;
    public Transform LoockAter;
    public PassengerType MyType;
    public PasserTriggerManage MyChecker;

    public int CurrentLine;
    public int NextLine;
    public int TargetLine;
    /// <summary>
    /// Subtracted from every lane X to get the walking position.
    /// </summary>
    public float DistanceToCenter;
    public float GeneralSpeed;
    public float WalkSpeed;
    public float WalkTime;

    /// <summary>
    /// 1 while wandering and 2 after Danger. It shortens the walk time and, while not 1, stops new
    /// moves when the walker arrives.
    /// </summary>
    public float DangerSpeed = 1f;


    /// <summary>
    /// Instantiates the model for this type under ParentOfModel and takes its animator; if DataBase
    /// returns null, MyModel stays as it was.
    /// </summary>
    public void SetModel(PassengerType type)
    {
        MyType = type;
        PasserModel s = DataBase.Instance.GetPasserModel(MyType);
        if (s != null)
        {
            MyModel = Instantiate(s);
            MyModel.MyTransform.parent = ParentOfModel;
            MyModel.MyTransform.localPosition = new Vector3(0f, 0f, 0f);
            MyAnimator = MyModel.MyAnimator;
        }
    }

    public override void Activate(int lineNumber, float z, LineManager linemanager)
    {
        MyModel.SetMaterialMesh();

        t = 0f;
        CurrentLine = 0;
        TargetLine = 0;
        _changeLine = false;
        Vector3 s = ModelTransfrom.position;
        // Lane placement happens only when a line manager is already assigned before
        // base.Activate.
        if (MyLineManager)
        {
            s.x = MyLineManager.MyLine[0].X - DistanceToCenter;
            GoNextLine();
        }
        ModelTransfrom.position = s;

        MyChecker.MyCollier.enabled = true;
        base.Activate(lineNumber, z, linemanager);


        // GoNextLine may already have run above; the second call restarts the walk to the same
        // lane from the current position.
        GoNextLine();
    }
    /// <summary>
    /// Resumes normal wandering after a scare: re-enables the trigger, resets the speed and steps
    /// to the next lane after 0.5 s.
    /// </summary>
    void ActiveColider()
    {
        MyChecker.MyCollier.enabled = true;
        DangerSpeed = 1f;
        Invoke("GoNextLine", 0.5f);
    }

    bool _changeLine = false;
    private float _startPos;
    private float _targetPos;
    float t = 0f;
    private void Update()
    {
        LoockAter.LookAt(CoreManager.Instance.MyCameraSystem.CameraTransfrom);

        MyAnimator.speed = GeneralSpeed;
        if (_changeLine)
        {
            t += Time.deltaTime;
            Vector3 v = ModelTransfrom.position;
            // Walk duration is WalkTime / GeneralSpeed / DangerSpeed; with WalkTime 2,
            // GeneralSpeed 1 and DangerSpeed 2, the run lasts 1 s.
            v.x = Mathf.Lerp(_startPos, _targetPos, t / (WalkTime / GeneralSpeed / DangerSpeed));

            ModelTransfrom.position = v;
            MyAnimator.SetBool("Walk", true);

            if (Mathf.Abs(ModelTransfrom.position.x - _targetPos) < 0.1f)
            {
                // After a scare run the walker stops and stays put.
                if (DangerSpeed != 1f)
                {
                    MyAnimator.SetBool("Walk", false);
                    _changeLine = false;
                    CurrentLine = TargetLine;
                }
                else
                {
                    MyAnimator.SetBool("Walk", false);
                    _changeLine = false;
                    CurrentLine = TargetLine;
                    // Each Random.value is a fresh draw. One time in five a random move follows:
                    // 30% next, 42% previous, 28% next after a 0.5 to 3 s pause. Otherwise it
                    // keeps going the way it faces.
                    if (Random.value > 0.8f)
                    {
                        if (Random.value < 0.3f) GoNextLine();
                        else if (Random.value < 0.6f) GoPreviusLine();
                        else Invoke("GoNextLine", Random.Range(0.5f, 3f));
                    }
                    else if (ObjectTransform.localScale.x > 0f) GoNextLine();
                    else GoPreviusLine();
                }
            }

        }

        // Arrow keys step the walker by hand, only in debug builds.
        if (Debug.isDebugBuild)
        {
            if (Input.GetKeyDown(KeyCode.RightArrow)) GoNextLine();
            if (Input.GetKeyDown(KeyCode.LeftArrow)) GoPreviusLine();
        }
    }

    /// <summary>
    /// Takes one step toward lane n; nothing happens when it is already there.
    /// </summary>
    public void GoToLine(int n)
    {
        NextLine = n;

        if (CurrentLine < NextLine)
        {
            GoNextLine();
        }
        else if (CurrentLine > NextLine)
        {
            GoPreviusLine();
        }
    }

    public void GoNextLine()
    {
        // Checks and steps from CurrentLine, so a walk already heading on keeps its target.
        if (CurrentLine < MyLineManager.MyLine.Length - 1)
        {
            t = 0f;
            TargetLine = CurrentLine + 1;
            _changeLine = true;
            _startPos = ModelTransfrom.position.x;
            if (TargetLine < MyLineManager.MyLine.Length) _targetPos = MyLineManager.MyLine[TargetLine].X - DistanceToCenter;
            ObjectTransform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            GoPreviusLine();
        }
    }

    /// <summary>
    /// Mirrors GoNextLine: it faces left and turns forward at lane 0.
    /// </summary>
    public void GoPreviusLine()
    {
        if (CurrentLine > 0)
        {
            t = 0f;
            TargetLine = CurrentLine - 1;
            _changeLine = true;
            _startPos = ModelTransfrom.position.x;
            if (TargetLine < MyLineManager.MyLine.Length) _targetPos = MyLineManager.MyLine[TargetLine].X - DistanceToCenter;
            ObjectTransform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            GoNextLine();
        }
    }

    internal void Danger()
    {
        LeagueRewards.Instance.AddValue(LeagueRewards.LeagueType.ScarePeapleAll);
        LeagueRewards.Instance.AddValue(LeagueRewards.LeagueType.ScarePeapleMatch);
        QuestManager.Instance.ScaredPeople(MyType);
        AudioManager.Instance.Play(new AudioManager.AudioPart() { Clip = MyModel.Voices, MaxWait = 1f, Name = "PasserVoice" }, false);
        DriverVoices.Instance.Play(DriverVoices.DriverDiloges.PasserCrash);
        // Faces away from the car: with the car to its right it faces -1 and runs 6 units left.
        if (CarControler.Instance.CarTransform.position.x > ParentOfModel.position.x) ObjectTransform.localScale = new Vector3(-1f, 1f, 1f);
        else ObjectTransform.localScale = new Vector3(1f, 1f, 1f);

        if (ObjectTransform.localScale.x > 0f) _targetPos = ModelTransfrom.position.x + 6f;
        else _targetPos = ModelTransfrom.position.x - 6f;

        t = 0f;
        // TargetLine 0 makes CurrentLine 0 on arrival, even though the position is 6 units from
        // the lane.
        TargetLine = 0;
        _changeLine = true;
        _startPos = ModelTransfrom.position.x;
        DangerSpeed = 2f;
        MyAnimator.SetTrigger("Run");
    }
}
