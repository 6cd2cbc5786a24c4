/*
 * Builds the newspaper page and fills its fixed array of adverts, giving each advert its texts,
 * button and status objects. All these are named with the advert's index, so advert 0 gets
 * Agahi0Title, Agahi0Price, Agahi0Sold and so on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Builders
    {
        // The Menu's newspaper page (Rozname): one advert (AgahiButton) for each used car of DataBase's market.
        static void Newspaper(GameObject canvas)
        {
            Rozname page = Game.Add<Rozname>("Rozname", canvas);
            // The page holds exactly two adverts, and the loop runs to this length.
            page.MyAgahis = new AgahiButton[2];
            for (int i = 0; i < page.MyAgahis.Length; i++)
            {
                AgahiButton agahi = Game.Add<AgahiButton>("Agahi" + i, page.gameObject);
                // The advert's RectTransform is added to its own object, while the mark below is a
                // separate child.
                agahi.MyRect = agahi.gameObject.AddComponent<RectTransform>();
                agahi.TitleText = Game.Text("Agahi" + i + "Title", agahi.gameObject);
                agahi.DescriptionText = Game.Text("Agahi" + i + "Description", agahi.gameObject);
                agahi.PriceText = Game.Text("Agahi" + i + "Price", agahi.gameObject);
                agahi.MyButton = Game.Add<Button>(agahi.gameObject);
                agahi.MyLock = Game.Obj("Agahi" + i + "Sold", agahi.gameObject, false);
                agahi.MyDayere = Game.Obj("Agahi" + i + "Visited", agahi.gameObject, false);
                agahi.ZirDayere = Game.Add<RectTransform>("Agahi" + i + "Mark", agahi.gameObject);
                page.MyAgahis[i] = agahi;
            }
        }
    }
}
