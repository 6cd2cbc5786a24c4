/*
 * Fills in the name and rounded health of the chosen car from the player's garage, or blanks both
 * texts when the number is out of range.
 */
using UnityEngine;
using UnityEngine.UI;

// The car chooser of the menu: details of the player's car number _SelectedCarNumeber.
public class SelectCarPanel : MonoBehaviour
{
    public int _SelectedCarNumeber;
    public Text NameText;
    public Text HealthText;

    public void RefreshDetailCar()
    {
        var cars = PlayerInformation.Instance.PlayerCar;
        // Guards against a stale number, for example after a car has been removed and the list is
        // shorter.
        if (_SelectedCarNumeber < 0 || _SelectedCarNumeber >= cars.Count)
        {
            NameText.text = string.Empty;
            HealthText.text = string.Empty;
            return;
        }
        DataBase.CarItem car = cars[_SelectedCarNumeber];
        NameText.text = car.FarsiName;
        // Mathf.RoundToInt rounds halves to even, so a health of 72.5 shows as 72.
        HealthText.text = Mathf.RoundToInt(car.Health).ToString();
    }
}
