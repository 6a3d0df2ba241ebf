/*
 * Declares an empty type with no members or behavior.
 */
using UnityEngine;

namespace IXDETO.ThreeGenUI.SettingsWindow
{
	public class SettingsWindow
	{
	}
}
