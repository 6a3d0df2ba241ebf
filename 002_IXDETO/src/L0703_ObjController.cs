/*
 * Controls one measured object. Activate plays "turn_up" forward or in reverse, swaps the moving
 * background and the highlight plane, and turns the fire emitters on or off. While the object is
 * active, Update stretches a two-point graph line to (elapsed, elapsed × speed), queues the "fly"
 * clip once turn-up ends, and every PeriodOfColorChange seconds moves emission to the next
 * Left/Right particle pair. Start registers the line with Plot and leaves the object inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class L0703_ObjController : MonoBehaviour
{
	public ParticleSystem[] Left;
	public ParticleSystem[] Right;
	public ParticleEmitter[] fire;
	public float speed = 383.33334f;
    public float PeriodOfColorChange = 1f;
    private List<Vector2> graphPointsArray = new List<Vector2>();
    public GameObject MovingBackground, HightLightPlane;
	public Color graphColor;
	
	private int currentParticleSystem;
	private float lastChangedTime;
	private bool isActive;
	private bool completed;
	private GraphicLine line;
	float startTime;

	public bool Completed
	{
		get
		{
			return completed;
		}
		set
		{
			completed = value;
		}
	}
	
	private void Start () {
		// The first point stays at the origin, and the second is the end that Update moves.
		graphPointsArray.Add(new Vector2());
		graphPointsArray.Add(new Vector2());
		line = new GraphicLine(graphPointsArray, graphColor);
	
		Plot.Instance.Lines.Add(line);
		Plot.Instance.InvalidateLines();
		Activate(false);
	}
	

	public void Activate(bool active){
		isActive = active;
		
		if(active){
			lastChangedTime = Time.time;
            gameObject.GetComponent<Animation>()["turn_up"].speed  = 1;
            gameObject.GetComponent<Animation>()["turn_up"].time = 0;
			gameObject.GetComponent<Animation>().Play("turn_up");
			startTime = Time.time;
            MovingBackground.SetActive(true);
            HightLightPlane.SetActive(false);

        }
        else
        {
            gameObject.GetComponent<Animation>()["turn_up"].speed = -1;
            // Reverse playback starts from the clip's end, so it runs back to the first frame.
            gameObject.GetComponent<Animation>()["turn_up"].time = gameObject.GetComponent<Animation>()["turn_up"].length;
            gameObject.GetComponent<Animation>().Play("turn_up");
            MovingBackground.SetActive(false);
            HightLightPlane.SetActive(true);

            
        }

        // Every call stops all the particle systems, so none emits until the first
        // PeriodOfColorChange has passed after activation.
        foreach(ParticleSystem p in Left)
            p.enableEmission = false;

        foreach(ParticleSystem p in Right)
            p.enableEmission = false;

        foreach(ParticleEmitter p in fire)
			p.emit = active;
	}
	private void Update () {
		if(isActive){
			float time = Time.time - startTime;
			
            // Two seconds at the default speed gives the point (2, 766.67).
            graphPointsArray[1] = new Vector2(time, time * speed);
			if(!gameObject.GetComponent<Animation>().isPlaying)
				gameObject.GetComponent<Animation>().CrossFadeQueued("fly");
			
			if(Time.time - lastChangedTime > PeriodOfColorChange){
                Left[currentParticleSystem].enableEmission = false;
                Right[currentParticleSystem].enableEmission = false;
				
				lastChangedTime = Time.time;
				
				currentParticleSystem++;
				// Wraps at Left.Length, so Right needs at least as many entries.
				if(currentParticleSystem == Left.Length)
					currentParticleSystem = 0;

                Left[currentParticleSystem].enableEmission = true;
                Right[currentParticleSystem].enableEmission = true;
			}
			
			line.Invalidate();
		}
	}
	
	public int GetCurrentColorIndex(){
		return currentParticleSystem;
	}
}
