// Stand-in for the Unity engine (UnityEngine), which can't be had here: RectTransform (anchors, pivot, size; its rect computed from the parent's).
namespace UnityEngine
{
    public sealed partial class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition { get; set; }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        // The size is sizeDelta plus the part of the parent's size that lies between the anchors;
        // the pivot sits at the local origin.
        public Rect rect
        {
            get
            {
                Vector2 parentSize = ParentSize();
                float width = sizeDelta.x + (anchorMax.x - anchorMin.x) * parentSize.x;
                float height = sizeDelta.y + (anchorMax.y - anchorMin.y) * parentSize.y;
                return new Rect(-pivot.x * width, -pivot.y * height, width, height);
            }
        }

        // Changes sizeDelta so that the rect gets the given size along the axis, the anchors kept.
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 parentSize = ParentSize();
            Vector2 delta = sizeDelta;
            if (axis == Axis.Horizontal)
            {
                delta.x = size - (anchorMax.x - anchorMin.x) * parentSize.x;
            }
            else
            {
                delta.y = size - (anchorMax.y - anchorMin.y) * parentSize.y;
            }
            sizeDelta = delta;
        }

        Vector2 ParentSize()
        {
            RectTransform parentRect = parent as RectTransform;
            if (parentRect == null)
            {
                return Vector2.zero;
            }
            Rect r = parentRect.rect;
            return new Vector2(r.width, r.height);
        }
    }
}
