/*
 * A numeric input field that stores its value in imperial units and displays it in imperial or
 * metric, rounded and followed by a units label. Typed text, dragging across the field, the plus
 * and minus buttons and an optional child slider all end in SetValue(float, true). That call
 * converts metric input to imperial, clamps it, stores it and raises both change events, while
 * silent calls take imperial values directly. SetIncrement saves the step in PlayerPrefs, and
 * OnEnable reads it back.
 */
using System;
using System.Globalization;
using System.Linq;
using Nova;
using NovaSamples.UIControls;
using Sirenix.OdinInspector;
using UnityEngine;
using Button = NovaSamples.UIControls.Button;
using Slider = NovaSamples.UIControls.Slider;
using Battlehub.RTEditor;
using TalraRix.Utilities;

namespace NovaEditors
{
	public class NumberEditor : IXTELIXInputField, ISelfValidator, IHaveLabel
	{
		[SerializeField]
		private float maxValue = 100;

		[SerializeField]
		private bool showUnits = true;

		[SerializeField, Range(0, 4)]
		private int decimalPlaces = 2;

		[SerializeField, Range(0, 4)]
		private int metricDecimalPlaces = 2;

		[SerializeField]
		private bool useIncrementButtons = true;
		[SerializeField]
		private float incrementValue = 5;
		[SerializeField]
		private bool useIntValue;

		[SerializeField]
		private bool useMin;
		[SerializeField]
		private float minValue;

		[SerializeField]
		private bool useMax;

		[SerializeField]
		private FloatFieldData floatFieldData;

		[SerializeField]
		private FloatType units;

		[SerializeField]
		private bool useDraggableValue;

		private UIBlock2D background;
		private int dragDistance;
		private bool isDragging;
		private Vector3 lastMousePosition;
		private Transform incrementContainer;
		private Button addButton;
		private Button subtractButton;
		private Slider slider;

		/// <summary>
		/// This is the display-unit form of minValue, used while dragging because the drag text
		/// holds display units. SetValue clamps against the raw imperial field instead.
		/// </summary>
		private float MinValue
		{
			get
			{
				if (!ExtensionMethods.IsMetric)
					return minValue;

				return floatFieldData.ConvertToMetric(minValue, units);
			}
		}

		private float MaxValue
		{
			get
			{
				if (!ExtensionMethods.IsMetric)
					return maxValue;

				return floatFieldData.ConvertToMetric(maxValue, units);
			}
		}

		public FloatType Units => units;

		private int DecimalPlaces
		{
			get
			{
				if (!ExtensionMethods.IsMetric)
					return decimalPlaces;

				return metricDecimalPlaces;
			}
		}

		public float IncrementValue => incrementValue;

		public event Action<float> OnValueChanged;
		public event Action ValueChanged;

		/// <summary>
		/// The stored value, which stays imperial whatever the display mode; GetValue, the slider
		/// and the displayed text all start from it.
		/// </summary>
		private float myAlwaysImperialValue;
		public float value
		{
			get { return GetValue(); }
			set { SetValue(value); }
		}

		protected override void Awake()
		{
			// After base setup, the starting text is parsed silently, so it is taken as imperial
			// and raises no events.
			base.Awake();

			//Update Values
			SetValue(TextField.Text);
			// Pixels of horizontal mouse travel per increment step; for example, a 1920-pixel-wide
			// screen gives 9.
			dragDistance = Screen.width / 200;

			if (useDraggableValue)
				background = TextField.GetComponent<UIBlock2D>();

			if (useIncrementButtons)
			{
				var incrementContainer = GetComponentInChildren<IncrementContainer>(true);
				// A missing container leaves the buttons unset.
				if (incrementContainer != null)
				{
					this.incrementContainer = incrementContainer.transform;
					addButton = incrementContainer.addButton;
					subtractButton = incrementContainer.subtractButton;
				}
			}

			//Set defaults
			TextField.HideCursorVisual();
			UpdateDisplayValue();
		}

		void OnEnable()
		{
			if (useDraggableValue && background != null)
			{
				background.AddGestureHandler<Gesture.OnPress, DraggableValueField>(OnPress);
				background.AddGestureHandler<Gesture.OnRelease, DraggableValueField>(OnRelease);
				background.AddGestureHandler<Gesture.OnDrag, DraggableValueField>(OnDrag);
			}

			if (useIncrementButtons && addButton != null)
			{
				// These lambdas cannot be unsubscribed one by one, so OnDisable clears every click
				// listener on both buttons.
				addButton.Clicked += () => { SetIncrementValue(incrementValue); };
				subtractButton.Clicked += () => { SetIncrementValue(-incrementValue); };
			}

			if (GetComponentInChildren<Slider>() != null)
			{
				slider = GetComponentInChildren<Slider>();
				slider.OnValueChanged.AddListener((v) => {
					// The slider works in imperial values. In metric mode its value is converted
					// to metric first, because the notifying SetValue converts it back to
					// imperial.
					SetValue(ExtensionMethods.IsMetric ? floatFieldData.ConvertToMetric(v, units) : v, true);
				});
			}

			//For Window AutoCopyText
			FieldSelector.OnFocused += FieldSelector.SelectAllText;

			var panel = GetComponentInParent<PanelManager>();
			if (panel != null)
			{
				// The key is the parent panel's name plus this field's label, the same key
				// SetIncrement writes. The default of -1, or any stored value not above zero,
				// keeps the serialized step.
				var increment = PlayerPrefs.GetFloat(panel.name + label.Text, -1);

				if(increment > 0)
				{
					incrementValue = increment;
				}
			}
		}

