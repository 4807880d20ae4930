using System.Collections.Generic;
using Nova;
using UnityEngine;
using Button = NovaSamples.UIControls.Button;

namespace NovaEditors
{
	/// <summary>
	/// The scene's colour picker, inactive until a ColorEditor opens it. Clicking one of its
	/// swatches gives that swatch's colour (opaque) to the field that opened it and closes the
	/// picker. The settings panels post a colour only while the picker is open.
	/// </summary>
	public class NovaColorPicker : MonoBehaviour
	{
		[SerializeField]
		private List<Button> swatches = new List<Button>();
		[SerializeField]
		private Button closeButton;

		private ColorEditor target;

		public static void Open(ColorEditor editor)
		{
			NovaColorPicker picker = FindFirstObjectByType<NovaColorPicker>(FindObjectsInactive.Include);
			if (picker == null)
			{
				Debug.LogWarning("No colour picker in the scene.");
				return;
			}
			picker.target = editor;
			picker.gameObject.SetActive(true);
		}

		private void OnEnable()
		{
			foreach (Button swatch in swatches)
			{
				swatch.OnClicked.AddListener(() => Pick(swatch.GetComponent<UIBlock2D>().Color));
			}
			closeButton?.OnClicked.AddListener(Close);
		}

		private void OnDisable()
		{
			foreach (Button swatch in swatches)
			{
				swatch.OnClicked.RemoveAllListeners();
			}
			closeButton?.OnClicked.RemoveListener(Close);
		}

		private void Pick(Color color)
		{
			color.a = 1f;
			// The value is set while the picker is still active, so the panels' guards let the
			// post through.
			target?.SetValue(color, true);
			Close();
		}

		private void Close()
		{
			target = null;
			gameObject.SetActive(false);
		}
	}
}
