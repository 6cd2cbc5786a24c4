// An obstacle car that, while active, makes the road ask for an alarm and holds passengers' exit requests.
public class Ambulance : ObstacleCar
{
}
