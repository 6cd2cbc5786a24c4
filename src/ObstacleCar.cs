using UnityEngine;

// A car driving ahead in its lane; a horn makes it hurry.
public class ObstacleCar : Obstacle
{
    public float Speed;
    public float HurrySpeed;
    private bool _hurry;

    public override void Activate(int lineNumber, float z, LineManager lineManager)
    {
        _hurry = false;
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
    }
}
