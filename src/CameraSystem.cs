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
        Vector3 c = CameraTransfrom.position;
        Vector3 car = CarControler.Instance.CarTransform.position;
        _offset = new Vector3(c.x - car.x, c.y - car.y, c.z - car.z);
    }

    void LateUpdate()
    {
        Vector3 car = CarControler.Instance.CarTransform.position;
        Vector3 target = new Vector3(car.x + _offset.x, car.y + _offset.y, car.z + _offset.z);
        CameraTransfrom.position = Vector3.Lerp(CameraTransfrom.position, target, System.Math.Min(1f, FollowSpeed * _speed * Time.deltaTime));
    }
}
