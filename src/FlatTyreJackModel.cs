/*
 * Lets the player drag the jack model with touch or mouse and drop it onto the jack position.
 * Physics is switched off during the drag and back on after release. When the model comes within
 * MinStampDistance on screen of FlatTire's jack transform, FlatTire is told to place the jack and
 * the drag ends.
 */
using UnityEngine;

public class FlatTyreJackModel : MonoBehaviour
{
    public UiObject Ui;
    public Transform MyTransfrom;
    public GameObject MyGameObject;
    public float Xpos;
    public Rigidbody MyRigidbody;
    private int _index = -1;
    // Start is called before the first frame update
    void Start()
    {
        Ui.OnTouchOrMouseDownEvent += Ui_OnTouchOrMouseDownEvent;
        Ui.OnTouchingOrHoldEvent += Ui_OnTouchingOrHoldEvent;
        Ui.OnDetouchOrMouseUpEvent += Ui_OnDetouchOrMouseUpEvent;
        Ui.OnCancelEvent += Ui_OnCancelEvent;
    }

    private void Ui_OnTouchOrMouseDownEvent(Vector3 pos, int index)
    {
        // Unlike the other pieces, this grabs even while something else is selected. Making it
        // kinematic stops physics from fighting the pointer-driven movement.
        FlatTire.Instance.Select(MyGameObject);
        _index = index;
        MyRigidbody.isKinematic = true;
    }

    private void Ui_OnTouchingOrHoldEvent(Vector3 pos, int index)
    {
        if (_index != index)
            return;

        Vector3 p = MyTransfrom.position;
        p.x = Xpos;
        p.y = pos.y;
        p.z = pos.z;
        MyTransfrom.position = p;
        // The check does not depend on i; the first hit places the jack and ends the loop.
        for (int i = 0; i < FlatTire.Instance.MyScrews.Length; i++)
        {
            // Distances are measured in screen space through WorldToScree3 against the jack
            // position held by FlatTire.
            if (Vector2.Distance(FlatTire.Instance.WorldToScree3(FlatTire.Instance.MyJack.MyTransform), FlatTire.Instance.WorldToScree3(MyTransfrom)) < FlatTire.Instance.MinStampDistance)
            {
                Debug.Log("Innnnnnnnnnnnnnnnnn");
                FlatTire.Instance.JackFakeInPos();
                _quitTouch(pos, index);
                break;
            }
        }

    }

    private void Ui_OnDetouchOrMouseUpEvent(Vector3 pos, int index)
    {
        _quitTouch(pos, index);
    }

    private void Ui_OnCancelEvent(Vector3 pos, int index)
    {
        _quitTouch(pos, index);
    }

    private void _quitTouch(Vector3 pos, int index)
    {
        // The selection is cleared on any release, even one from another pointer.
        FlatTire.Instance.UnSelect();

        if (_index != index)
            return;

        _index = -1;
        // Physics takes over again, so a jack dropped away from its spot falls.
        MyRigidbody.isKinematic = false;
    }

}
