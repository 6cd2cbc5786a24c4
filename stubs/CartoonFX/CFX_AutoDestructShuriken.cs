// Stand-in for Cartoon FX's CFX_AutoDestructShuriken: an effect that turns itself off once its particles have played.
using UnityEngine;

public class CFX_AutoDestructShuriken : MonoBehaviour
{
    // How long the effect's particles live.
    private const float ParticleLifetime = 1f;

    public Transform MyTransform;
    private float _endTime;

    // The game turns the same effect on for every accident, so it is only deactivated, not destroyed.
    private void OnEnable()
    {
        _endTime = Time.time + ParticleLifetime;
    }

    private void Update()
    {
        if (Time.time >= _endTime)
        {
            gameObject.SetActive(false);
        }
    }
}
