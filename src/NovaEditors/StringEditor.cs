using System;

namespace NovaEditors
{
	/// <summary>
	/// Text field. Typing changes only the shown text; the value is taken and the listeners told
	/// when the field loses focus, or when SetValue is called with sendNotification.
	/// </summary>
	public class StringEditor : IXTELIXInputField
	{
		public event Action<string> OnValueChanged;
		public event Action ValueChanged;
		public event Action FocusLost;

		private string myValue = "";

		public string GetValue()
		{
			return myValue;
		}

		/// <summary>
		/// Setting the same text again only redraws it; listeners are told only of a change.
		/// </summary>
		public override void SetValue(string value, bool sendNotification = false)
		{
			value = value ?? "";
			bool changed = value != myValue;
			myValue = value;
			UpdateDisplayValue();

			if (changed && sendNotification)
			{
				OnValueChanged?.Invoke(myValue);
				ValueChanged?.Invoke();
			}
		}

		protected override void OnFocusLost()
		{
			SetValue(TextField.Text, true);

			base.OnFocusLost();
			FocusLost?.Invoke();
		}

		protected override void UpdateDisplayValue()
		{
			TextField.Text = myValue;
		}

		public void RemoveAllListeners()
		{
			OnValueChanged = null;
			ValueChanged = null;
			FocusLost = null;
		}
	}
}
