/*
 * Makes this object hold one spawned weight object. Start spawns a count label and a mass label
 * above it, creates the weight as a scaled kinematic child Rigidbody, and replaces this object's
 * collider with one of the weight's collider type and shape. AddWeight and RemoveWeight hand that
 * Rigidbody to callbacks assigned from outside and keep SpawnCount up to date. The SpawnCount
 * setter also rewrites the count label.
 */
using System;
using UnityEngine;

public class Weight : MonoBehaviour
{
    public float Mass = 0.1f;

    public string IdName = "idWeight";

    public TextMesh SpawnCountOutPrefab;

    public TextMesh WeightOutpPrefab;

    public GameObject SpawnObjectPrefab;

    public Rigidbody SpawnObjectInstance;

    /// <summary>
    /// Both callbacks must be assigned before AddWeight or RemoveWeight is called.
    /// </summary>
    public Action<Rigidbody> AddWeightCallBack;

    public Func<Rigidbody, bool> RemoveWeightCallBack;

    private TextMesh spawnCountOutInstance;

    private TextMesh weightOutInstance;

    private int spawnCount;

    public int SpawnCount
    {
        get
        {
            return spawnCount;
        }

        // The setter writes to the count label, so SpawnCount can only change after Start has
        // created that label.
        private set
        {
            spawnCount = value;
            spawnCountOutInstance.text = spawnCount.ToString();
        }
    }

    public void ClearSpawnCount()
    {
        SpawnCount = 0;
    }

    public void AddWeight()
    {
        AddWeightCallBack(SpawnObjectInstance);
        SpawnCount++;
    }

    public void RemoveWeight()
    {
        if (RemoveWeightCallBack(SpawnObjectInstance))
        {
            SpawnCount--;
        }
    }

    /// <summary>
    /// Picks a unit by size and prints three significant digits. For example, 0.00005 gives "50
    /// мг.", 0.05 gives "50 г.", 0.1 gives "0.1 кг." and 2500 gives "2.5 т.". The decimal separator
    /// follows the current culture.
    /// </summary>
    public static string MassToString(float massInKg)
    {
        if (massInKg < 0.0001f)
        {
            return String.Format("{0:G3}", (massInKg) / 0.000001f) + " мг.";
        }

        if (massInKg < 0.1f)
        {
            return String.Format("{0:G3}", (massInKg) / 0.001f) + " г.";
        }

        if (massInKg >= 1000)
        {
            return String.Format("{0:G3}", (massInKg)/1000) + " т.";
        }

        return String.Format("{0:G3}", (massInKg)/1) + " кг.";
    }

    void Start()
    {
        spawnCountOutInstance =
            (Instantiate(SpawnCountOutPrefab.gameObject, transform.position + Vector3.up * 0.5f, transform.rotation) as GameObject).
                GetComponent<TextMesh>();
        spawnCountOutInstance.transform.parent = transform;

        weightOutInstance =
            (Instantiate(WeightOutpPrefab.gameObject, transform.position + Vector3.up * 0.7f, transform.rotation) as GameObject).
                GetComponent<TextMesh>();
        weightOutInstance.transform.parent = transform;
        weightOutInstance.text = MassToString(Mass);


        // The weight is a child placed at this object's position, scaled to 0.8 locally and given
        // mass Mass. Because it is kinematic, gravity does not move it while isKinematic stays
        // true.
        var spawnObjectGameObject =
            Instantiate(SpawnObjectPrefab, transform.position, transform.rotation) as GameObject;
        var collider = spawnObjectGameObject.GetComponent<Collider>();
        spawnObjectGameObject.transform.parent = transform;
        spawnObjectGameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        if (spawnObjectGameObject.GetComponent<Rigidbody>() == null)
        {
            spawnObjectGameObject.AddComponent<Rigidbody>();
        }
        SpawnObjectInstance = spawnObjectGameObject.GetComponent<Rigidbody>();
        SpawnObjectInstance.useGravity = true;
        SpawnObjectInstance.mass = Mass;
        SpawnObjectInstance.isKinematic = true;
        // DestroyImmediate removes this object's collider at once, so the copy added next is the
        // only collider and the GetComponent calls below find it.
        DestroyImmediate(GetComponent<Collider>());
        Utils.CopyComponent(spawnObjectGameObject.GetComponent<Collider>(), gameObject);

        // CopyComponent copies only public fields, while a collider's shape is held in properties.
        // The shape is therefore copied by hand for the four collider types handled below, and any
        // other type keeps its defaults.
        Type colliderType = spawnObjectGameObject.GetComponent<Collider>().GetType();

        if (colliderType == typeof(MeshCollider))
        {
            MeshCollider thisCollider = gameObject.GetComponent<MeshCollider>();
            MeshCollider objectCollider = spawnObjectGameObject.GetComponent<MeshCollider>();
            thisCollider.sharedMesh = objectCollider.sharedMesh;
            thisCollider.convex = objectCollider.convex;
        }
        if (colliderType == typeof (BoxCollider))
        {
            BoxCollider thisCollider = gameObject.GetComponent<BoxCollider>();
            BoxCollider objectCollider = spawnObjectGameObject.GetComponent<BoxCollider>();
            thisCollider.center = objectCollider.center;
            thisCollider.size = objectCollider.size;
        }
        if (colliderType == typeof (SphereCollider))
        {
            SphereCollider thisCollider = gameObject.GetComponent<SphereCollider>();
            SphereCollider objectCollider = spawnObjectGameObject.GetComponent<SphereCollider>();
            thisCollider.center = objectCollider.center;
            thisCollider.radius = objectCollider.radius;
        }
        if (colliderType == typeof (CapsuleCollider))
        {
            CapsuleCollider thisCollider = gameObject.GetComponent<CapsuleCollider>();
            CapsuleCollider objectCollider = spawnObjectGameObject.GetComponent<CapsuleCollider>();
            thisCollider.center = objectCollider.center;
            thisCollider.radius = objectCollider.radius;
            thisCollider.height = objectCollider.height;
            thisCollider.direction = objectCollider.direction;
        }


        // Setting the count through the property also writes 0 into the new label.
        SpawnCount = 0;
    }

    void OnDisable()
    {
        ClearSpawnCount();
    }
}
