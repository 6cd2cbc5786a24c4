using UnityEngine;

// The ride tutorial: while its object is active the tutorial runs (CoreManager keeps the ride
// predictable). It starts on StartPage and moves to ExitPlanPage when a passenger asks to get out.
public class TutorialClass : MonoBehaviour
{
    public GameObject MyGameObject;
    public GameObject StartPage;
    public GameObject ExitPlanPage;

    public void Active()
    {
        MyGameObject.SetActive(true);
        StartPage.SetActive(true);
        ExitPlanPage.SetActive(false);
    }

    public void ExitPlanActived()
    {
        StartPage.SetActive(false);
        ExitPlanPage.SetActive(true);
    }

    public void Exit_Click()
    {
        SubDialogSystem.Instance.ShowSubDialog(SubDialogTypes.WantExitTutorial);
    }
}
