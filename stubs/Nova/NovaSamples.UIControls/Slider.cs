// Stand-in for NovaSamples.UIControls.Slider (Nova samples, as this program extends it): holds a value clamped to its range and
// raises OnValueChanged when it changes; nothing is drawn.
using UnityEngine;
using UnityEngine.Events;

namespace NovaSamples.UIControls
{
    public class Slider : MonoBehaviour
    {
        public UnityEvent<float> OnValueChanged = new UnityEvent<float>();

        [SerializeField]
        float min;
        [SerializeField]
        float max = 100f;
        [SerializeField]
        float value;

        public float Value
        {
            get { return value; }
            set
            {
                float clamped = Mathf.Clamp(value, min, max);
                if (clamped == this.value)
                {
                    return;
                }
                this.value = clamped;
                OnValueChanged.Invoke(clamped);
            }
        }

        public void SetValueWithoutNotification(float newValue)
        {
            value = Mathf.Clamp(newValue, min, max);
        }

        // Takes the two ends of the range in either order.
        public void SetMaxMin(float a, float b)
        {
            min = Mathf.Min(a, b);
            max = Mathf.Max(a, b);
            value = Mathf.Clamp(value, min, max);
        }
    }
}
