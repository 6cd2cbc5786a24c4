using UnityEngine;

// The information panel about a thing met on the road, hidden after ShowTime seconds. Panels is
// indexed by EOIType.
public class ShowInformationThings : MonoBehaviour
{
    public enum EOIType
    {
        Ambulance,
        Beggar,
        JumpRoad,
        Police
    }

    public GameObject[] Panels;
    public float ShowTime = 3;
    private float _hideTime;

    public void Active(EOIType type)
    {
        for (int i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(i == (int)type);
        }
        _hideTime = Time.time + ShowTime;
    }

    void Update()
    {
        if (_hideTime > 0 && Time.time >= _hideTime)
        {
            _hideTime = 0;
            for (int i = 0; i < Panels.Length; i++)
            {
                Panels[i].SetActive(false);
            }
        }
    }
}
