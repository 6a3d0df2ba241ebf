/*
 * Plain data for the settings window: a Section is one header tab with its options, and an Option
 * describes one row by its text, row kind, enabled state and parameters.
 */
using System;
using System.Collections.Generic;

namespace IXDETO.ThreeGenUI.SettingsWindow
{
	public class Option
	{
		public Option()
		{
			// Options are enabled unless the data sets otherwise.
			Enable = true;
		}

		public string Text { get; set; }

		public string Handler { get; set; }

		public bool Enable { get; set; }

		public Type OptionType { get; set; }

		public string Parameters { get; set; }

		public override string ToString()
		{
			return Text + " : OptionType = " + OptionType;
		}

		public enum Type
		{
			Text,
			Slider,
			Dropdown,
			Toggle
		}
	}

	public class Section
	{
		public Section()
		{
			IsOn = false;
			IsInteractable = true;

			// Starts with an empty list, so ToString can count options when none were added.
			Options = new List<Option>();
		}

		public string Header { get; set; }

		public bool IsOn { get; set; }

		public bool IsInteractable { get; set; }

		public string ContentController { get; set; }

		public List<Option> Options { get; set; }

		public override string ToString()
		{
			return Header + " : isOn = " + IsOn + " ; isInteractable = " + IsInteractable + " ; Options count = " + Options.Count;
		}
	}
}
