/*
 * Row with a second text field, the child named "Text320(Clone)", filled from the Option's
 * Parameters in Init; subclasses can override it or write to it through the Text property.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows
{
	public class TextRow : ContentWindowRow
	{
		private Text text;

		protected virtual string Text
		{
			get => text.text;
			set => text.text = value;
		}

		public override void Init(Option option)
		{
			base.Init(option);

			if (text && OptionSource != null)
			{
				text.text = OptionSource.Parameters;
			}
		}

		protected override void Awake()
		{
			base.Awake();

			text = transform.FindChild("Text320(Clone)").GetComponent<Text>();
		}
	}
}