		void OnDisable()
		{
			if (useDraggableValue && background != null)
			{
				background.RemoveGestureHandler<Gesture.OnPress, DraggableValueField>(OnPress);
				background.RemoveGestureHandler<Gesture.OnRelease, DraggableValueField>(OnRelease);
				background.RemoveGestureHandler<Gesture.OnDrag, DraggableValueField>(OnDrag);
			}

			if (useIncrementButtons && addButton != null)
			{
				addButton.RemoveAllClickListeners();
				subtractButton.RemoveAllClickListeners();
			}

			if (slider != null)
			{
				slider.OnValueChanged.RemoveAllListeners();
			}

			FieldSelector.OnFocused -= FieldSelector.SelectAllText;
		}

		protected override void OnFocusLost()
		{
			// Committed with notification, so text typed in metric mode is converted to imperial.
			SetValue(TextField.Text, true);

			base.OnFocusLost();
		}

		private void OnRelease(Gesture.OnRelease evt, DraggableValueField target)
		{
			if (isDragging)
			{
				FieldSelector.RemoveFocus();
				TextField.HideCursorVisual();
				isDragging = false;
				// The drag only rewrote the text; this commits it and raises the change events.
				SetValue(TextField.Text, true);
				IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
			}
		}

		/// <summary>
		/// A right click on the field opens the popup that sets its increment.
		/// </summary>
		private void OpenIncrementPopup()
		{
			IncrementPopup.CreateNew().SetNumberField(this).SetPosition(transform, Vector2.zero);
		}

		private void OnPress(Gesture.OnPress evt, DraggableValueField target)
		{
			if(InputUtils.GetMouseButtonDown(1))
			{
				OpenIncrementPopup();
				return;
			}

			lastMousePosition = InputUtils.mousePosition;
		}

		private void OnDrag(Gesture.OnDrag evt, DraggableValueField target)
		{
			if (FieldSelector.IsFocused)
				return;

			// Integer division turns mouse travel into whole steps. With dragDistance 9 and 20
			// pixels moved, 20 / 9 gives 2 steps, or 10 for a step of 5.
			var increment = incrementValue * ((int)(InputUtils.mousePosition.x - lastMousePosition.x) / dragDistance);
			// Strips the units suffix before parsing. Any other character makes
			// float.Parse throw.
			var current = float.Parse(TextField.Text.Where((c) =>
			{
				return char.IsDigit(c) || c == '.' || CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.IndexOf(c) >= 0 || c == '-';
			}).ToArray());

			current += increment;

			if (useMin && current < MinValue)
			{
				current = MinValue;
			}
			else if (useMax && current > MaxValue)
			{
				current = MaxValue;
			}

			// The anchor moves only after a step was applied, so a slow drag builds up travel
			// until it crosses dragDistance.
			if(Mathf.Abs(increment) > 0.01f)
				lastMousePosition = InputUtils.mousePosition;

			isDragging = true;
			IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = false;

			// The text is written in display units with rounding and units, matching
			// UpdateDisplayValue, so OnRelease can parse it back.
			var rounded = (float)Math.Round(current, DecimalPlaces);
			TextField.Text = rounded.ToString() + GetLabel();
		}

		public override void SetValue(string value, bool sendNotification = false)
		{
			if (float.TryParse(new string(value.Where((c, index) =>
			{
				// The index refers to the original string, so '-' is kept only as the first
				// character. For example, "-2.5 ft" parses as -2.5, and both '.' and the culture's
				// decimal separator are kept.
				return char.IsDigit(c) || c == '.' || CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.IndexOf(c) >= 0 || c == '-' && index == 0;
			}).ToArray()), out var floatValue))
			{
				SetValue(floatValue, sendNotification);
				return;
			}
			Debug.LogWarning("Unable to parse value: " + value);
		}

		public float GetValue()
		{
			if (useIntValue)
				return Mathf.RoundToInt(myAlwaysImperialValue);

			return myAlwaysImperialValue;
		}

		public int GetIntValue()
		{
			return Mathf.RoundToInt(myAlwaysImperialValue);
		}

