/*
 * Builds a fixed set of Passer objects at Awake, spread evenly over the passenger types the user's
 * level unlocks, and hands out inactive ones on request.
 */
using System.Collections.Generic;
using UnityEngine;

public class PasserPool : MonoBehaviour
{
    public bool RandomCreateMode;

    public int Count;
    public EnvironmentObject[] Items;

    /// <summary>
    /// Each entry's type joins the pool only when the user's level is at least MinLevel.
    /// </summary>
    public PasserClassLevel[] EOP;
    bool[] EOPB;

    private Transform _myTransform;

    [System.Serializable]
    public class PasserClassLevel
    {
        [HideInInspector]
        public string Name;
        public PassengerType Prefab;
        public int MinLevel;
    }

    /// <summary>
    /// Builds each entry's Inspector label from its type and any minimum level.
    /// </summary>
    private void OnValidate()
    {
        for (int i = 0; i < EOP.Length; i++)
        {
            EOP[i].Name = EOP[i].Prefab + " " + (EOP[i].MinLevel != 0 ? "- Min Level : " + EOP[i].MinLevel.ToString() : string.Empty);
        }
    }

    private void Awake()
    {
        _myTransform = transform;

        List<PassengerType> list = new List<PassengerType>();
        for (int i = 0; i < EOP.Length; i++)
        {
            if (EOP[i].MinLevel <= UserManager.Instance.MyUsers.Level) list.Add(EOP[i].Prefab);
        }




        // Example: Count 10 with 3 unlocked types gives 3 full rounds of A, B, C and 1 extra A. At
        // least one type must be unlocked.
        int rounds = Count / list.Count;
        int extra = Count - (rounds * list.Count);
        int ind = 0;

        Items = new EnvironmentObject[Count];
        for (int i = 0; i < rounds; i++)
        {
            for (int j = 0; j < list.Count; j++)
            {
                Items[ind] = Instantiate(DataBase.Instance.PasserPrefab).GetComponent<EnvironmentObject>();
                Items[ind].GetComponent<Passer>().SetModel(list[j]);
                Items[ind].name = name + ind;
                Items[ind].MyTransform.parent = _myTransform;
                Items[ind].Deactive();
                ind++;
            }
        }

        for (int i = 0; i < extra; i++)
        {
            Items[ind] = Instantiate(DataBase.Instance.PasserPrefab).GetComponent<EnvironmentObject>();
            // extra is less than list.Count, so list[i] is always in range.
            Items[ind].GetComponent<Passer>().SetModel(list[i]);
            Items[ind].name = name + ind;
            Items[ind].MyTransform.parent = _myTransform;
            Items[ind].Deactive();
            ind++;
        }
    }

    /// <summary>
    /// Returns the first inactive item in order, or null when every item is active.
    /// </summary>
    public EnvironmentObject GetFreeItem()
    {
        for (int i = 0; i < Items.Length; i++)
        {
            if (!Items[i].Active) return Items[i];
        }

        return null;
    }

    /// <summary>
    /// Probes up to 21 random slots, which may repeat, so it can return null while some items are
    /// still free.
    /// </summary>
    public EnvironmentObject GetFreeRandom()
    {
        int ind = 0;
        int k = Random.Range(0, Items.Length);

        while (true)
        {
            if ((ind++) > 20)
            {
                Debug.Log(name + "Dont Find ...!");
                return null;
            }

            k = Random.Range(0, Items.Length);
            if (!Items[k].Active) return Items[k];
        }
    }
}
