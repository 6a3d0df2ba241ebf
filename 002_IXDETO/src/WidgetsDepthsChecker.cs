/*
 * Editor utility that runs in edit mode. Ticking one of its boolean fields runs a one-shot action
 * on the next Update over every widget or collider under this object, inactive ones included, and
 * then clears that flag. The actions log widget depths in ascending order, renumber depths, log
 * collider centres, or flatten collider centres onto z = 0.
 */
using System;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class WidgetsDepthsChecker : MonoBehaviour
{
    public bool CheckDepths;
    public bool MinimizeDepths;
    public bool CheckColliders;
    public bool SetColliderZToZero;
    // Use this for initialization
    void Start ()
	{

	}

	[ExecuteInEditMode]
	void Update ()
	{
        if(CheckDepths)
	    {
            var widgets = GetComponentsInChildren<UIWidget>(true);
            var sortedWidgets = widgets.ToList();
            sortedWidgets.Sort((x, y) => x.depth.CompareTo(y.depth));
            foreach (var widget in sortedWidgets)
            {
                Debug.LogWarning(widget.gameObject.name + " " + widget.depth);
            }
            CheckDepths = false;
        }
        if (MinimizeDepths)
        {
            var widgets = GetComponentsInChildren<UIWidget>(true);
            // Min throws on an empty sequence, so this needs at least one widget among the
            // children.
            var min = widgets.Select(widget => widget.depth).Min();
            Debug.LogWarning("min = " + min);
            foreach (var widget in widgets)
            {
                // Shifts all depths so the lowest becomes 1 while keeping their order and gaps:
                // depths 5, 7 and 12 become 1, 3 and 8.
                widget.depth = widget.depth - min + 1;
            }
            MinimizeDepths = false;
        }
        if (CheckColliders)
        {
            var colliders = GetComponentsInChildren<Collider>(true);
            foreach (var collider in colliders)
            {
                // Only box and sphere colliders are logged; other collider types are skipped.
                if(collider is BoxCollider)
                {
                    var boxCollider = (BoxCollider) collider;
                    Debug.LogWarning(collider.gameObject.name + " " + boxCollider.center);
                }
                if(collider is SphereCollider)
                {
                    var sphereCollider = (SphereCollider) collider;
                    Debug.LogWarning(collider.gameObject.name + " " + sphereCollider.center);
                }
            }
            CheckColliders = false;
        }
        if(SetColliderZToZero)
        {
            var colliders = GetComponentsInChildren<Collider>(true);
            foreach (var collider in colliders)
            {
                if(collider is BoxCollider)
                {
                    var boxCollider = (BoxCollider) collider;
                    // Keeps x and y, so only the depth offset of each collider's centre is
                    // removed.
                    boxCollider.center = new Vector3(boxCollider.center.x, boxCollider.center.y, 0);
                }
                if(collider is SphereCollider)
                {
                    var sphereCollider = (SphereCollider) collider;
                    sphereCollider.center = new Vector3(sphereCollider.center.x, sphereCollider.center.y, 0);
                }
            }
            SetColliderZToZero = false;
        }
    }
}
