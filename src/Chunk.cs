using UnityEngine;

// A piece of road; a crossroad chunk holds the cars that cross it.
public class Chunk : MonoBehaviour
{
    public ChunkType MyType;
    public ObstacleCar[] Cars = new ObstacleCar[0];

    public void DeactiveCars()
    {
        for (int i = 0; i < Cars.Length; i++)
        {
            Cars[i].Deactive();
        }
    }
}
