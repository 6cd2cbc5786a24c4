using System;
using UnityEngine;

namespace SoldatroGames
{
    /// <summary>
    /// The studio's in-game phone. A dialed number goes to OnDial; a promotion code dialed on it
    /// also collects its gift through FetchGifts.
    /// </summary>
    public class Phone : MonoBehaviour
    {
        public event Action<string> OnDial;

        public void Dial(string number)
        {
            if (OnDial != null)
                OnDial(number);
            FetchGifts.Fetch(number);
        }
    }
}
