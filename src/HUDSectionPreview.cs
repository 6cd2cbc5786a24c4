using UnityEngine;

// Shows the traffic board of the section being entered for ShowTime seconds. Boards is indexed
// by TrafficBoardType.
public class HUDSectionPreview : MonoBehaviour
{
    public GameObject[] Boards;
    public float ShowTime = 3;
    private float _hideTime;

    public void ShowTrafficBoard(TrafficBoardType type)
    {
        for (int i = 0; i < Boards.Length; i++)
        {
            Boards[i].SetActive(i == (int)type);
        }
        _hideTime = Time.time + ShowTime;
    }

    void Update()
    {
        if (_hideTime > 0 && Time.time >= _hideTime)
        {
            _hideTime = 0;
            for (int i = 0; i < Boards.Length; i++)
            {
                Boards[i].SetActive(false);
            }
        }
    }
}
