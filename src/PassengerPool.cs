// A Pool whose prefabs are passengers.
public class PassengerPool : Pool
{
}
