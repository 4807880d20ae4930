using System;
using Nova;
using UnityEngine;
using Button = NovaSamples.UIControls.Button;

namespace NovaEditors
{
	/// <summary>
	/// Colour field: a swatch showing the colour and a button that opens the scene's colour picker
	/// for this field. A colour picked there is set with notification.
	/// </summary>
	public class ColorEditor : MonoBehaviour
	{
		[SerializeField]
		private UIBlock2D swatch;
		[SerializeField]
		private Button openPicker;

		public event Action<Color> OnValueChanged;
		public event Action ValueChanged;

		private Color myColor = Color.white;

		private void OnEnable()
		{
			openPicker.OnClicked.AddListener(OpenPicker);
		}

		private void OnDisable()
		{
			openPicker.OnClicked.RemoveListener(OpenPicker);
		}

		private void OpenPicker()
		{
			NovaColorPicker.Open(this);
		}

		public Color GetValue()
		{
			return myColor;
		}

		public void SetValue(Color value, bool sendNotification = false)
		{
			myColor = value;
			swatch.Color = value;

			if (sendNotification)
			{
				OnValueChanged?.Invoke(myColor);
				ValueChanged?.Invoke();
			}
		}

		public void RemoveAllListeners()
		{
			OnValueChanged = null;
			ValueChanged = null;
		}
	}
}
