using UnityEngine;

// Fills the road ahead of the car: one object from a random maker on a random lane every MakeGap units.
public class EnvironmentManager : MonoBehaviour
{
    public LineManager MyLineManager;
    public Maker[] MyMakers = new Maker[0];
    public float MakeGap = 20f;
    public float MakeAhead = 100f;

    private bool _started;
    private float _nextZ;

    public void CheckPlayerPos(Transform car)
    {
        if (!_started)
        {
            _started = true;
            _nextZ = car.position.z + MakeGap;
        }
        while (MyMakers.Length > 0 && _nextZ <= car.position.z + MakeAhead)
        {
            Maker m = MyMakers[Random.Range(0, MyMakers.Length)];
            EnvironmentObject o = m.PutEnvironmentObject(Random.Range(0, MyLineManager.MyLine.Length), _nextZ);
            if (o != null) EnvironmentAdmin.Instance.AddObject(o);
            _nextZ += MakeGap;
        }
    }
}
