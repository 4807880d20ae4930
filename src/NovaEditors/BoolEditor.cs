using System;
using Nova;
using UnityEngine;
using Toggle = NovaSamples.UIControls.Toggle;

namespace NovaEditors
{
	/// <summary>
	/// On/off field over a Nova toggle. A click on the toggle tells the listeners; SetValue from
	/// code does so only when asked.
	/// </summary>
	public class BoolEditor : MonoBehaviour
	{
		[SerializeField]
		private Toggle toggle;

		protected bool interactable = true;

		public event Action<bool> OnValueChanged;
		public event Action ValueChanged;

		public bool Interactable
		{
			get
			{
				return toggle.GetComponent<Interactable>().enabled;
			}
			set
			{
				interactable = value;
				// Like the other Nova fields, a disabled toggle is drawn at half alpha through the
				// ClipMask on this object.
				GetComponentInChildren<Interactable>().enabled = interactable;
				var clip_mask = GetComponent<ClipMask>();
				var color = clip_mask.Tint;
				color.a = interactable ? 1 : 0.5f;
				clip_mask.Tint = color;
			}
		}

		void Awake()
		{
			if (toggle == null)
			{
				toggle = GetComponentInChildren<Toggle>(true);
			}
		}

		private void OnEnable()
		{
			toggle.Toggled += OnToggled;
		}

		private void OnDisable()
		{
			toggle.Toggled -= OnToggled;
		}

		private void OnToggled(Toggle _toggle, bool isOn)
		{
			OnValueChanged?.Invoke(isOn);
			ValueChanged?.Invoke();
		}

		public bool GetValue()
		{
			return toggle.ToggledOn;
		}

		public void SetValue(bool value, bool sendNotification = false)
		{
			if (sendNotification)
			{
				SendValueChanged(value);
				return;
			}
			toggle.UpdateWithOutNotification(value);
		}

		/// <summary>
		/// Sets the toggle and tells the listeners, even when the value was already set, so a panel
		/// can push a stored setting through its own handlers.
		/// </summary>
		public void SendValueChanged(bool value)
		{
			toggle.UpdateWithOutNotification(value);
			OnValueChanged?.Invoke(value);
			ValueChanged?.Invoke();
		}

		public void RemoveAllListeners()
		{
			OnValueChanged = null;
			ValueChanged = null;
		}
	}
}
