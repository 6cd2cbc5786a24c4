/*
 * Holds the serializable Map settings: a passenger price ratio, 1 by default, and a texture name.
 */
using System;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    [Serializable]
    public class Map
    {
        public float PassengerPriceRatio = 1f;
        public string TextureName;
    }
}
