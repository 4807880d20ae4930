/*
 * Writes a given string into a serialized Nova text block as a label.
 */
using UnityEngine;

namespace NovaEditors
{
	public class LabelEditor : MonoBehaviour, IHaveLabel
	{
		[SerializeField]
		private Nova.TextBlock label;

		public void SetLabel(string label)
		{
			this.label.Text = label;
		}
	}
}
