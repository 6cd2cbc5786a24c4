using UnityEngine;

// Shows the ambulance alarm on the ambulance's lane while it is on the road.
public class AlarmSystem : MonoBehaviour
{
    public Transform AlarmTransform;
    private Transform _target;
    private Ambulance _ambulance;

    public void GiveAlarmRoad(Transform t, Ambulance a)
    {
        _target = t;
        _ambulance = a;
        AlarmTransform.gameObject.SetActive(true);
    }

    void Update()
    {
        if (_ambulance == null) return;
        if (!_ambulance.Active)
        {
            _ambulance = null;
            AlarmTransform.gameObject.SetActive(false);
            return;
        }
        Vector3 p = AlarmTransform.position;
        p.x = _target.position.x;
        AlarmTransform.position = p;
    }
}
