using UnityEngine;

// Lays skid marks where the car is, reusing its marks in turn.
public class TireTrail : MonoBehaviour
{
    public Transform[] Trails = new Transform[0];
    private int _next;

    public void MakeTireTrail()
    {
        Transform t = Trails[_next];
        _next = (_next + 1) % Trails.Length;
        t.position = CarControler.Instance.CarTransform.position;
        t.gameObject.SetActive(true);
    }
}
