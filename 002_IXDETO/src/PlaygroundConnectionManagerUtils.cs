/*
 * Static helpers for PlaygroundConnectionManager: they convert playground connections into library
 * Connection objects, find and remove connections by IsSame, collect elements and connections
 * around an element, recolour cleats, and control rope animators and freezing. Every helper works
 * on lists or dictionaries passed in by the caller and keeps no state of its own.
 */
using System.Collections;
using System.Collections.Generic;
using CircuitLIbrary;
using CircuitLib;
using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// Playground connection manager utils.
/// </summary>
public class PlaygroundConnectionManagerUtils {
	
	public static List<Connection> PlaygroundConnectionsToLibraryConnections(List<PlaygroundConnection> playgroundConns) {
		List<Connection> connList = new List<Connection> ();
		foreach (var playgroundConn in playgroundConns) {
			connList.Add (PlaygroundConnectionToLibrary (playgroundConn));
		}
		return connList;
	}

	public static Connection PlaygroundConnectionToLibrary(PlaygroundConnection playgroundConn) {
        

		Connector connector = new Connector();
        
        

        ElementBehaviour elementBehaviourA = playgroundConn.ACleat.OwnerElement;
		Element elA = elementBehaviourA.GetCalculableElement();

        ElementBehaviour elementBehaviourB = playgroundConn.BCleat.OwnerElement;
        Element elB = elementBehaviourB.GetCalculableElement();

		// A UI cleat that is its element's CleatA maps to the library element's A cleat; any other
		// cleat maps to B.
		bool isChoicedCleatA = playgroundConn.ACleat == elementBehaviourA.CleatA;
		Element.Cleat cleatA = isChoicedCleatA ? elA.A : elA.B;

		bool isChoicedCleatB = playgroundConn.BCleat == elementBehaviourB.CleatA;
		Element.Cleat cleatB = isChoicedCleatB ? elB.A : elB.B;

		
        Connection conn;
		// Puts a battery first: if B is a battery it becomes the first argument, otherwise A stays
		// first, so a battery on either end leads, and with two batteries B leads.
		if (elB is Battery) {
			conn = connector.Connect(elB, cleatB, elA, cleatA);
		} else {
			conn = connector.Connect(elA, cleatA, elB, cleatB);
		}
        

        return conn;
	}

	/// <summary>
	/// Returns the first stored instance for which IsSame holds, or null.
	/// </summary>
	public static PlaygroundConnection SameConnectionFor(List<PlaygroundConnection> allConnections, PlaygroundConnection connection) {
		foreach (var conn in allConnections) {
			if (conn.IsSame(connection)) {
				return conn;
			}
		}
		return null;
	}


	/// <summary>
	/// Freezing deactivates every direct child of the rope; passing false reactivates them.
	/// </summary>
	public static void SetRopeFreeze(UltimateRope rope, bool freeze) {
		for (int i = 0; i < rope.transform.childCount; i++) {
			Transform chield = rope.transform.GetChild(i);
			chield.gameObject.SetActive(!freeze);
		}
	}

	public static void RepaintConnectionColors(List<PlaygroundConnection> allConnections) {
		foreach(var conn in allConnections) {
			conn.ACleat.SetGreen();
			conn.BCleat.SetGreen();
		}
	}

	/// <summary>
	/// Distinct owner elements in first-seen order; each connection contributes both ends.
	/// </summary>
	public static List<ElementBehaviour> AllElementsInConnections(List<PlaygroundConnection> allConnections) {
		List<ElementBehaviour> list = new List<ElementBehaviour> ();
		foreach (var conn in allConnections) {
			if (!list.Contains(conn.ACleat.OwnerElement)) {
				list.Add(conn.ACleat.OwnerElement);
			}
			if (!list.Contains(conn.BCleat.OwnerElement)) {
				list.Add(conn.BCleat.OwnerElement);
			}
		}

		return list;
	}

	public static bool IsConnectionContains(List<PlaygroundConnection> allConnections, PlaygroundConnection connection) {
		foreach (var conn in allConnections) {
			if (conn.IsSame (connection)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes only the first match and returns at once.
	/// </summary>
	public static void RemoveConnection(List<PlaygroundConnection> allConnections, PlaygroundConnection connection) {
        foreach (var conn in allConnections.ToArray()) {
            if (conn.IsSame(connection))
            {
                allConnections.Remove(conn);
				return;
			}
		}
	}

	public static List<PlaygroundConnection> ConnectionWithElement(List<PlaygroundConnection> allConnections, ElementBehaviour element) {
		List<PlaygroundConnection> list = new List<PlaygroundConnection> ();
		foreach (var conn in allConnections) {
			if (conn.ACleat.OwnerElement == element || conn.BCleat.OwnerElement == element) {
				if (!list.Contains(conn)) {
					list.Add(conn);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Does nothing when conn is not a key; otherwise the rope must carry a
	/// PlaygroundConnectionAnimator.
	/// </summary>
	public static void StopConnectionAnimation(Dictionary<PlaygroundConnection, UltimateRope> ropes, PlaygroundConnection conn) {
		if (ropes.ContainsKey(conn)) {
			UltimateRope rope = ropes[conn];
			rope.gameObject.GetComponent<PlaygroundConnectionAnimator>().Play = false;
		}
	}

	public static IEnumerator FreezeCoroutine(UltimateRope rope, Action onEnd = null) {
		// WaitForSeconds uses scaled time, so with timeScale 0 the freeze and onEnd never come.
		yield return new WaitForSeconds(1);
		SetRopeFreeze(rope, true);
		if (onEnd != null) {
			onEnd();
		}
	}
}
