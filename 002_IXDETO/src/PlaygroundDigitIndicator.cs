using System.Globalization;
using UnityEngine;

/// <summary>
/// Playground digit indicator.
/// </summary>
public class PlaygroundDigitIndicator : MonoBehaviour {

	[SerializeField]
	public ModernTimerNumber First;
	[SerializeField]
	public ModernTimerNumber Second;
	[SerializeField]
	public ModernTimerNumber Third;
	[SerializeField]
	public ModernTimerNumber Fourth;

	public float CurrentValue = 0;
	private float currentValue;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (System.Math.Abs(currentValue - CurrentValue) > 0.0001f) {
			currentValue = CurrentValue;
			UpdateView();
		}
	}

	void UpdateView() {
		// The "00.00" format drives four digits. For 3.5 it gives "03.50", which shows 0,3,5,0. A
		// value of 100 or more gives three integer digits and only the first two are shown. A
		// negative value is shown by its magnitude, as there is no digit for a sign.
		string[] components = System.Math.Abs(currentValue).ToString ("00.00", CultureInfo.InvariantCulture).Split(new char[] {'.'});

		First.Show (int.Parse(components[0][0].ToString()));
		Second.Show (int.Parse(components[0][1].ToString()));
		Third.Show (int.Parse(components[1][0].ToString()));
		Fourth.Show (int.Parse(components[1][1].ToString()));

	}
}
