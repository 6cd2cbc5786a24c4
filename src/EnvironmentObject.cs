using UnityEngine;

// Something placed on a lane of the road from a pool; it goes back to its pool once the car has left it behind.
public class EnvironmentObject : MonoBehaviour
{
    public Transform MyTransform;
    public LineManager MyLineManager;
    public bool Active;
    [HideInInspector] public int LineNumber;

    private const float FreeBehindDistance = 20f;

    public virtual void Activate(int lineNumber, float z, LineManager lineManager)
    {
        MyLineManager = lineManager;
        LineNumber = lineNumber;
        gameObject.SetActive(true);
        Active = true;
        Vector3 p = MyTransform.position;
        p.x = lineManager.MyLine[lineNumber].X;
        p.z = z;
        MyTransform.position = p;
    }

    // Hook for objects that react to the car; plain objects do nothing.
    public virtual void Interact()
    {
    }

    public virtual bool CanDeactive(float playerZ)
    {
        return MyTransform.position.z < playerZ - FreeBehindDistance;
    }

    public void Deactive()
    {
        Active = false;
        gameObject.SetActive(false);
    }
}