		/// <summary>
		/// A notifying call (the user's input) is in display units, metric in metric mode, and is
		/// converted to imperial; a silent call (the panels' server values) is already imperial.
		/// Either way the imperial value is clamped against the imperial limits.
		/// </summary>
		public float SetValue(float value, bool sendNotification = false)
		{
			// Rounding happens before conversion and clamping, so in metric mode the stored
			// imperial value can still have decimals.
			if (useIntValue)
				value = Mathf.RoundToInt(value);

			if (ExtensionMethods.IsMetric && sendNotification)
			{
				value = floatFieldData.ConvertToImperial(value, units);
			}

			if (useMin && value < minValue)
			{
				value = minValue;
			}
			else if (useMax && value > maxValue)
			{
				value = maxValue;
			}

			// When the clamped value equals the stored one, nothing is updated and no notification
			// is sent, but the clamped value is still returned.
			if (value != myAlwaysImperialValue)
			{
				myAlwaysImperialValue = value;
				UpdateDisplayValue();

				if (sendNotification)
				{
					ValueChangeActions();
				}

				if (slider != null)
				{
					// The slider gets the imperial value without raising its own event, so it does
					// not feed back into SetValue.
					slider.SetValueWithoutNotification(value);
				}
			}

			return value;
		}

		private void ValueChangeActions()
		{
			OnValueChanged?.Invoke(value);
			ValueChanged?.Invoke();
		}

		public void RemoveAllListeners()
		{
			OnValueChanged = null;
			ValueChanged = null;
		}

		protected override void UpdateDisplayValue()
		{
			UpdateDisplayValue(myAlwaysImperialValue);
		}

		protected void UpdateDisplayValue(float displayValue)
		{
			float rounded;
			if (ExtensionMethods.IsMetric)
			{
				// For example, with 2 decimal places a stored 12.3456 shows as "12.35" plus the
				// units label. Metric mode converts first and then uses metricDecimalPlaces.
				var converted = floatFieldData.ConvertToMetric(displayValue, units);
				rounded = (float)Math.Round(converted, DecimalPlaces);
			}
			else
			{
				rounded = (float)Math.Round(displayValue, DecimalPlaces);
			}

			TextField.Text = rounded.ToString() + GetLabel();
		}

		protected override string GetLabel()
		{
			// While the field is focused, the text holds only the number, so edits are not mixed
			// with the units suffix.
			if (!showUnits || (FieldSelector != null && FieldSelector.IsFocused))
				return "";

			return GetNumberUnits();
		}

		protected override string GetUnits()
		{
			return GetNumberUnits();
		}

		string GetNumberUnits()
		{
			// Angle labels are appended with no space; every other unit gets a leading space.
			if(units == FloatType.angle)
				return floatFieldData.GetLabel(units, ExtensionMethods.IsMetric);
			else
				return " " + floatFieldData.GetLabel(units, ExtensionMethods.IsMetric);
		}

		public void SetUnitType(FloatType floatType)
		{
			units = floatType;
			UpdateDisplayValue();
		}

		public void UseIncrementButtons(bool showIncrement)
		{
			useIncrementButtons = showIncrement;

			ToggleIncrement();
		}

		private void ToggleIncrement()
		{
			// The container is looked up here too, for fields where Awake did not find it. Old
			// click listeners are cleared before wiring, so one click applies exactly one step.
			if (incrementContainer == null)
			{
				var incrementContainer = GetComponentInChildren<IncrementContainer>(true);
				if (incrementContainer == null) return;

				this.incrementContainer = incrementContainer.transform;
				addButton = incrementContainer.addButton;
				subtractButton = incrementContainer.subtractButton;

				addButton.RemoveAllClickListeners();
				addButton.Clicked += () => { SetIncrementValue(incrementValue); };
				subtractButton.RemoveAllClickListeners();
				subtractButton.Clicked += () => { SetIncrementValue(-incrementValue); };
			}

			incrementContainer.gameObject.SetActive(useIncrementButtons);
		}

		void SetIncrementValue(float amount)
		{
			// The step is given in display units. In metric mode it is converted to imperial and
			// added to the stored value, and the sum is converted back to metric because the
			// notifying SetValue expects display units.
			if (ExtensionMethods.IsMetric)
				amount = floatFieldData.ConvertToImperial(amount, units);

			SetValue(ExtensionMethods.IsMetric ? floatFieldData.ConvertToMetric(myAlwaysImperialValue + amount, units) : myAlwaysImperialValue + amount, true);
		}

		void SetAsIntField()
		{
			if (useIntValue)
			{
				decimalPlaces = 0;
				metricDecimalPlaces = 0;
				units = FloatType.noUnits;
			}
			else
			{
				decimalPlaces = 2;
				metricDecimalPlaces = 2;
			}
		}

		public void Validate(SelfValidationResult result)
		{
			if (floatFieldData == null)
			{
				result.AddError("FloatFieldData is not set.");
				return;
			}

			if (!floatFieldData.HasFloatType(units))
			{
				result.AddError("FloatType is not set in data object. No units can be shown. No unit conversion can be done.");
			}
		}

		public void SetIncrement(float increment)
		{
			// Stored as a positive step, because the buttons and dragging apply the sign
			// themselves, and saved under the same key that OnEnable reads.
			incrementValue = Mathf.Abs(increment);
			PlayerPrefs.SetFloat(GetComponentInParent<PanelManager>().name + label.Text, incrementValue);
		}
	}
}
