/*
 * Copies PlayMaker variable values onto the shared Plot.Instance graph, changing only the settings
 * whose variables are assigned. OnEnter caches the instance and applies the values once, then
 * finishes unless EveryFrame is set, in which case OnUpdate reapplies them every frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("CustomGUI")]
public class PlotController : FsmStateAction
{

	public FsmBool Show;
	public FsmFloat MinX;
	public FsmFloat MaxX;
	public FsmFloat MinY;
	public FsmFloat MaxY;
	public FsmFloat XPosition;
	public FsmFloat YPosition;
	public FsmFloat XScale;
	public FsmFloat YScale;
	public bool EveryFrame;
	
	Plot plot;
	
	bool setShow = false;
	bool setMinX = false;
	bool setMaxX = false;
	bool setMinY = false;
	bool setMaxY = false;
	bool setXPosition = false;
	bool setYPosition = false;
	bool setXScale = false;
	bool setYScale = false;


	public override void Reset()
	{
		// With UseVariable on and no variable picked, each field reads as None, so a freshly reset
		// action leaves the plot unchanged.
		Show = new FsmBool() {UseVariable = true};
		MinX = new FsmFloat() {UseVariable = true};
		MaxX = new FsmFloat() {UseVariable = true};
		MinY = new FsmFloat() {UseVariable = true};
		MaxY = new FsmFloat() {UseVariable = true};
		XPosition = new FsmFloat() {UseVariable = true};
		YPosition = new FsmFloat() {UseVariable = true};
		XScale = new FsmFloat() {UseVariable = true};
		YScale = new FsmFloat() {UseVariable = true};
	}
	public override void OnEnter()
	{
		// OnUpdate reuses this cached reference, so it depends on OnEnter having run first.
		plot = Plot.Instance;
		PlotControll();
		if(!EveryFrame) Finish ();
	}

	public override void OnUpdate()
	{
		if(EveryFrame)
		 PlotControll();
	}

	private void PlotControll() {
		if(!Show.IsNone)
		{
			if(Show.Value)
				plot.ShowGraphic = true;
			else
				plot.ShowGraphic = false;
		}
		if(!MinX.IsNone)
		{
			plot.MinX = MinX.Value;
		}
		if(!MaxX.IsNone)
		{
			plot.MaxX = MaxX.Value;
		}
		if(!MinY.IsNone)
		{
			plot.MinY = MinY.Value;
		}
		if(!MaxY.IsNone)
		{
			plot.MaxY = MaxY.Value;
		}
		if(!XPosition.IsNone)
		{
			plot.ScreenWCoeff = XPosition.Value;
		}
		if(!YPosition.IsNone)
		{
			plot.ScreenHCoeff = YPosition.Value;
		}
		if(!XScale.IsNone)
		{
			// Only one axis changes here and z is forced to 0; scale (2,3,1) with XScale 5 becomes
			// (5,3,0).
			plot.Scale = new Vector3(XScale.Value, plot.Scale.y, 0f);
		}
		if(!YScale.IsNone)
		{
			plot.Scale = new Vector3(plot.Scale.x, YScale.Value, 0f);
		}
		// Called even when every field is None.
		plot.UpdatePos();
	}
}
