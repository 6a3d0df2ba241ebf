/*
 * Gives every CreateTable object one shared table. The table is spawned from the "CylTable"
 * resource at the world origin on the first Start, kept across scene loads and used as the orbit
 * target. Destroying any CreateTable object destroys that shared table, and the next Start creates
 * a fresh one.
 */
using UnityEngine;

[RequireComponent(typeof(MouseOrbitWithWheelZoom))]
public class CreateTable : MonoBehaviour
{

    private MouseOrbitWithWheelZoom mOrbit;

    private static GameObject table;
    private static bool showTable = true;

    private static GameObject _tableOrigin;
    private static GameObject tableOrigin
    {
        get
        {
            if (_tableOrigin == null)
            {
                _tableOrigin = Resources.Load<GameObject>("CylTable");
                Debug.Log(_tableOrigin);
            }
            return _tableOrigin;
        }
    }

    void Start()
    {
        mOrbit = GetComponent<MouseOrbitWithWheelZoom>();

        if (table == null)
        {
            table = Instantiate(tableOrigin);
            table.transform.position = Vector3.zero;
            table.transform.rotation = Quaternion.identity;

            DontDestroyOnLoad(table);

            table.transform.FindChild("CylTable").gameObject.SetActive(showTable);
        }

        mOrbit.Target = table.transform;
    }

    /// <summary>
    /// The flag is kept in a static field, so a table created later still starts with this
    /// visibility.
    /// </summary>
    public static void SetTableActive(bool active)
    {
        showTable = active;
        if(table)
            table.transform.FindChild("CylTable").gameObject.SetActive(showTable);
    }

    void OnDestroy()
    {
        if (mOrbit != null)
        {
            mOrbit.Target = null;
        }

        Destroy(table);
        table = null;
    }
}
