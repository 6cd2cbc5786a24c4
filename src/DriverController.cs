/*
 * Each frame it reads CarControler's state. When the car enters DriverOut, the driver is shown at
 * SideOffset beside the car and reset to standing. When the car leaves that state, the driver is
 * hidden. While the driver is out, the arrow methods set a direction of -1, 0 or 1, which moves
 * the driver along z at WalkSpeed and sets the Walk animation flag. CoreManager hears only changes
 * in nearness, not every frame.
 */
using UnityEngine;

// The driver on foot: shown beside the car while it is DriverOut, walks along the road with the arrows
// and tells CoreManager whether it is near enough to get back in.
public class DriverController : MonoBehaviour
{
    private static DriverController _refrence = null;
    public static DriverController Instance { get { return _refrence; } }

    public Transform DriverTransform;
    public Animator MyAnimator;
    public float SideOffset = -1.5f;
    public float WalkSpeed = 2f;
    public float NearDistance = 2f;

    private int _direction;
    /// <summary>
    /// A value of -1 means unknown, so the first frame out always reports nearness, whichever way
    /// it is.
    /// </summary>
    private int _nearState = -1;

    void Awake()
    {
        _refrence = this;
    }

    public void Init()
    {
        _direction = 0;
        DriverTransform.gameObject.SetActive(false);
    }

    public void OnRightArrow()
    {
        _direction = 1;
    }

    public void OnLeftArrow()
    {
        _direction = -1;
    }

    // No arrow held: the driver stands.
    public void NARROW()
    {
        _direction = 0;
    }

    void Update()
    {
        CarControler car = CarControler.Instance;
        bool isOut = car.CurrentCarState == CarState.DriverOut;
        if (isOut != DriverTransform.gameObject.activeSelf)
        {
            DriverTransform.gameObject.SetActive(isOut);
            if (isOut)
            {
                Vector3 c = car.CarTransform.position;
                DriverTransform.position = new Vector3(c.x + SideOffset, c.y, c.z);
                _direction = 0;
                _nearState = -1;
            }
        }
        if (!isOut) return;

        Vector3 p = DriverTransform.position;
        p.z += _direction * WalkSpeed * Time.deltaTime;
        DriverTransform.position = p;
        MyAnimator.SetBool("Walk", _direction != 0);

        // Only z distance counts: with NearDistance 2, a driver 1.5 from the car is near and one
        // 2.5 away is not.
        bool near = System.Math.Abs(p.z - car.CarTransform.position.z) <= NearDistance;
        if ((near ? 1 : 0) != _nearState)
        {
            _nearState = near ? 1 : 0;
            if (near) CoreManager.Instance.DriverIsNearCar();
            else CoreManager.Instance.DriverNotNearCar();
        }
    }
}
