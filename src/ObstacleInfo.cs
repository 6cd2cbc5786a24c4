/*
 * Holds inspector-edited lists of obstacle prefabs. NonStopleObject entries pair a name and an
 * Obstacle prefab with a repeat flag and count. ObstacleCarObject entries pair a name with an
 * ObstacleCar prefab.
 */
using UnityEngine;

public class ObstacleInfo : MonoBehaviour {

    [Header ("NonStopple")]
    public NonStopleObject [] NonStoppleObstacle;
    [Header ("Obsatacle Car")]
    public ObstacleCarObject [] ObstaleCar;

    [System.Serializable]
    public class NonStopleObject
    {
        [Header ("Name")]
        public string Name;
        [Header ("Refrence")]
        public Obstacle Prefab;
        [Header("Repeat Options")]
        public bool Repeatable;
        public int  RepeatCount;
    }
    
    [System.Serializable]
    public class ObstacleCarObject
    {
        [Header ("Name")]
        public string Name;
        [Header ("Refrence")]
        public ObstacleCar Prefab;

        }
    
    }
