using UnityEngine;

// Sits on a car's model prefab; its power rating feeds the store details (DataBase.CalcuteCarDetail).
public class CarModel : MonoBehaviour
{
    public float RangePower;
}
