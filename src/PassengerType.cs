// The scripts name no passenger type: they reach the values through casts, data and pools.
public enum PassengerType
{
}
