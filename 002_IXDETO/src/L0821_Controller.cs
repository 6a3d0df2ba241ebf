/*
 * Lab controller for a series loop of battery, ammeter, resistor, switch and rheostat, with a
 * voltmeter across the resistor. Connection-manager events are hooked in CustomOnEnable and
 * unhooked in CustomOnDisable, and they push the resistor voltage to the voltmeter display. A
 * matching build raises OnMakeBuild and sets WaitFirstMeasure. After that, each recalculation
 * compares the resistor voltage with 1, 2 and then 5 volts, raising the matching event and
 * stepping the state.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using CircuitLib;
using CircuitLIbrary;

public class L0821_Controller : PlaygroundCircuitLabController {

	public System.Action OnMakeBuild;
	public System.Action OnFirstMeasure;
	public System.Action OnSecondMeasure;
	public System.Action OnThirdMeasure;

	List<Measure> measurements = new List<Measure>();

	protected override void CustomOnDisable() {
		Playground.Instance.PlaygroundConnectionManager.OnSuccessBuild -= OnSuccessBuild;
		Playground.Instance.PlaygroundConnectionManager.OnFailureBuild -= OnFailureBuild;
		Playground.Instance.PlaygroundConnectionManager.OnRecalculateParams -= OnRecalculateParams;
	}

	protected override void CustomOnEnable() {
		Playground.Instance.PlaygroundConnectionManager.OnSuccessBuild += OnSuccessBuild;
		Playground.Instance.PlaygroundConnectionManager.OnFailureBuild += OnFailureBuild;
		Playground.Instance.PlaygroundConnectionManager.OnRecalculateParams += OnRecalculateParams;
	}

	/// <summary>
	/// Expects at least one Resistor. The first one found supplies the voltage for both the display
	/// and the measurement checks.
	/// </summary>
	void OnRecalculateParams(List<Connection> all) {
		var resistors = CircuitLIbrary.Utils.Elements(all).FindAll(x => x is Resistor).Cast<Resistor>().ToList();
		SetCurrentVoltMeterValue(resistors[0].Voltage);
		UpdateAmperageTextInfo();

		if (currentLabState == LabState.WaitFirstMeasure) {
			if (OnFirstMeasure != null) {
				// Rounding to two decimals before the .005 tolerance makes the test "rounds to
				// 1.00". For example, 0.996 becomes 1.00 and passes, while 1.006 becomes 1.01
				// (difference 0.01) and fails.
				double tmpVoltage = Math.Round(resistors[0].Voltage, 2);
				float voltDifference = (float)Math.Abs(tmpVoltage - 1);
				if (voltDifference < .005f) {
					OnFirstMeasure();
					// Advancing here keeps OnFirstMeasure from firing again on later
					// recalculations at the same voltage.
					currentLabState = LabState.WaitSecondMeasure;
				}
			}
		} else if (currentLabState == LabState.WaitSecondMeasure) {
			if (OnSecondMeasure != null) {
				if (Math.Abs(Math.Round(resistors[0].Voltage, 2) - 2) < .005f) {
					OnSecondMeasure();
					currentLabState = LabState.WaitThirdMeasure;
				}
			}
		} else if (currentLabState == LabState.WaitThirdMeasure) {
			// No state change follows the third match, so OnThirdMeasure is raised on every
			// recalculation whose voltage rounds to 5.00.
			if (OnThirdMeasure != null) {
				if (Math.Abs(Math.Round(resistors[0].Voltage, 2) - 5) < .005f) {
					OnThirdMeasure();
				}
			}
		}
	}

	void OnFailureBuild() {
		SetCurrentVoltMeterToZero();
		UpdateAmperageTextInfo();
	}

	void OnSuccessBuild(List<Connection> connections, List<Connection> all) {
		var resistors = CircuitLIbrary.Utils.Elements(all).FindAll(x => x is Resistor).Cast<Resistor>().ToList();
		SetCurrentVoltMeterValue(resistors[0].Voltage);
		UpdateAmperageTextInfo();

		if (currentLabState == LabState.WaitMakeBuild) {
			string correctConnections = CircuitLIbrary.Utils.ConnectionsToString(connections);
			string currentInputScheme = CircuitLIbrary.Utils.ConnectionsToString(all);
			List<Segment> correctScheme = PlaygroundCircuitParserByReplacement.Parse(correctConnections);
			List<Segment> inputScheme = PlaygroundCircuitParserByReplacement.ParseSequence(currentInputScheme);
			// The voltmeter's segments are taken from the full connection list and must number
			// exactly two. Otherwise the build is rejected and the reading is zeroed.
			List<Segment> voltmeter = inputScheme.FindAll(x => x.Start.StartsWith(VOLTMETER) || x.End.StartsWith(VOLTMETER));
			if (voltmeter.Count != 2) {
				SetCurrentVoltMeterToZero();
				ShowBuildDoesNotMatchToScheme();
				return;
			}

			if (!CheckBuildSegments(correctScheme)) {
				ShowBuildDoesNotMatchToScheme();
				return;
			}

			var isVoltmeterCorrectPosition = CheckVoltmeter(voltmeter);
			if (isVoltmeterCorrectPosition) {
				// The state only advances when a listener is attached to OnMakeBuild.
				if (OnMakeBuild != null) {
					OnMakeBuild();
					currentLabState = LabState.WaitFirstMeasure;
				}
			} else {
				ShowBuildDoesNotMatchToScheme();
			}
		}
	}

	/// <summary>
	/// Requires exactly five segments, one per link of the loop
	/// battery–ammeter–resistor–switch–rheostat–battery.
	/// </summary>
	bool CheckBuildSegments(List<Segment> segments) {
		if (segments.Count != 5) {
			return false;
		}
		if (!ExistSegmentsWithConditions(segments, BATTERY, AMPERMETER) ||
			!ExistSegmentsWithConditions(segments, AMPERMETER, RESISTOR) ||
			!ExistSegmentsWithConditions(segments, RESISTOR, SWITCHER) ||
			!ExistSegmentsWithConditions(segments, SWITCHER, REOSTAT) ||
			!ExistSegmentsWithConditions(segments, REOSTAT, BATTERY)) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Both voltmeter segments must satisfy the voltmeter–resistor and resistor–voltmeter
	/// conditions, which places the meter's leads on the resistor.
	/// </summary>
	bool CheckVoltmeter(List<Segment> voltmeterSegments) {
		Segment firstSegment = voltmeterSegments[0];
		Segment secondSegment = voltmeterSegments[1];

		bool checkResult = CheckSegmentPairWithConditions(firstSegment, secondSegment,
			VOLTMETER, RESISTOR,
			RESISTOR, VOLTMETER);

		return checkResult;
	}
}
