using System.Collections.Generic;
using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// Lazily created singleton holding the axis geometry, label texts and data lines for the 2D
/// overlay; all coordinates are in a unit space scaled by ScaleOx and ScaleOy.
/// </summary>
public class Plot
{	// 2D axis

	public const int CountOfOx = 6;	// the number of breaks for the OX axis
	public const int CountOfOy = 7;	// the number of breaks for the OY axis
	public const float ScaleOx = 1f;	// the scale of the OX
	/// <summary>
	/// OY is drawn shorter than OX; AxisOY places its arrow tip at ScaleOy + 0.1, i.e. 0.8105263.
	/// </summary>
	public const float ScaleOy = 0.7105263f;	// the scale of the OY
	
	
	/// We use this variable to check initialization status
	private bool isInited = false;
	[HideInInspector]
	public  Material M;
	[HideInInspector]
	public GameObject graphicPosGO;	// the center of graphic
	[HideInInspector]
	public  Font TextFont;	// the font of the axis labels
	[HideInInspector]
	public  Material Background;	// the material of the axis

	public Vector3 Scale = new Vector3(0.75f, 0.75f, 0f); // the size of graphic on screen

	float maxX; // Максимальное значение по X
	float maxY; // Максимальное значение по Y
	float minX; // Минимальное значение по X
	float minY; // Минимальное значение по Y

	public float ScreenWCoeff = 0.25f; // the horizontal position of graphic on screen
	public float ScreenHCoeff = 0.25f; // the vertical position of graphic on screen

	private bool toRecalcAxis = true;
	
	private static Plot instance;

