/*
 * Turns pairs of clicked element cleats into wire connections, keeps a rope object for each, and
 * rebuilds the electrical calculation when the circuit changes. Removing a connection, removing an
 * element or flipping a switch stops all rope animations, zeroes element voltages, runs
 * TryToCalculateValues and then AnimateAnimableConnections; creating a connection does the same,
 * but animates only after a one-second rope freeze. TryToCalculateValues converts the playground
 * connections into library connections, normalizes and calculates them, and reports through
 * OnSuccessBuild or OnFailureBuild. ChangeMaterial fades this object's shared material by the
 * number of placed elements.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CircuitLIbrary;
using CircuitLib;
using System;
using IXDETO;
using IXDETO.ThreeGenUI;

/// <summary>
/// Playground connection manager.
/// </summary>
public class PlaygroundConnectionManager : MonoBehaviour {
	
	/// <summary>
	/// Receives the calculated connections first and, second, the copies taken before
	/// normalization.
	/// </summary>
	public Action<List<Connection>, List<Connection>> OnSuccessBuild = delegate(List<Connection> list, List<Connection> all) {};
	public Action OnFailureBuild = delegate {};
	public Action<List<Connection>> OnRecalculateParams = delegate {};
	
	public float CoilLengthCoef = 12;

	/// <summary>
	/// The first cleat of a two-click connection, or null while no cleat awaits its partner.
	/// </summary>
	private ElementCleatBehaviour choicedCleat = null;
	private List<PlaygroundConnection> allConnections = new List<PlaygroundConnection> ();
	/// <summary>
	/// Keyed by the instances stored in allConnections, so a freshly built connection must be
	/// resolved through SameConnectionFor before lookup.
	/// </summary>
	private Dictionary<PlaygroundConnection, UltimateRope> ropes = new Dictionary<PlaygroundConnection, UltimateRope> ();

	/// <summary>
	/// Connections of the last successful calculation; emptied on failure, which makes
	/// AnimateAnimableConnections do nothing.
	/// </summary>
	private List<Connection> animabelConnections = new List<Connection>();
	/// <summary>
	/// True only after a successful calculation; OnReostatChange acts only while it is set.
	/// </summary>
	private bool isAnimating = false;

	private bool isSuccessBuilded = false;

    /// <summary>
    /// Copies of the library connections taken before NormalizeCleat, handed to OnSuccessBuild and
    /// OnRecalculateParams.
    /// </summary>
    private List<Connection> origin;

    public List<PlaygroundConnection> AllConnections {
        get { return allConnections; }
    }

    public List<ElementBehaviour> AllElementsInConnections {
        get { return PlaygroundConnectionManagerUtils.AllElementsInConnections (allConnections); }
    }

	public void FullReset() {
		
		if (choicedCleat != null) {
			choicedCleat.SetWhite();
			choicedCleat = null;
		}

		foreach (var el in AllElementsInConnections) {
            el.CleatA.SetWhite();
            el.CleatB.SetWhite();
		}
	
        // Iterates a copy because DeleteExistsConnection removes entries from allConnections.
        foreach (PlaygroundConnection conn in allConnections.ToArray())
        {
			DeleteExistsConnection(conn);
        }


		// Sweeps every rope and every object tagged electron still in the scene, not only those
		// tracked in ropes.
		UltimateRope[] ropesArray = GameObject.FindObjectsOfType<UltimateRope>();


		foreach (var r in ropesArray) {
			
			GameObject.Destroy(r.gameObject);
		}

		GameObject[] electrons = GameObject.FindGameObjectsWithTag("electron");
		foreach (var el in electrons) {
			GameObject.Destroy(el);
		}
	


		allConnections.Clear();
		isSuccessBuilded = false;
		isAnimating = false;

		ResetCalculableElementsValues ();

		ChangeMaterial ();
	}
    
	public void OnElementMovement(ElementBehaviour behaviour) {
		if (!AllElementsInConnections.Contains (behaviour)) {
			return;
		}

        List<PlaygroundConnection> list = PlaygroundConnectionManagerUtils.ConnectionWithElement (allConnections, behaviour);
        foreach (var conn in list) {
            UltimateRope rope = ropes[conn];

            // Rope length follows the new connection length; links are length times CoilLengthCoef
            // rounded up, so 0.55 with the default 12 gives 6.6, thus 7 links.
            rope.RopeNodes[0].fLength = conn.Length;
            rope.RopeNodes[0].nNumLinks = Mathf.CeilToInt(conn.Length * CoilLengthCoef);
            rope.Regenerate(false);

            PlaygroundConnectionManagerUtils.StopConnectionAnimation(ropes, conn);
        }
	}

	public void OnElementRemoved(ElementBehaviour behaviour) {
		// Runs before the early return so the material tracks the placed-element count even for an
		// element with no wires.
		ChangeMaterial ();

		if (!AllElementsInConnections.Contains (behaviour)) {
			return;
		}
		Debug.LogWarning ("OnElementRemoved " + behaviour.name);
		List<PlaygroundConnection> list = PlaygroundConnectionManagerUtils.ConnectionWithElement (allConnections, behaviour);

		foreach (PlaygroundConnection conn in list) {
            // The rope is unregistered and deleted before its connection leaves allConnections.
            var r = ropes[conn];
            ropes.Remove(conn);
			r.DeleteRope(false, true);

			PlaygroundConnectionManagerUtils.RemoveConnection(allConnections, conn);
		}

        foreach (PlaygroundConnection conn in allConnections)
        {
            PlaygroundConnectionManagerUtils.StopConnectionAnimation(ropes, conn);
        }

		ResetCalculableElementsValues ();
		TryToCalculateValues ();

		AnimateAnimableConnections();
	}

	void ChangeMaterial() {
		float allElementsSize = Playground.Instance.Configurator.AllElementsSize;
		int itemCount = Playground.Instance.CountOfPlacedElements;

		// With 3 placed elements and AllElementsSize 10, k is 3 / 15 = 0.2, giving _alphaLow 0.6
		// and _alphaHight 0.8; a successful build forces k to 1, giving -0.2 and 0.
		float k = (float)itemCount / (allElementsSize * 1.5f);

		if (isSuccessBuilded) {
			k = 1.0f;
		}

		// sharedMaterial is the asset shared by every renderer using it, so the change is not
		// local to this object.
		GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_alphaLow", 1.0f - k - 0.2f);
		GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_alphaHight", 1.0f - k);
	}

	public void OnElementPlaced(ElementBehaviour behaviour) {
		ChangeMaterial ();

		if (!AllElementsInConnections.Contains (behaviour)) {
			return;
		}

		List<PlaygroundConnection> list = PlaygroundConnectionManagerUtils.ConnectionWithElement (allConnections, behaviour);
		foreach (var conn in list) {
			// One coroutine per connection, so AnimateAnimableConnections can run once per wire of
			// the placed element.
			StartCoroutine (
				PlaygroundConnectionManagerUtils.FreezeCoroutine (ropes[conn], AnimateAnimableConnections)
			);
		}
	}
	/// <summary>
	/// First click marks a cleat orange; the second whitens both and, if they are different cleats
	/// on different elements, toggles a connection between them. Clicking one cleat twice or two
	/// cleats of one element only clears the selection.
	/// </summary>
	public void ClickOnCleat(ElementCleatBehaviour elementCleatBehaviour) {

		if (choicedCleat == null) {
			choicedCleat = elementCleatBehaviour;
			choicedCleat.SetOrange();

		} else {
			choicedCleat.SetWhite();
			elementCleatBehaviour.SetWhite();

			if (choicedCleat != elementCleatBehaviour && choicedCleat.OwnerElement != elementCleatBehaviour.OwnerElement) {
				
				PlaygroundConnection newConnection = new PlaygroundConnection() {
					ACleat = choicedCleat,
					BCleat = elementCleatBehaviour
				};
				// An equal connection already exists, so this click removes it instead of adding a
				// duplicate.
				if (PlaygroundConnectionManagerUtils.IsConnectionContains(allConnections, newConnection)) {

					newConnection.ACleat.OwnerElement.OnDestroyConnectionWithElement(newConnection);
					newConnection.BCleat.OwnerElement.OnDestroyConnectionWithElement(newConnection);

					DeleteExistsConnection(newConnection);
					foreach (PlaygroundConnection conn in allConnections) {
                    	PlaygroundConnectionManagerUtils.StopConnectionAnimation(ropes, conn);
					}

					ResetCalculableElementsValues();
					TryToCalculateValues();

					AnimateAnimableConnections();

				}
				else {
					CreateNewConnection(newConnection);
				
					newConnection.ACleat.OwnerElement.OnCreateConnectionWithElement(newConnection);
					newConnection.BCleat.OwnerElement.OnCreateConnectionWithElement(newConnection);
				}
			}
			// Only paints green; cleats of a removed connection stay white unless another
			// connection still uses them.
			PlaygroundConnectionManagerUtils.RepaintConnectionColors (allConnections);
			choicedCleat = null;
		}

	}

    public void OnSwitcherSwitch(SwitcherBehaviour switcher) {
        foreach (var conn in allConnections) {
            PlaygroundConnectionManagerUtils.StopConnectionAnimation(ropes, conn);
        }
      

        ResetCalculableElementsValues();
        TryToCalculateValues();
        
        AnimateAnimableConnections();
    }
    public void OnReostatChange()
    {
        // Parameters are recomputed on the existing animabelConnections without rebuilding or
        // renormalizing the circuit.
        if (isAnimating)
        {

            Test.CalculateParams(animabelConnections);
            OnRecalculateParams(origin);

            foreach (var r in ropes)
            {
                r.Key.ACleat.OwnerElement.UpdateIndicators();
                r.Key.BCleat.OwnerElement.UpdateIndicators();
            }
        }
    }

    void TryToCalculateValues() {
		isAnimating = false;

		string error = string.Empty;
        animabelConnections = PlaygroundConnectionManagerUtils.PlaygroundConnectionsToLibraryConnections(allConnections);

        // Each copy gets new CleatInfo values with the same Cleat and Element, taken before
        // NormalizeCleat and Test.Calculate receive animabelConnections.
        origin = new List<Connection>();

        foreach (var item in animabelConnections)
        {
            Connection clone = new Connection();
            
            clone.A = new Connection.CleatInfo() { Cleat = item.A.Cleat, Element = item.A.Element };
            clone.B = new Connection.CleatInfo() { Cleat = item.B.Cleat, Element = item.B.Element };


            origin.Add(clone);
        }
        

        // Normalization failure, calculation failure and short circuit all end with
        // animabelConnections emptied, IsRunnning false, OnFailureBuild raised and
        // isSuccessBuilded cleared.
        bool normalized = TestCircuitGenerator.NormalizeCleat(animabelConnections, out error);

		if (normalized) {
            Debug.LogWarning(CircuitLIbrary.Utils.ConnectionsToString(animabelConnections));

            Test.CalculateResult result = Test.Calculate(animabelConnections, out error);

            if (result == Test.CalculateResult.SUCCESS) {
                Test.CalculateParams(animabelConnections);


				Debug.LogWarning("SUPER RESULT " + CircuitLIbrary.Utils.ConnectionsToString(animabelConnections));

				Playground.Instance.IsRunnning = true;
				OnSuccessBuild(animabelConnections, origin);

		
				isAnimating = true;
				isSuccessBuilded = true;
			}
			else {
                if (result == Test.CalculateResult.SHORT_CIRCUIT) {
					// A short circuit additionally notifies the playground and shows a one-second
					// message.
					Playground.Instance.ShortCircuit();
					InfoMessageTool.ShowSimpleInfoMessage("У Вас произошло короткое замыкание!", 1f);
				}
				Debug.LogWarning("FAILURE 2" + error);
				animabelConnections = new List<Connection>();
			
				Playground.Instance.IsRunnning = false;
				OnFailureBuild();

				isSuccessBuilded = false;
			}

		} else {
			Debug.LogWarning("FAILURE " + error);

			animabelConnections = new List<Connection>();
			
			Playground.Instance.IsRunnning = false;
			OnFailureBuild();


			isSuccessBuilded = false;
		}

		// Runs after isSuccessBuilded is set on every path, so the material reflects the new
		// result.
		ChangeMaterial ();
	}

	void AnimateAnimableConnections() {
		if (animabelConnections.Count > 0) {
            Debug.Log("AnimateAnimableConnections");

            // Only the first voltmeter found has its connections removed, and the removal stays in
            // the field after this call.
            var voltmetersFind = CircuitLIbrary.Utils.Elements(animabelConnections).FindAll(x => x is CircuitLib.Voltmeter);
            var vMetters = voltmetersFind.Cast<CircuitLib.Voltmeter>().ToList();

            List<Connection> voltmeterConns = new List<Connection>();
            if (vMetters.Count > 0)
            {

                voltmeterConns = CircuitLIbrary.Utils.ConnectionsForElement(animabelConnections, vMetters[0]);

                foreach (var item in voltmeterConns)
                {

                    animabelConnections.Remove(item);
                }

            }



            string description = CircuitLIbrary.Utils.ConnectionsToString(animabelConnections);
            // The connection text is parsed into segments that carry start and end element names.
            List<Segment> segments = PlaygroundCircuitParserByReplacement.Parse(description);

			foreach (var rope in ropes) {
				rope.Key.ACleat.OwnerElement.UpdateIndicators();
                rope.Key.BCleat.OwnerElement.UpdateIndicators();

                Element elmA = rope.Key.ACleat.OwnerElement.GetCalculableElement();
                Element elmB = rope.Key.BCleat.OwnerElement.GetCalculableElement();

                // A segment matches a rope when it joins the rope's two elements in either order;
                // its Start and End set the animation direction, and ropes without a match keep
                // their current Play state.
                Segment segment = segments.Find(x => (x.Start == elmA.Name && x.End == elmB.Name) || (x.Start == elmB.Name && x.End == elmA.Name));

                if (segment != null) {
					PlaygroundConnectionAnimator animator = rope.Value.GetComponent<PlaygroundConnectionAnimator>();
					animator.SetDirection(segment.Start, segment.End);
					animator.Play = true;
				}
			}


		}
	}
	
	void Start() {
		ChangeMaterial ();
	}

	void ResetCalculableElementsValues() {
		Playground.Instance.IsRunnning = false;
		// Every ElementBehaviour in the scene is reset, not only connected ones; batteries keep
		// their voltage, and indicators refresh even when GetCalculableElement returns null.
		ElementBehaviour[] arr = GameObject.FindObjectsOfType<ElementBehaviour> ();
		foreach (var behaviour in arr) {
			Element el = behaviour.GetCalculableElement();
			if (el != null) {
				if (!(el is Battery)) {
					el.Voltage = 0;
				}
			}
			behaviour.UpdateIndicators();
		}
	}

	void DeleteExistsConnection(PlaygroundConnection newConnection) {
        // The argument may be a new instance equal to a stored one, so the stored instance is
        // found first and used as the ropes key.
        PlaygroundConnection result = PlaygroundConnectionManagerUtils.SameConnectionFor(allConnections, newConnection);
		UltimateRope rope = ropes [result];
        PlaygroundConnectionManagerUtils.StopConnectionAnimation(ropes, result);
		ropes.Remove (result);
		rope.DeleteRope(false, true);
		GameObject.Destroy (rope.gameObject);
		PlaygroundConnectionManagerUtils.RemoveConnection(allConnections, newConnection);
	}

	void CreateNewConnection(PlaygroundConnection newConnection) {
		allConnections.Add (newConnection);
		// Each connection gets its own copy of the Connection prefab, parented beside this object
		// and stretched from the A cleat to the B cleat.
		GameObject ropeObject = Instantiate (Resources.Load ("Connection")) as GameObject;
		ropeObject.transform.parent = transform.parent;
		UltimateRope rope = ropeObject.GetComponent<UltimateRope> ();
		rope.RopeStart = newConnection.ACleat.gameObject;
		rope.RopeNodes[0].goNode = newConnection.BCleat.gameObject;
        rope.RopeNodes[0].fLength = newConnection.Length;
        rope.RopeNodes[0].nNumLinks = Mathf.CeilToInt(newConnection.Length * CoilLengthCoef);
        rope.Regenerate(false);

		// StopConnectionAnimation and AnimateAnimableConnections fetch this component from the
		// rope, so every rope must have it.
		ropeObject.AddComponent<PlaygroundConnectionAnimator>();

		ropes.Add(newConnection, rope);

		ResetCalculableElementsValues ();
		TryToCalculateValues ();
		
		// After one second the rope's links are frozen and the animations started for the new
		// calculation.
		StartCoroutine (
			PlaygroundConnectionManagerUtils.FreezeCoroutine (rope, AnimateAnimableConnections)
		);
	}
}
