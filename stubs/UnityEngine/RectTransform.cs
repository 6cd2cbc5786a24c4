// Stand-in for the Unity engine's RectTransform: a UI transform with its anchors and pivot at the centre of its parent.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        // With centred anchors the anchored position is the local position's x and y.
        public Vector2 anchoredPosition
        {
            get { return new Vector2(_localPosition.x, _localPosition.y); }
            set { _localPosition = new Vector3(value.x, value.y, _localPosition.z); }
        }

        public Vector2 sizeDelta { get; set; }

        // Around the centred pivot: from -size/2 to size/2.
        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }
    }
}