	/// <summary>
	/// Gets the singletone instance of plot.
	/// </summary>
	/// <value>
	/// The instance.
	/// </value>
	public static Plot Instance
	{
		get 
		{
			if (instance==null)
			{
				// Init runs inside the getter, so the first access to Instance also creates
				// graphicPosGO and loads resources.
				instance = new Plot();
				instance.Init();
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Clears plot from memory
	/// </summary>
	public static void Delete()
	{
		// Only drops the reference; the next Instance access builds a fresh plot with a new
		// graphicPosGO.
		instance = null;
	}

	/// <summary>
	/// Gets or sets the lines.
	/// </summary>
	/// <value>
	/// The lines.
	/// </value>
	[HideInInspector]
	public List<GraphicLine> Lines = new List<GraphicLine>();

	public float MaxX 
	{
		get {return maxX;}
		set 
		{
			// Exact float comparison: assigning the same value leaves the axis cached and the
			// lines untouched.
			if(value == maxX)
				return; 
			// Marks the axis stale; the rebuild happens lazily in RecalcAxis before the next
			// render.
			toRecalcAxis = true;
			maxX = value;
			foreach (var line in this.Lines) {
				line.MaxX = value;	
			}
		}
	}

	private bool show=false;

	public bool ShowGraphic
	{
		get {
			return show;
		}

		set {
			show = value;
		}
	}

	public float MaxY 
	{
		get {return maxY;}
		set
		{
			if(value == maxY)
				return; 
			toRecalcAxis = true;
			maxY = value;
			foreach (var line in this.Lines) {
				line.MaxY = value;	
			}
		}
	}
	public float MinX 
	{
		get {return minX;}
		set
		{
			if(value == minX)
				return; 
			toRecalcAxis = true;
			minX = value;
			foreach (var line in this.Lines) {
				line.MinX = value;	
			}
		}
	}

	public float MinY 
	{
		get {return minY;}
		set
		{
			if(value == minY)
				return; 
			toRecalcAxis = true;
			minY = value;
			foreach (var line in this.Lines) {
				line.MinY = value;	
			}
		}
	}


	/// <summary>
	/// The cached axis points.
	/// </summary>
	/// <value>
	/// The axis points.
	/// </value>
	public readonly List<Vector3> axisPoints = new List<Vector3> ();

	/// <summary>
	/// Adds the four corners of a line segment quad to the target list
	/// </summary>
	/// <param name="targetArray">Target array.</param>
	/// <param name="startPoint">Start point.</param>
	/// <param name="endPoint">End point.</param>
	/// <param name="width">Width of line.</param>
	public static void AddLine(List<Vector3> targetArray, Vector2 startPoint, Vector2 endPoint, float width = 0.01f)
	{
		var normal = (endPoint - startPoint).normalized;
		// Perpendicular offset of half the width on each side, so the four corners form one quad
		// for GL.QUADS. If start equals end, the normal is zero and the quad collapses.
		var dw = new Vector2 (-normal.y, normal.x) * width / 2;

		targetArray.Add (new Vector3 (startPoint.x - dw.x, startPoint.y - dw.y, 0));
		targetArray.Add (new Vector3 (startPoint.x + dw.x, startPoint.y + dw.y, 0));
		targetArray.Add (new Vector3 (endPoint.x + dw.x, endPoint.y + dw.y, 0));
		targetArray.Add (new Vector3 (endPoint.x - dw.x, endPoint.y - dw.y, 0));
	}

	/// <summary>
	/// Adds the four corners of a line segment quad, scaled by the axis scales, to the target list
	/// </summary>
	/// <param name="targetArray">Target array.</param>
	/// <param name="startPoint">Start point.</param>
	/// <param name="endPoint">End point.</param>
	/// <param name="width">Width of line.</param>
	public static void AddLineWithScale(List<Vector3> targetArray, Vector2 startPoint, Vector2 endPoint, float width = 0.01f)
	{
		var normal = (endPoint - startPoint).normalized;
		var dw = new Vector2 (-normal.y, normal.x) * width / 2;
		
		// Only the endpoints are scaled; the width offset is not, so line thickness stays the same
		// on both axes.
		targetArray.Add (new Vector3 (startPoint.x*ScaleOx - dw.x, startPoint.y*ScaleOy - dw.y, 0));
		targetArray.Add (new Vector3 (startPoint.x*ScaleOx + dw.x, startPoint.y*ScaleOy + dw.y, 0));
		targetArray.Add (new Vector3 (endPoint.x*ScaleOx + dw.x, endPoint.y*ScaleOy + dw.y, 0));
		targetArray.Add (new Vector3 (endPoint.x*ScaleOx - dw.x, endPoint.y*ScaleOy - dw.y, 0));
	}

	/// <summary>
	/// Call this if you changed the 'lines', 'graph position'
	/// </summary>
	public void InvalidateLines ()
	{
		// Pushes the plot's current min and max into every line, for lines added after the last
		// range change.
		ResetMinMax ();
	}

	private void Init()
	{
		// Builds a vertex-coloured, alpha-blended, no-depth-write material from inline shader
		// source, so GL.Color takes effect on the axis and line quads.
		M = new Material("Shader \"Lines/Colored Blended\" {SubShader { Pass {   BindChannels { Bind \"Color\",color }   Blend SrcAlpha OneMinusSrcAlpha   ZWrite Off Cull Off Fog { Mode Off }} } }");
		graphicPosGO = new GameObject ("graphicPosGO");
		// Destroying this object resets the singleton through the attached component.
		graphicPosGO.AddComponent<CallDeleteOnPlotOnDestroy>();
		graphicPosGO.transform.localScale = Scale;

		TextFont = Resources.Load ("arial") as Font;
		Background = Resources.Load ("PlotBackground") as Material;

		// Setting each bound from its default 0 flags the axis for recalculation, so RecalcAxis
		// below actually builds it.
		this.MaxX =  10;
		this.MaxY =  10;
		this.MinX = -10;
		this.MinY = -10;
		RecalcAxis ();

		isInited = true;
	}

	public void Start ()
	{
	}

	private static double RoundSign(double x, int n)
	{
		if (x == 0) return 0;
		// Rounds x to n significant digits. Example: x = 3.3, n = 1 gives power 0 and result 3; x
		// = 16.67 gives power -1 and result 20.
		var power = n - (int)Math.Log10(Math.Abs(x)) - 1;
		
		// For values below 1, the truncating cast does not account for the extra leading zero, so
		// one more digit is kept. Example: 0.25, n = 1 gives power 1 and result 0.3. This also
		// applies to every negative x.
		if (x < 1)
			power++;
		
		return Math.Round(x*Math.Pow(10, power))/Math.Pow(10, power);
	}
	
	private static double TruncateSign(double x, int n)
	{
		if (x == 0) return 0;
		var power = n - (int)Math.Log10(Math.Abs(x)) - 1;
		
		if (x < 1)
			power++;
		
		return Math.Truncate(x*Math.Pow(10, power))/Math.Pow(10, power);
	}

	/// <summary>
	/// Will recalculate axis only if needed.
	/// </summary>
	public void RecalcAxis ()
	{
		if (toRecalcAxis) {
			this.ResetMinMax ();
			this.axisPoints.Clear ();
			// Axis labels live in a shared static list, so they are cleared together with the axis
			// points to avoid duplicates.
			TextToOut.Texts.Clear ();

			AxisOX ();
			AxisOY ();
			this.toRecalcAxis = false;
		}
	}

	private void ResetMinMax ()
	{
		foreach (var l in this.Lines) {
			l.MaxX = this.maxX; l.MaxY = this.maxY; l.MinX = this.minX; l.MinY = this.minY;
		}
	}

	/// <summary>
	/// Call this when you changed the screen resolution after Start()
	/// </summary>
	public void UpdatePos ()
	{
		int width = Screen.width, heigth = Screen.height;
		
		
		graphicPosGO.transform.localScale = Scale;
		// Assumes a camera space where the vertical extent is -1..1 and the horizontal extent is
		// -aspect..aspect; the origin is offset from the bottom-left corner by ScreenWCoeff and
		// ScreenHCoeff.
		float k=(float)width/(float)heigth;
		graphicPosGO.transform.position=new Vector3(-k+ScreenWCoeff,-1+ScreenHCoeff,0);
	}

	// Процедура вычерчивания оси ОХ
	private void AxisOX ()
	{
		var dx = MaxX - MinX;

		AddLine (this.axisPoints, new Vector2 (0, 0), new Vector2 (1, 0), 0.01f);

		// вычисление шага
		var step = (float)RoundSign(dx / CountOfOx, 1);

		// Skips the ticks when the step rounds to almost nothing, including a zero or negative
		// range, which would otherwise make the loop below endless or empty.
		if (step < dx / 10000) return;
		// шаг доп. делений
		var substep = (step / 10) / dx * ScaleOx;

		
		// x - старый масштаб, x1 - с учетом ScaleOx

		// вывод координат
		float x = 0;
		// Major ticks start at MinX and stop before MaxX. With step 3 and range 20, the labels
		// read -10, -7, …, 8.
		while (x < dx)
		{ 
			float x1 = x*ScaleOx / dx;		
			AddLine (this.axisPoints, new Vector2 (x1, -0.04f), new Vector2 (x1, 0), 0.01f);

			// вывод доп. координат
			for (int i = 1; i < 10; ) 
			{
				// No minor ticks are drawn after the last major tick, where a full step would run
				// past the axis end.
				if (x + step > dx)
				{
					break;
				}
				// Each fifth minor tick is drawn as long as a major tick.
				AddLine (this.axisPoints, new Vector2 (x1 + substep * i, (i % 5 == 0)? -0.04f : -0.02f), new Vector2 (x1 + substep * i, 0), 0.002f);
				i = i+1; 
			}

			
			// вывод строк на координатных осях
			TextToOut.Texts.Add(new TextToOut((x+MinX).ToString(CultureInfo.InvariantCulture), new Vector2(x*ScaleOx / dx, -0.05f), TextFont));

			x += step;
		}
		
		// Arrowhead quad at the end of the axis, stretching from ScaleOx to 1.1·ScaleOx.
		this.axisPoints.Add(new Vector3(ScaleOx, 0.02f, 0));
		this.axisPoints.Add(new Vector3(1.1f*ScaleOx, 0, 0));
		this.axisPoints.Add(new Vector3(1.1f*ScaleOx, 0, 0));
		this.axisPoints.Add(new Vector3(ScaleOx, -0.02f, 0));
	}

	
	// --------------------------------------------------------------------------------
	// Процедура вычерчивания оси ОY
	private void AxisOY ()
	{
		var dy = MaxY - MinY;

		AddLine (this.axisPoints, new Vector2 (0, 0), new Vector2 (0, ScaleOy), 0.01f);

		// вычисление шага
		var step = (float)RoundSign(dy / CountOfOy, 1);
		// Same guard as on OX: a degenerate step skips all ticks and labels.
		if (step < dy / 10000) return;
		// шаг доп. делений
		var substep = (step / 10) / dy * ScaleOy;

		// y - старый масштаб, y1 - с учетом ScaleOy

		// вывод координат
		float y = 0;

		while (y < dy)
		{ 
			float y1 = y*ScaleOy / dy;
			AddLine (this.axisPoints, new Vector2 (-0.04f, y1), new Vector2 (0, y1), 0.01f);

			// вывод доп. координат
			for (int i = 1; i < 10; ) 
			{
				if (y + step > dy)
				{
					break;
				}
				AddLine (this.axisPoints, new Vector2 ((i%5==0)?-0.04f:-0.02f, y1 + substep * i), new Vector2 (0, y1 + substep * i), 0.002f);
				i = i+1; 
			}

			// The label sits left of the axis and 0.05 above its tick.
			TextToOut.Texts.Add(new TextToOut((y+MinY).ToString(CultureInfo.InvariantCulture), new Vector2(-0.1f, y*ScaleOy/dy + 0.05f), TextFont));
			y += step;
		}

		this.axisPoints.Add(new Vector3(0.02f, ScaleOy, 0));
		this.axisPoints.Add(new Vector3(0, 0.8105263f, 0));
		this.axisPoints.Add(new Vector3(0, 0.8105263f, 0));
		this.axisPoints.Add(new Vector3(-0.02f, ScaleOy, 0));
	}

	public static void SetVisible(bool visible)
	{
		Plot.Instance.show=visible;
	}
	
	public static bool IsVisible()
	{
		return Plot.Instance.show;
	}
}
