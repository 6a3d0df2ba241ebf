// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: NGUIMath, widget bounds.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>
    /// The box around every widget under content (content included), in relativeTo's local space.
    /// A widget spans width x height around its pivot; an empty result is a zero box at the origin.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
    {
        UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>(considerInactive);
        bool any = false;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        foreach (UIWidget w in widgets)
        {
            if (!considerInactive && !w.enabled)
                continue;
            int p = (int)w.pivot;
            float left = (p % 3 == 0 ? 0f : (p % 3 == 1 ? -0.5f : -1f)) * w.width;
            float bottom = (p / 3 == 2 ? 0f : (p / 3 == 1 ? -0.5f : -1f)) * w.height;
            for (int c = 0; c < 4; c++)
            {
                Vector3 corner = new Vector3(left + (c % 2) * w.width, bottom + (c / 2) * w.height, 0f);
                Vector3 v = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
                if (!any)
                {
                    min = v;
                    max = v;
                    any = true;
                }
                else
                {
                    min = Vector3.Min(min, v);
                    max = Vector3.Max(max, v);
                }
            }
        }
        Bounds b = new Bounds(min, Vector3.zero);
        b.Encapsulate(max);
        return b;
    }
}
