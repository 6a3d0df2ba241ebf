/*
 * Builds a width × height × depht grid of copies of obj and, every rate seconds, gives each idle
 * cell a chance equal to the slider value to start a Demo_08_13 rise; finished molecules call
 * InstantiateSphere to refill their cell.
 */
using UnityEngine;

public class GenerateVolume : MonoBehaviour
{
    public Slider slider;
    public int width = 10;
    public int height = 4;
    public int depht = 10;
    public Vector2 offset;
    float activateTime;
    float rate = 0.5f;
    public GameObject obj;
    public float temp = 0;
    private GameObject[,,] s;
    public float heightFly = 2.0f;
    // Use this for initialization
    void Start()
    {
        activateTime = Time.time + rate;

        // Each array index matches the copy's local grid position, offset in x and z, which lets
        // Demo_08_13 refill the same cell.
        s = new GameObject[width, height, depht];

        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                for (int z = 0; z < depht; z++)
                {
                    s[x,y,z] = Instantiate(obj) as GameObject;
                    s[x,y,z].transform.parent = transform;
                    s[x, y, z].transform.localPosition = new Vector3(x + offset.x, y, z + offset.y);
                }

            }

        }

    }
    public void Fire()
    {
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                for (int z = 0; z < depht; z++)
                {
                    FireMolecule(s[x,y,z]);
                }
            }
        }
    }

    void FireMolecule(GameObject molecule)
    {
        // obj needs an Animation on its first child and a RandomRot component; both are enabled
        // here.
        molecule.transform.GetChild(0).GetComponent<Animation>().enabled = true;
        molecule.GetComponent<RandomRot>().enabled = true;
    }
    // Update is called once per frame
    void Update()
    {
        temp = slider.value;
        if (Time.time >= activateTime)
        {
            Tick();
            activateTime = Time.time + rate;
        }
    }

    void Tick()
    {

        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                for (int z = 0; z < depht; z++)
                {
                    
                    // Cells already carrying Demo_08_13 are skipped; e.g. with 400 cells and temp
                    // 0.1 about 40 start per tick, and temp above 1 starts every idle cell.
                    if (!s[x,y,z].GetComponent<Demo_08_13>())
                        if (Random.Range(0f, 1f) < temp)
                        {
                            s[x, y, z].AddComponent<Demo_08_13>();
                            s[x, y, z].transform.GetComponent<Demo_08_13>().p = this;
                            s[x, y, z].GetComponent<Demo_08_13>().setPos(x, y, z);
                            // heightFly is copied when the component is added, so later changes
                            // affect only new rises.
                            s[x, y, z].GetComponent<Demo_08_13>().upCoeff = heightFly;
                        }

                }

            }

        }
    }

    public void InstantiateSphere(int x, int y, int z)
    {
        // A new copy fills the cell and is fired at once.
        s[x, y, z] = Instantiate(obj) as GameObject;
        s[x, y, z].transform.parent = transform;
        s[x, y, z].transform.localPosition = new Vector3(x + offset.x, y, z + offset.y);
        FireMolecule(s[x, y, z]);
    }

}
