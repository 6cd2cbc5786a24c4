/*
 * Eases the lifetime of every trail renderer in MyAirTrails, but only on the Map scene. Lifetimes
 * move toward 0.5 seconds while Active and toward 0 otherwise; Activate and Deactive only flip the
 * flag.
 */
using UnityEngine;

public class AirTrailSystem : MonoBehaviour
{
    public bool Active;
    public TrailRenderer[] MyAirTrails;
    public void Activate()
    {
        Active = true;
    }

    public void Deactive()
    {
        Active = false;
    }

    // Update is called once per frame
    private void Update()
    {
        if (SceneLoader.Instance.CurrentScene == Scenes.Map)
        {
            if (Active)
            {
                for (int i = 0; i < MyAirTrails.Length; i++)
                {
                    // The lerp factor scales with frame time. At 60 fps, 4/60 moves each trail
                    // about 7% of the way per frame, while the 15 used below closes 25%, so trails
                    // fade much faster than they grow.
                    MyAirTrails[i].time = Mathf.Lerp(MyAirTrails[i].time, 0.5f, Time.deltaTime * 4);
                }
            }
            else
            {
                for (int i = 0; i < MyAirTrails.Length; i++)
                {
                    MyAirTrails[i].time = Mathf.Lerp(MyAirTrails[i].time, 0f, Time.deltaTime * 15);
                }
            }
        }
    }
}
