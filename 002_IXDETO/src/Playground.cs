/*
 * Singleton Unity component that holds a square grid of placement points in its own local space
 * and tracks which points placed elements cover. Elements report placement and pick-up through
 * OnElementBehaviourPlaced and OnElementStartMovement, and each element's covered block is kept in
 * a map. After every change the flat occupied list is rebuilt from that map; the free-point search
 * and the gizmos read it. FullReset destroys placed elements, clears all tracking, rebuilds the
 * grid and resets the connection manager. The grid is built in Start, so point queries need Start
 * to have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CircuitLib;
using UnityEngine;

public class Playground : MonoBehaviour
{
    /// <summary>
    /// Number of points per side; the grid holds PlaygroundSize squared points.
    /// </summary>
    public int PlaygroundSize = 25;

    public PlaygroundPalette Palette;
    public PlaygroundConnectionManager PlaygroundConnectionManager;
    public PlaygroundMessagesManager PlaygroundMessagesManager;
    public PlaygroundConfigurator Configurator;
    public PlaygroundZoomZoneManager ZoomZoneManager;

    public GameObject[] Schemes;

    private List<PlaygroundPoint> allOccupiedPoints = new List<PlaygroundPoint>();

    private List<ElementBehaviour> elementsBehaviours = new List<ElementBehaviour>();

    private List<ElementBehaviour> placedElementBehaviours = new List<ElementBehaviour>();

    /// <summary>
    /// For each placed element, the grid points it covers; allOccupiedPoints is the union of these
    /// lists.
    /// </summary>
    private Dictionary<ElementBehaviour, List<PlaygroundPoint>> occupiedPointToElementsMap = new Dictionary<ElementBehaviour, List<PlaygroundPoint>>(); 

    private PlaygroundPoint[][] points;

    private bool mIsActivated;

    public static Playground Instance { get; private set; }

    public bool IsRunnning { get; set; }

    /// <summary>
    /// Setting this sends "activate" or "deactivate" to the PlayMakerFSM on the same GameObject,
    /// even when the value does not change.
    /// </summary>
    public bool IsActived
    {
        get { return mIsActivated; }
        set
        {
            mIsActivated = value;

            GetComponent<PlayMakerFSM>()
                .SendEvent(mIsActivated
                    ? "activate"
                    : "deactivate");
        }
    }

    public bool IsSwitcherEnable { get; set; }

    public bool IsReostatEnable { get; set; }

    public bool IsResistorEnable { get; set; }

    public int CountOfPlacedElements
    {
        get { return placedElementBehaviours.Count; }
    }

    public void ChangeConfigurator()
    {
        Palette.Init();
        FullReset();
    }

    public void AddElementBehaviour(ElementBehaviour elementBehaviour)
    {
        elementsBehaviours.Add(elementBehaviour);
    }

    /// <summary>
    /// Compares in local space, where grid points sit at z 0. The target's local z is kept, but it
    /// adds the same amount to every distance, so the chosen point is the nearest in x and y. On a
    /// tie the first point found wins, lowest i and then lowest j.
    /// </summary>
    public PlaygroundPoint GetNearestPlaygroundPoint(Transform target)
    {
        Vector3 targetPoint = transform.InverseTransformPoint(target.position);

        int iRes = 0;
        int jRes = 0;
        float minDist = float.MaxValue;

        for (int i = 0; i < PlaygroundSize; i++)
        {
            for (int j = 0; j < PlaygroundSize; j++)
            {
                Vector3 point = new Vector3();
                point.x = points[i][j].Point.x;
                point.y = points[i][j].Point.y;
                point.z = 0;
                var dist = Vector3.Distance(point, targetPoint);
                if (dist < minDist)
                {
                    minDist = dist;
                    iRes = i;
                    jRes = j;
                }
            }
        }
        return points[iRes][jRes];
    }
    
    public PlaygroundPoint GetPointByCoordinates(int i, int j)
    {
        return points[i][j];
    }

    /// <summary>
    /// Same search, but occupied points are skipped. If every point is occupied, minDist stays at
    /// float.MaxValue and the method returns false with a null point.
    /// </summary>
    public bool GetNearestFreePlaygroundPoint(Transform target, out PlaygroundPoint resultPoint)
    {
        Vector3 targetPoint = transform.InverseTransformPoint(target.position);

        int iRes = 0;
        int jRes = 0;
        float minDist = float.MaxValue;

        for (int i = 0; i < PlaygroundSize; i++)
        {
            for (int j = 0; j < PlaygroundSize; j++)
            {
                if (allOccupiedPoints.Contains(points[i][j]))
                {
                    continue;
                }

                Vector3 point = new Vector3();
                point.x = points[i][j].Point.x;
                point.y = points[i][j].Point.y;
                point.z = 0;
                var dist = Vector3.Distance(point, targetPoint);
                if (dist < minDist)
                {
                    minDist = dist;
                    iRes = i;
                    jRes = j;
                }
            }
        }

        if (Math.Abs(minDist-float.MaxValue) < 0.1f)
        {
            resultPoint = null;
            return false;
        }
        resultPoint = points[iRes][jRes];
        return true;
    }

    /// <summary>
    /// Marks a 5 by 5 block centred on the element's current point, clipped at the grid edges: an
    /// element at a corner such as (0,0) covers 9 points, one with room on all sides covers 25. The
    /// four sign combinations repeat points when k or l is 0, hence the Contains checks.
    /// Dictionary.Add throws if the element is already in the map, so a second placement must be
    /// preceded by OnElementStartMovement.
    /// </summary>
    public void OnElementBehaviourPlaced(ElementBehaviour elementBehaviour)
    {
        int[] indexes = GetPlaygroundPointCoordinates(elementBehaviour.CurrentPoint);

        int i = indexes[0]; int j = indexes[1];

        List<PlaygroundPoint> myPoints = new List<PlaygroundPoint>();

        for (int k = 0; k <= 2; k++)
        {
            for (int l = 0; l <= 2; l++)
            {
                if ((i + k) < PlaygroundSize)
                {
                    if ((j + l) < PlaygroundSize)
                    {
                        PlaygroundPoint p = points[i + k][j + l];
                        if (!myPoints.Contains(p))
                        {
                            myPoints.Add(p);
                        }
                    }

                    if ((j - l) >= 0)
                    {
                        PlaygroundPoint p = points[i + k][j - l];
                        if (!myPoints.Contains(p))
                        {
                            myPoints.Add(p);
                        }
                    }
                }

                if ((i - k) >= 0)
                {
                    if ((j + l) < PlaygroundSize)
                    {
                        PlaygroundPoint p = points[i - k][j + l];
                        if (!myPoints.Contains(p))
                        {
                            myPoints.Add(p);
                        }
                    }

                    if ((j - l) >= 0)
                    {
                        PlaygroundPoint p = points[i - k][j - l];
                        if (!myPoints.Contains(p))
                        {
                            myPoints.Add(p);
                        }
                    }
                }
            }
        }
        occupiedPointToElementsMap.Add(elementBehaviour, myPoints);
        placedElementBehaviours.Add(elementBehaviour);

        RecalculateOccupiedPoints();

    }

    /// <summary>
    /// Frees the element's block so that elements can be placed there again.
    /// </summary>
    public void OnElementStartMovement(ElementBehaviour elementBehaviour)
    {
        placedElementBehaviours.Remove(elementBehaviour);
        occupiedPointToElementsMap.Remove(elementBehaviour);
        RecalculateOccupiedPoints();
    }

    public bool IsElementPlaced(ElementBehaviour elementBehaviour)
    {
        return placedElementBehaviours.Contains(elementBehaviour);
    }

    /// <summary>
    /// Matches by reference, so only points of the current grid are found; any other point yields
    /// {0, 0}.
    /// </summary>
    public int[] GetPlaygroundPointCoordinates(PlaygroundPoint point)
    {
        for (int i = 0; i < PlaygroundSize; i++)
        {
            for (int j = 0; j < PlaygroundSize; j++)
            {
                if (ReferenceEquals(points[i][j], point))
                {
                    return new int[] { i, j };
                }
            }
        }
        return new int[2] { 0, 0 };
    }

    /// <summary>
    /// Iterates a copy, so the loop is unaffected if DestroyElement changes the placed list. Init
    /// then builds new point objects, so references into the old grid no longer match.
    /// </summary>
    public void FullReset()
    {
        foreach (ElementBehaviour elem in placedElementBehaviours.ToArray())
        {
            elem.DestroyElement();
        }

        allOccupiedPoints = new List<PlaygroundPoint>();
        elementsBehaviours = new List<ElementBehaviour>();
        placedElementBehaviours = new List<ElementBehaviour>();
        occupiedPointToElementsMap = new Dictionary<ElementBehaviour, List<PlaygroundPoint>>();

        Init();

        PlaygroundConnectionManager.FullReset();

    }

    /// <summary>
    /// Triggers each placed element's short-circuit handling, then clears all connections; the
    /// elements stay placed.
    /// </summary>
    public void ShortCircuit()
    {
        foreach (ElementBehaviour elem in placedElementBehaviours.ToArray())
        {
            elem.ShortCircuit();
        }

        PlaygroundConnectionManager.FullReset();
    }

    /// <summary>
    /// Rebuilds the union of all covered points without duplicates; a point shared by neighbouring
    /// blocks appears once.
    /// </summary>
    private void RecalculateOccupiedPoints()
    {
        allOccupiedPoints = new List<PlaygroundPoint>();

        Dictionary<ElementBehaviour, List<PlaygroundPoint>>.ValueCollection vals = occupiedPointToElementsMap.Values;

        foreach(List<PlaygroundPoint> pointsList in vals)
        {
            foreach (PlaygroundPoint point in pointsList)
            {
                if (!allOccupiedPoints.Contains(point))
                {
                    allOccupiedPoints.Add(point);
                }
            }
        }

    }

    /// <summary>
    /// Instance is set in Awake so that other components can use it from their Start.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }

    private void Start() {
        Init();
    }

    private void Update() {
    }

    private void Init()
    {
        points = new PlaygroundPoint[PlaygroundSize][];
        for (int i = 0; i < PlaygroundSize; i++)
        {
            points[i] = new PlaygroundPoint[PlaygroundSize];
            for (int j = 0; j < PlaygroundSize; j++)
            {
                points[i][j] = new PlaygroundPoint();
                // Cell centres span about -0.5 to 0.5: for a size of 25, i 0 gives -0.48 and i 24
                // gives 0.48, with points 0.04 apart.
                points[i][j].Point = new Vector2()
                {
                    x = (float) (i) / (float) (PlaygroundSize) - 0.5f + 0.5f / (float) (PlaygroundSize),
                    y = (float) (j) / (float) (PlaygroundSize) - 0.5f + 0.5f / (float) (PlaygroundSize)
                };
            }
        }

        RecalculateOccupiedPoints();
    }

    /// <summary>
    /// Editor aid: draws a small yellow sphere at each occupied point, converted back to world
    /// space.
    /// </summary>
    private void OnDrawGizmos()
    {
        foreach (var point in allOccupiedPoints)
        {
            Vector3 pos = new Vector3();
            pos.x = point.Point.x;
            pos.y = point.Point.y;
            pos.z = 0;

            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(transform.TransformPoint(pos), 0.1f);

        }
    }

}
