/*
 * Takes n off the match car's tire value, stopping at zero, so 3 minus 5 gives 0.
 */
using UnityEngine;

// Wears the match car's consumables.
public class CarConsumer : MonoBehaviour
{
    public void UseTire(int n)
    {
        DataBase.CarItem car = MainManager.Instance.CurrentMacth.Car;
        car.TireValue = System.Math.Max(0f, car.TireValue - n);
    }
}
