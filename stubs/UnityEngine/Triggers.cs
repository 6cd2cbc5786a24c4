// Stand-in for the Unity engine's physics step as far as triggers go: each frame (not while time stands still) two
// enabled BoxColliders of active objects, one of them with a Rigidbody, get OnTriggerEnter when their boxes (at the
// objects' world positions, axis-aligned) start to overlap and OnTriggerExit when they stop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Triggers
    {
        private static readonly List<(BoxCollider, BoxCollider)> _touching = new List<(BoxCollider, BoxCollider)>();

        internal static void Step()
        {
            if (Time.timeScale == 0f)
            {
                return;
            }
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (!go.destroyed && !go.InAsset() && go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is BoxCollider box && box.enabled && !box.destroyed)
                        {
                            boxes.Add(box);
                        }
                    }
                }
            }
            // Pairs whose collider went off, or whose object went, leave without a message, as in Unity.
            _touching.RemoveAll(p => !boxes.Contains(p.Item1) || !boxes.Contains(p.Item2));
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i];
                    BoxCollider b = boxes[j];
                    if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody>() is null && b.GetComponent<Rigidbody>() is null))
                    {
                        continue;
                    }
                    int k = _touching.FindIndex(p => (p.Item1 == a && p.Item2 == b) || (p.Item1 == b && p.Item2 == a));
                    bool overlap = Overlap(a, b);
                    if (overlap && k < 0)
                    {
                        _touching.Add((a, b));
                        Host.SendTriggerEnter(a.gameObject, b);
                        Host.SendTriggerEnter(b.gameObject, a);
                    }
                    else if (!overlap && k >= 0)
                    {
                        _touching.RemoveAt(k);
                        Host.SendTriggerExit(a.gameObject, b);
                        Host.SendTriggerExit(b.gameObject, a);
                    }
                }
            }
        }

        internal static void Clear()
        {
            _touching.Clear();
        }

        private static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector3 sa = Vector3.Scale(a.size, a.transform.lossyScale), sb = Vector3.Scale(b.size, b.transform.lossyScale);
            return Math.Abs(pa.x - pb.x) * 2f < Math.Abs(sa.x) + Math.Abs(sb.x)
                && Math.Abs(pa.y - pb.y) * 2f < Math.Abs(sa.y) + Math.Abs(sb.y)
                && Math.Abs(pa.z - pb.z) * 2f < Math.Abs(sa.z) + Math.Abs(sb.z);
        }
    }
}
