/*
 * Fills a dropdown with each crane's make and model in array order and forwards the picked index
 * to LVCranesManager.SetActiveCraneForMenus.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace GalraTix
{
    public class LVActiveCraneDropdown : MonoBehaviour
    {
        public TMP_Dropdown activeCranesDropdown;

        private void OnEnable()
        {
            activeCranesDropdown.onValueChanged.AddListener(OnValueChanged);
        }

        public void UpdateActiveCranes(MyCranesParameter myCranes)
        {
            List<TMP_Dropdown.OptionData> options = new List<TMP_Dropdown.OptionData>();

            for (int i = 0; i < myCranes.cranes.Length; i++)
            {
                options.Add(new TMP_Dropdown.OptionData(myCranes.cranes[i].description.make + " " + myCranes.cranes[i].description.model));
            }

            activeCranesDropdown.options = options;
            // Selection is reset to the first entry whenever the list is rebuilt.
            activeCranesDropdown.value = 0;
        }

        public void OnValueChanged(int index)
        {
            // The dropdown index is passed on unchanged, so option order must match the cranes
            // array order used to build the options.
            LVCranesManager.Instance.SetActiveCraneForMenus(index);
        }
    }
}
