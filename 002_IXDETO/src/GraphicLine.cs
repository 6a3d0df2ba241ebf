/*
 * Holds a polyline of 2D points and, when enumerated, yields 3D vertices for it. Each point is
 * mapped from the MinX..MaxX and MinY..MaxY box into the unit square, and each consecutive pair
 * goes to Plot.AddLineWithScale. The result is cached in calculatedArray and rebuilt only when a
 * setter or Invalidate marks it dirty. Editing Coordinates in place does not mark it, so call
 * Invalidate afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GraphicLine : Object, IEnumerable, IEnumerable<Vector3>
{
    public List<Vector2> Coordinates;
    private readonly List<Vector3> calculatedArray = new List<Vector3>();
    private bool needToRecalculate = true;
    private bool normalized;

    private float lineWidth = 0.01f;
    private Color color = Color.red;

    public GraphicLine(List<Vector2> coordinates) : this(coordinates, new Color(0f, 0f, 0f, 1f))
    {
    }

    public GraphicLine(List<Vector2> coordinates, Color clr)
    {
        this.Coordinates = coordinates;
        this.CurrentColor = clr;
        this.needToRecalculate = true;
    }

    public GraphicLine()
        : this(new List<Vector2>(), new Color(0f, 0f, 0f, 1f))
    {
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        CheckRecalculate();
        return calculatedArray.GetEnumerator();
    }

    private float maxX, minX, maxY, minY;

    /// <summary>
    /// The bounds have private getters, and each setter marks the cache dirty even when the value
    /// is unchanged.
    /// </summary>
    public float MaxX { private get { return maxX; } set { maxX = value; needToRecalculate = true; } }

    public float MinX { private get { return minX; } set { minX = value; needToRecalculate = true; } }

    public float MaxY { private get { return maxY; } set { maxY = value; needToRecalculate = true; } }

    public float MinY { private get { return minY; } set { minY = value; needToRecalculate = true; } }

    public bool Normalized
    {
        get { return normalized; }
        set
        {
            // Unlike the bounds, setting an unchanged value leaves the cache alone.
            if (normalized == value)
            {
                return;
            }

            needToRecalculate = true;
            normalized = value;
        }
    }

    public float LineWidth
    {
        get { return lineWidth; }
        set
        {
            needToRecalculate = true;
            lineWidth = value;
        }
    }

    public Color CurrentColor
    {
        get { return color; }
        // Changing the colour does not mark the cache dirty, because the cached vertices are plain
        // Vector3 positions.
        set { color = value; }
    }

    public float ScaleX { get; set; }

    public float ScaleY { get; set; }

    public string Name { get; set; }

    public void Invalidate()
    {
        needToRecalculate = true;
    }

    public IEnumerator<Vector3> GetEnumerator()
    {
        CheckRecalculate();
        return calculatedArray.GetEnumerator();
    }

    private void CheckRecalculate()
    {
        if (this.needToRecalculate)
        {
            Recalculate();
        }
    }

    private void Recalculate()
    {
        this.calculatedArray.Clear();
        // Maps [Min, Max] to [0, 1]. With MinX 2 and MaxX 6, xScale is 0.25 and xOffset 0.5, so x
        // = 4 becomes 4 * 0.25 - 0.5 = 0.5.
        var xScale = 1f / (MaxX - MinX);
        var xOffset = MinX * xScale;
        var yScale = 1f / (MaxY - MinY);
        var yOffset = MinY * yScale;

        System.Func<Vector2, Vector2> getVector2 = vec => new Vector2(vec.x * xScale - xOffset, vec.y * yScale - yOffset);

        // Starts at 1 to pair each point with the one before it; fewer than two points leave the
        // array empty.
        for (var i = 1; i < Coordinates.Count; i++)
        {
            Plot.AddLineWithScale(calculatedArray, getVector2(Coordinates[i - 1]), getVector2(Coordinates[i]), lineWidth);
        }
        this.needToRecalculate = false;
    }
}
