/*
 * Links a collider's object to its Baricade through MyBaricade.
 */
using UnityEngine;
using RTLService;
public class BaricadeCollider : MonoBehaviour
{
    public Baricade MyBaricade;
}
