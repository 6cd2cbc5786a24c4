/*
 * A MonoBehaviour with no members, which can sit on a scene object as a component.
 */
using UnityEngine;

public class MapSelectPage : MonoBehaviour
{
}
