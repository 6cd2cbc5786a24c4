/*
 * Takes an object from one of three pools, activates it at a given line number and z position, and
 * returns it to the caller. Two flags choose the pool, and the general Pool is used when neither
 * is set. An empty pool gives null.
 */
using UnityEngine;

public class Maker : MonoBehaviour
{
    public bool PassngerPoolActive;
    public bool PasserPoolActive;

    public Pool Pool;
    public PassengerPool PassengerPool;
    public PasserPool PasserPool;
    private LineManager _lineManager;

    void LateUpdate()
    {


    }


    public EnvironmentObject PutEnvironmentObject(int lineNumber, float zPos)
    {



        // The passer flag is checked first, so when both flags are true only PasserPool is used.
        if (PasserPoolActive) // if I'am a passer pool
        {
            EnvironmentObject environmentObject = PasserPool.GetFreeRandom();

            if (environmentObject != null)
            {
                // Activation gets its line manager through CoreManager.Instance, so that instance
                // must already exist when this runs.
                environmentObject.Activate(lineNumber, zPos, CoreManager.Instance.MyEnvironmentManager.MyLineManager);


                return environmentObject;
            }
            else
            {
                Debug.LogError(name + ": Dont make ENVIRONMENT OBJECT");
                return null;
            }





        }
        if (PassngerPoolActive) // if I'am a passenger pool
        {
            EnvironmentObject environmentObject = PassengerPool.GetFreeRandom();

            if (environmentObject != null)
            {
                environmentObject.Activate(lineNumber, zPos, CoreManager.Instance.MyEnvironmentManager.MyLineManager);


                return environmentObject;
            }
            else
            {
                Debug.LogError(name + ": Dont make ENVIRONMENT OBJECT");
                return null;
            }


        }



        
        
        
        {
            // This block runs only when both flags are false.
            EnvironmentObject environmentObject = Pool.GetFreeRandom();

            if (environmentObject != null)
            {
                environmentObject.Activate(lineNumber, zPos, CoreManager.Instance.MyEnvironmentManager.MyLineManager);


                return environmentObject;
            }
            else
            {
                // Here a failure is logged at normal level, where the other two branches log an
                // error.
                Debug.Log(name + ": Dont make ENVIRONMENT OBJECT");
                return null;
            }
        }






    }



}
