using System;
using UnityEngine;

// A car driving ahead in its lane; a horn makes it hurry. The taxi overtaking it close on a neighbouring lane is a
// near miss, once a car.
public class ObstacleCar : Obstacle
{
    public float Speed;
    public float HurrySpeed;
    public float NearMissGap = 4.5f;
    private bool _hurry;
    private bool _taxiBehind;
    private bool _nearMissed;

    public override void Activate(int lineNumber, float z, LineManager lineManager)
    {
        _hurry = false;
        _taxiBehind = false;
        _nearMissed = false;
        base.Activate(lineNumber, z, lineManager);
    }

    public void HurryUp(bool b)
    {
        _hurry = b;
    }

    protected void Update()
    {
        Vector3 p = MyTransform.position;
        p.z += (_hurry ? HurrySpeed : Speed) * Time.deltaTime;
        MyTransform.position = p;

        CarControler taxi = CarControler.Instance;
        Vector3 t = taxi.CarTransform.position;
        bool behind = t.z < p.z;
        float side = p.x - t.x;
        if (_taxiBehind && !behind && !_nearMissed && taxi.MyLineController.CurrentLine != LineNumber && Math.Abs(side) <= NearMissGap)
        {
            _nearMissed = true;
            // The popup shows on the taxi's side this car passed.
            CoreManager.Instance.Mooooiii(side > 0f);
        }
        _taxiBehind = behind;
    }
}
