/*
 * Keeps the live road objects in a list. Each UpdatePlayerPosition call frees those that
 * CanDeactive places behind the car, drops inactive ones and recomputes AmblanceActive from the
 * rest. It then takes the first Section whose StartZ to EndZ range holds the car's z, and raises
 * exit and enter events only when that section changes. DeleteForwardEO and FindRadarObstacleCars
 * search the same list, so only objects passed to AddObject can be cleared or found by radar.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Keeps the objects on the road (frees those left behind) and tells when the car enters or leaves a section.
public class EnvironmentAdmin : MonoBehaviour
{
    [Serializable]
    public class Section
    {
        public SectionType Type;
        public bool Abused;
        public Chunk Chunk;
        public float StartZ;
        public float EndZ;
    }

    [Serializable]
    public class PoliceObject
    {
        public PoliceCarState CurrentPoliceCar;
        public bool CanDetect;
    }

    private static EnvironmentAdmin _refrence = null;
    public static EnvironmentAdmin Instance { get { return _refrence; } }

    public List<Section> Sections = new List<Section>();
    public bool AmblanceActive;
    public bool PoliceActivated;
    public PoliceObject PoliceActiveObjectClass = new PoliceObject();

    public event Action<Transform, Ambulance> IwANTalarm;
    public event Action<Section, SectionType> OnEnterSectonsEvent;
    public event Action OnExitSectionsEvent;

    private readonly List<EnvironmentObject> _objects = new List<EnvironmentObject>();
    private Section _currentSection;
    private float _playerZ;

    void Awake()
    {
        _refrence = this;
    }

    public void AddObject(EnvironmentObject o)
    {
        // Duplicates are kept out of the list, but an ambulance added twice still raises
        // IwANTalarm each time.
        if (!_objects.Contains(o)) _objects.Add(o);
        Ambulance a = o as Ambulance;
        if (a != null)
        {
            AmblanceActive = true;
            if (IwANTalarm != null) IwANTalarm(o.MyTransform, a);
        }
    }

    public void UpdatePlayerPosition(float myZ, float z)
    {
        // _playerZ is kept for DeleteForwardEO; myZ only feeds CanDeactive.
        _playerZ = z;
        bool ambulance = false;
        // Walking backwards keeps the indexes of unvisited items valid while RemoveAt shrinks the
        // list.
        for (int i = _objects.Count - 1; i >= 0; i--)
        {
            EnvironmentObject o = _objects[i];
            if (o.Active && o.CanDeactive(myZ)) o.Deactive();
            if (!o.Active) _objects.RemoveAt(i);
            else if (o is Ambulance) ambulance = true;
        }
        AmblanceActive = ambulance;

        Section s = null;
        for (int i = 0; i < Sections.Count; i++)
        {
            // Ranges are half-open: a z equal to EndZ falls outside the section, and if ranges
            // overlap the first match wins.
            if (z >= Sections[i].StartZ && z < Sections[i].EndZ)
            {
                s = Sections[i];
                break;
            }
        }
        if (s != _currentSection)
        {
            // Exit fires before enter; moving into a gap between sections fires exit alone.
            if (_currentSection != null && OnExitSectionsEvent != null) OnExitSectionsEvent();
            _currentSection = s;
            if (s != null && OnEnterSectonsEvent != null) OnEnterSectonsEvent(s, s.Type);
        }
    }

    // Clears the road from the car up to distance ahead; a passenger already in the taxi (walking to it) stays.
    public void DeleteForwardEO(float distance)
    {
        for (int i = 0; i < _objects.Count; i++)
        {
            Passenger p = _objects[i] as Passenger;
            if (p != null && p.CurrentPassenger == StatePassenger.InTaxi) continue;
            float z = _objects[i].MyTransform.position.z;
            if (_objects[i].Active && z >= _playerZ && z <= _playerZ + distance) _objects[i].Deactive();
        }
    }

    public ObstacleCar[] FindRadarObstacleCars(float z, float radius, int line)
    {
        List<ObstacleCar> found = new List<ObstacleCar>();
        for (int i = 0; i < _objects.Count; i++)
        {
            ObstacleCar c = _objects[i] as ObstacleCar;
            // Example: z 100 and radius 10 find the active cars on that lane from 90 to 110
            // inclusive.
            if (c != null && c.Active && c.LineNumber == line && Math.Abs(c.MyTransform.position.z - z) <= radius) found.Add(c);
        }
        return found.ToArray();
    }
}
