using UnityEngine;

namespace Example
{
    public static partial class Builders
    {
        // The splash: FirstLoading; the end of its 2-second animation calls LoadMenuSi (the clip's event).
        public static void Loader()
        {
            GameObject splash = Game.Obj("Loader");
            FirstLoading loading = Game.Add<FirstLoading>(splash);
            loading.MyGameObject = splash;
            loading.Invoke("LoadMenuSi", 2f);
        }
    }
}
