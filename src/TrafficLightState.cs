/// <summary>
/// A traffic light's states in order Green, Yellow, Red; Green is 0.
/// </summary>
public enum TrafficLightState
{
    Green,
    Yellow,
    Red
}
