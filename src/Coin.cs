/*
 * A coin component whose Deactive only switches its GameObject off.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public void Deactive()
    {
        gameObject.SetActive(false);
    }
}
