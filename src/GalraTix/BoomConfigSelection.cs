using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GalraTix
{
	/// <summary>
	/// Script that sits on each boom config list item
	/// </summary>
	public class BoomConfigSelection : MonoBehaviour
	{
		[SerializeField]
		private IXTELIXButtonMessenger selectBoomConfigBtn;
		[SerializeField]
		private TextMeshProUGUI boomIndex;
		[SerializeField]
		private TextMeshProUGUI boomLength;
		[SerializeField]
		private TextMeshProUGUI boomPercentages;
		[SerializeField]
		private UnityEngine.UI.Image selectionImage;

		/// <summary>
		/// Wires the button to call SwitchBoomConfig on target with the zero-based index, while the
		/// label shows it one-based, e.g. index 0 shows as 1.
		/// </summary>
		public void SetupItem(GameObject target, int _boomIndex, float _boomLength, string _boomPercentages, bool isActiveConfig)
		{
			selectBoomConfigBtn.target = target;
			selectBoomConfigBtn.functionName = "SwitchBoomConfig";
			selectBoomConfigBtn.bSendInt = true;
			selectBoomConfigBtn.intValue = _boomIndex;
			
			//We dont display index to client however we should keep it for internal purposes, therefore offset the index by 1 for front end
			boomIndex.text = (_boomIndex + 1).ToString();
			
			boomLength.text = "Boom Length: "+_boomLength.ToString();
			boomPercentages.text = _boomPercentages;
			// Only the active configuration shows the selection highlight; IsSelected toggles it
			// later.
			selectionImage.enabled = isActiveConfig;
		}

		public void IsSelected(bool bVal)
		{
			selectionImage.enabled = bVal;
		}
	}
}
