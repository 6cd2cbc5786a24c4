/// <summary>
/// The car's states; DriverController shows the driver on foot only while the state is DriverOut.
/// </summary>
public enum CarState
{
    NoDriverInCar,
    Starting,
    Idle,
    Braking,
    SpeedUp,
    DriverOut,
    PassengerWithShipmentWaiting
}
