using System;
using UnityEngine;

// Holds the X of every lane (left to right) and the lane the car is on.
public class LineManager : MonoBehaviour
{
    [Serializable]
    public class Line
    {
        public float X;
    }

    public Line[] MyLine = new Line[0];
    public int CurrentLine;
}
