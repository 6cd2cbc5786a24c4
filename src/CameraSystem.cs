using UnityEngine;

// Follows the car, keeping the offset it has at the start; ChangeSpeed scales how fast it catches up.
public class CameraSystem : MonoBehaviour
{
    public Transform CameraTransfrom;
    public Camera GameMainCamera;
    public float FollowSpeed = 5f;

    private float _speed = 1f;
    private Vector3 _offset;

    public void ChangeSpeed(float speed)
    {
        _speed = speed;
    }

    void Start()
    {
        _offset = CameraTransfrom.position - CarControler.Instance.CarTransform.position;
    }

    void LateUpdate()
    {
        Vector3 target = CarControler.Instance.CarTransform.position + _offset;
        CameraTransfrom.position = Vector3.Lerp(CameraTransfrom.position, target, FollowSpeed * _speed * Time.deltaTime);
    }
}
