/*
 * Drives a balance scale with two pans. Start freezes the legacy clip "Take 001" at its middle,
 * wires AddWeight and RemoveWeight to the pan chosen by targetScalepan, then lays out one weight
 * object per configured parameter set and hands each weight those callbacks. FixedUpdate maps the
 * mass difference between the pans to a clip time and eases the frozen clip toward it, so the beam
 * tilts by scrubbing the animation rather than playing it. The class also reports the weights
 * placed and whether the pans balance.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Weigher : MonoBehaviour
{
    [System.Serializable]
    public class WeightParameters
    {
        [SerializeField]
        public float mass;
        [SerializeField]
        public float scale;
        [SerializeField]
        public GameObject WeightPrefab;
    }
    public enum TargetScalepanForWeights
    {
        Left,
        Right
    }

    private float newAnimTime = 0;
    private float currentAnimTime = 0;
    public Scalepan SpLeft;
    public Scalepan SpRight;
    /// <summary>
    /// Display names by weight id; GetDescriptionWeight writes a blank for ids missing here.
    /// </summary>
    public static Dictionary<string, string> idToName = new Dictionary<string, string>
    {
        {"idWeightCar", "Автомобиль" },
        {"idWeightEraser", "Стерка" },
        {"idWeightMoto", "Мотоцикл" },
        {"idWeightPencil", "Карандаш" },
        {"idWeightPin", "Кнопка" },
        {"idWeight", "Груз" }
    };


    private List<Weight> ListOfWeights = new List<Weight>();

    public Transform SetOfWeight;
    public GameObject WeightPrefab;
    public TargetScalepanForWeights targetScalepan;
    public System.Action<Rigidbody> AddWeight;
    public System.Func<Rigidbody, bool> RemoveWeight;
    public List<WeightParameters> ListOfWeightParameters = new List<WeightParameters>();
    public float speed = 1f;
    public float WidhtBetweenWeights = 0.4f;
    private string str;
    public float DiffEps = 0.0001f;
    public string GetDescriptionWeight()
    {
        StringBuilder stringBuilder = new StringBuilder();
        foreach (var w in ListOfWeights)
        {
            if (w.SpawnCount > 0)
            {
                try
                {
                    stringBuilder.Append(idToName[w.IdName]);
                    stringBuilder.Append(": ");
                }
                catch (System.Exception)
                {
                    stringBuilder.Append(" ");
                }
                stringBuilder.Append(w.SpawnCount);
                stringBuilder.Append("x(");
                stringBuilder.Append(Weight.MassToString(w.Mass));
                stringBuilder.Append(") ");
            }
        }
        return stringBuilder.ToString();
    }

    void Start()
    {
        GetComponent<Animation>()["Take 001"].speed = 0;
        GetComponent<Animation>()["Take 001"].time = 1.65f;
        GetComponent<Animation>().Play("Take 001");
        // 1.65 is half of the 3.3-second range FixedUpdate uses, which is the level pose.
        currentAnimTime = newAnimTime = 1.65f;
        AddWeight = (rigidbody1) =>
        {
            // The switch runs on every call, so changing targetScalepan later sends new weights to
            // the other pan.
            switch (targetScalepan)
            {
                case TargetScalepanForWeights.Left:
                    SpLeft.AddWeight(rigidbody1);
                    break;
                case TargetScalepanForWeights.Right:
                    SpRight.AddWeight(rigidbody1);
                    break;
            }
        };
        RemoveWeight = (rigidbody1) =>
        {
            switch (targetScalepan)
            {
                case TargetScalepanForWeights.Left:
                    return SpLeft.RemoveWeight(rigidbody1);
                case TargetScalepanForWeights.Right:
                    return SpRight.RemoveWeight(rigidbody1);
                default:
                    return false;
            }
        };
        // Must come after both delegates are assigned, since CreateSetOfWeights copies them into
        // each Weight.
        CreateSetOfWeights();
    }

    public void CreateSetOfWeights()
    {
        ClearSetOfWeights();
        Vector3 ShiftForSetInstantiate = new Vector3(0f, 0f, -WidhtBetweenWeights);

        // Starts W × (Count / 2) up the z axis, with integer division, and steps back W for each
        // weight: with W = 0.4 and five entries the z offsets are 0.8, 0.4, 0, -0.4, -0.8; with
        // four they are 0.8, 0.4, 0, -0.4.
        Vector3 pos = SetOfWeight.localPosition - ShiftForSetInstantiate * (ListOfWeightParameters.Count / 2);
        for (int i = 0; i < ListOfWeightParameters.Count; ++i)
        {
            WeightParameters wp = ListOfWeightParameters[i];
            GameObject a = Instantiate(wp.WeightPrefab != null ? wp.WeightPrefab : WeightPrefab,
                pos, Quaternion.identity) as GameObject;

            a.transform.parent = transform;
            // Set again after parenting because Instantiate used pos as a world position.
            a.transform.localPosition = pos;
            a.transform.localRotation = Quaternion.identity;
            a.GetComponent<Weight>().Mass = wp.mass;
            a.transform.localScale = new Vector3(wp.scale, wp.scale, wp.scale);
            ListOfWeights.Add(a.GetComponent<Weight>());

            pos += ShiftForSetInstantiate;
        }

        foreach (var w in ListOfWeights)
        {
            w.AddWeightCallBack = AddWeight;
            w.RemoveWeightCallBack = RemoveWeight;
        }
    }

    public void ClearSetOfWeights()
    {
        foreach (var w in ListOfWeights)
        {
            Destroy(w.gameObject);
        }
        ListOfWeights.Clear();
    }

    public void ClearScalepans()
    {
        SpLeft.ClearList();
        SpRight.ClearList();

        foreach (var w in ListOfWeights)
        {
            w.ClearSpawnCount();
        }
    }

    public bool IsBalanced()
    {
        return Mathf.Abs(SpLeft.Mass - SpRight.Mass) < DiffEps;
    }

    public bool IsOverload()
    {
        if (IsBalanced())
            return false;
        // True when the left pan is heavier by at least DiffEps.
        return SpRight.Mass - SpLeft.Mass < 0;
    }

    void FixedUpdate()
    {
        if(str != string.Format("{0:F4}", SpLeft.Mass))
        {
            str = string.Format("{0:F4}", SpLeft.Mass);
        }

        GetComponent<Animation>()["Take 001"].speed = 0;
        GetComponent<Animation>()["Take 001"].time = 1.65f;
        if (Mathf.Abs(SpLeft.Mass - SpRight.Mass) < DiffEps) { newAnimTime = 1.65f; }//!!!!АНИМАЦИЯ
        else
        {
            // Logistic curve from 0 to 3.3: a left-minus-right difference of 0.001 gives 3.3 / (1
            // + e^-1) ≈ 2.41, -0.001 gives ≈ 0.89, and large differences settle at the ends.
            newAnimTime = 3.3f / (1.0f + Mathf.Exp(- 1000 * (SpLeft.Mass - SpRight.Mass)));
        }//!!!!АНИМАЦИЯ
        // Closes a share of speed × fixedDeltaTime of the gap each step, for example 2% with speed
        // 1 and a 0.02 s step, so the beam swings smoothly instead of jumping.
        currentAnimTime += (newAnimTime - currentAnimTime) * speed * Time.fixedDeltaTime;
        GetComponent<Animation>()["Take 001"].speed = 0;
        GetComponent<Animation>()["Take 001"].time = currentAnimTime;
        GetComponent<Animation>().Play("Take 001");
    }
}
