/*
 * Base for one settings row: Init shows an Option's text, applies its enabled state and registers
 * the row with the nearest parent ContentController; ReInit replays Init with the stored Option.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow.Rows
{
	public class ContentWindowRow : MonoBehaviour
	{
		private Text message;

		public virtual void Apply()
		{
		}

		public virtual void Init(Option option)
		{
			// Called directly so that child lookups, including those of overriding Awake methods,
			// are set even if Unity has not yet run Awake here.
			Awake();

			OptionSource = option;

			message.text = option.Text;
			SetEnable(option.Enable);

			GetComponentInParent<ContentController>().AddRow(this);
		}

		public virtual void ReInit()
		{
			if (OptionSource != null)
			{
				Init(OptionSource);
			}
		}

		public virtual void SetEnable(bool enable)
		{
			var canvasGroup = GetComponent<CanvasGroup>();
			// Disabled rows show at half opacity and ignore input; a CanvasGroup must be on this
			// object.
			canvasGroup.alpha = enable ? 1f : 0.5f;
			canvasGroup.interactable = enable;
		}

		protected Option OptionSource { get; private set; }

		protected virtual void Awake()
		{
			message = transform.FindChild("Text").GetComponent<Text>();
		}

		protected virtual void Start()
		{
		}

		protected virtual void Update()
		{
		}
	}
}
