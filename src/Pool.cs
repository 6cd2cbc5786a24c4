using UnityEngine;

// Makes Count objects from its prefabs (in turn) and hands out free ones.
public class Pool : MonoBehaviour
{
    public EnvironmentObject[] Prefabs = new EnvironmentObject[0];
    public int Count;
    private EnvironmentObject[] _items = new EnvironmentObject[0];

    protected void Awake()
    {
        _items = new EnvironmentObject[Count];
        for (int i = 0; i < Count; i++)
        {
            _items[i] = Instantiate(Prefabs[i % Prefabs.Length]);
            _items[i].name = name + i;
            _items[i].transform.parent = transform;
            _items[i].Deactive();
        }
    }

    // Starts at a random item and returns the first free one; null when all are in use.
    public EnvironmentObject GetFreeRandom()
    {
        int k = Random.Range(0, _items.Length);
        for (int i = 0; i < _items.Length; i++)
        {
            EnvironmentObject o = _items[(k + i) % _items.Length];
            if (!o.Active) return o;
        }
        return null;
    }
}
