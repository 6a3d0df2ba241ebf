/*
 * Builds a small cube figure and animates it. Generate picks the next of three eight-cell shapes
 * in turn and spawns one cube per cell on a line in front of the figure, recording each cube's
 * line spot and its target cell. Build tweens every cube to its target cell and OnStartPositions
 * tweens them back, both with DOTween over two seconds. The isAnimating flag, shared by these
 * calls, blocks new spawns and new moves until the last tween of a run has finished, and then
 * buildComplete or dislocateComplete is invoked. Generate must run before Build or
 * OnStartPositions has anything to move.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GenerateCubs : MonoBehaviour
{
    public Material cubeMaterial;

    /// <summary>
    /// Pairs a cube's spawn spot on the line with its cell in the figure; Vector picks which one an
    /// animation moves toward, and any value other than BUILDING falls back to the spawn spot.
    /// </summary>
    private class CubePositions
    {
        public CubePositions(Vector3 _start, Vector3 _desire)
        {
            DesirePositions = _desire;
            StartPositions = _start;
        }

        public Vector3 DesirePositions { get; set; }

        public Vector3 StartPositions { get; set; }

        public Vector3 Vector(AnimationType _type)
        {
            switch (_type)
            {
                case AnimationType.BUILDING:
                    return DesirePositions;
                case AnimationType.DISLOCATED:
                    return StartPositions;
                default:
                    return StartPositions;
            }
        }
    }

    private System.Random random;
    private Dictionary<GameObject, CubePositions> items;
    public int number = 8;
    /// <summary>
    /// Callbacks that callers may replace; each is invoked once per finished Build or
    /// OnStartPositions run, after isAnimating has been cleared, so a handler may start the next
    /// move.
    /// </summary>
    public Action buildComplete = () => { Debug.Log("buildComplete"); };
    public Action dislocateComplete = () => { Debug.Log("dislocateComplete"); };

    public enum AnimationType
    {
        BUILDING = 0,
        DISLOCATED = 1
    }

    private List<Vector3> FIRST_BODY = new List<Vector3>()
    {
        new Vector3(0, 0, -2),
        new Vector3(0, 0, -1),
        new Vector3(0, 0, 0),
        new Vector3(0, 0, 1),
        new Vector3(0, 1, -1),
        new Vector3(-1, 0, -1),
        new Vector3(1, 0, -1),
        new Vector3(0, -1, -1),
    };

    private List<Vector3> SECOND_BODY = new List<Vector3>()
    {
        new Vector3(0, 0, 0),
        new Vector3(0, 0, 1),
        new Vector3(0, 1, 0),
        new Vector3(0, 1, 1),
        new Vector3(-1, 0, 0),
        new Vector3(-1, 0, 1),
        new Vector3(-1, 1, 0),
        new Vector3(-1, 1, 1),
    };

    private List<Vector3> THIRD_BODY = new List<Vector3>()
    {
        new Vector3(0, 0, -1),
        new Vector3(0, 0, 0),
        new Vector3(0, 0, 1),
        new Vector3(1, 0, -1),
        new Vector3(1, 0, 1),
        new Vector3(2, 0, -1),
        new Vector3(2, 0, 0),
        new Vector3(2, 0, 1),
    };

    /// <summary>
    /// Built lazily by BODIES in the order first, second, third; Generate walks it with CURRENT and
    /// wraps from the last back to the first.
    /// </summary>
    private LinkedList<List<Vector3>> bodies;

    public LinkedList<List<Vector3>> BODIES
    {
        get
        {
            if (bodies == null)
            {
                bodies = new LinkedList<List<Vector3>>();
                bodies.AddLast(FIRST_BODY);
                bodies.AddLast(SECOND_BODY);
                bodies.AddLast(THIRD_BODY);
            }

            return bodies;
        }
    }

    private LinkedListNode<List<Vector3>> CURRENT;
    private bool isAnimating;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Returns false and leaves the current cubes alone while a move is running; otherwise destroys
    /// the old cubes and starts a new dictionary, so only the newest figure is tracked.
    /// </summary>
    private bool GenerateItems(List<Vector3> coordinates)
    {
        if (!isAnimating)
        {
            DestroyOldItems();
            items = new Dictionary<GameObject, CubePositions>();

            random = new System.Random();

            for (int i = 0; i < coordinates.Count; i++)
            {
                GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                cube.transform.parent = transform;
                cube.transform.localScale = Vector3.one;
                cube.GetComponent<MeshRenderer>().material = cubeMaterial;

                cube.transform.localPosition = CreatePositionOnLine(i);
                cube.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

                // The start spot is read back from the transform just set, so it is the line
                // position in the parent's local space.
                items.Add(cube, new CubePositions(cube.transform.localPosition, coordinates[i]));
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Spreads cubes to alternating sides of x = 0, each one step further out: index 0 gives x = 1,
    /// 1 gives -2, 2 gives 3, 3 gives -4, all at z = -5.
    /// </summary>
    private Vector3 CreatePositionOnLine(int index)
    {
        Vector3 position = Vector3.zero;
        position.z = -5;

        if (index % 2 == 0)
        {
            position.x = 2 * ((index + 1) / 2f);
        }
        else
        {
            position.x = -2 * ((index + 1) / 2f);
        }

        return position;
    }

    private void DestroyOldItems()
    {
        if (items != null)
        {
            List<GameObject> keys = items.Keys.ToList();

            while (keys.Count > 0)
            {
                // Works on a copy of the keys, taking from the end; Destroy removes each object at
                // the end of the frame, and the caller then replaces the dictionary.
                GameObject val = keys[keys.Count - 1];

                if (keys.Remove(val))
                {
                    Destroy(val);
                }
            }
        }
    }

    private bool AnimationIsCompliteness(AnimationType _type)
    {
        List<GameObject> keys = items.Keys.ToList();

        foreach (var item in keys)
        {
            Vector3 vector3 = item.transform.localPosition;
            Vector3 dest = items[item].Vector(_type);

            if (Math.Abs(Vector3.Distance(vector3, dest)) > 0.01f)
            {
                return false;
            }
        }

        return true;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// isAnimating is set only when there are items to move, and is cleared when the last tween
    /// finishes.
    /// </summary>
    private IEnumerator Animate(AnimationType _type)
    {
        // With no cubes no tween starts, so no completion callback fires for that run.
        isAnimating = items != null && items.Count > 0;

        if (items != null)
        {
            List<GameObject> objects = items.Keys.ToList();

            // Shared by every completion closure; the callback fires only when the count reaches
            // the number of cubes, that is, after the slowest of the 2-second tweens ends.
            int completeCount = 0;

            foreach (var go in objects)
            {
                Vector3 desirePosition = items[go].Vector(_type);
                go.transform.DOLocalMove(desirePosition, 2f).OnComplete(() =>
                {
                    completeCount++;

                    if (completeCount == objects.Count)
                    {
                        isAnimating = false;
                        //OnCompliteness
                        switch (_type)
                        {
                            case AnimationType.BUILDING:
                                buildComplete();
                                break;
                            case AnimationType.DISLOCATED:
                                dislocateComplete();
                                break;
                        }
                    }
                });
            }
        }

        // The coroutine ends after one frame; the tweens keep running on their own and the
        // closures finish the run.
        yield return new WaitForEndOfFrame();
    }

    private Vector3 IterateVectorByRandomAxis(Vector3 source)
    {
        Vector3 v;
        int randomIndexAxis = random.Next(0, 3);
        switch (randomIndexAxis)
        {   
            case 0:
                v = new Vector3(source.x, source.y, source.z + 1);
                break;
            case 1:
                v = new Vector3(source.x, source.y + 1, source.z);
                break;
            case 2:
                v = new Vector3(source.x + 1, source.y, source.z);
                break;
            default:
                v = source;
                break;
        }

        return v;
    }

    public bool Generate()
    {
        if (CURRENT == null)
        {
            CURRENT = BODIES.First;
        }
        else
        {
            // The position moves on before GenerateItems checks isAnimating, so it still advances
            // when that call returns false.
            CURRENT = CURRENT.Next == null ? BODIES.First : CURRENT.Next;
        }

        return GenerateItems(CURRENT.Value);
    }

    public bool Build()
    {
        // Returns true when the move was started, false when one is still running.
        if (!isAnimating)
        {
            StartCoroutine(Animate(AnimationType.BUILDING));
            return true;
        }

        return false;
    }

    public bool OnStartPositions()
    {
        if (!isAnimating)
        {
            StartCoroutine(Animate(AnimationType.DISLOCATED));
            return true;
        }

        return false;
    }
}
