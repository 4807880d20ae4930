/*
 * Dropdown listing every BaseLogic in the scene by display name. Entry 0 is "None", and entry i+1
 * stands for AllLogics[i]. UpdateSelection can change the shown entry without the change handler
 * altering the selection, using hasNoAction. Writing dropDownMenu.value raises onValueChanged when
 * it changes, and the handler reads and then clears the flag.
 */
using System.Collections.Generic;
using Battlehub.UIControls;
using TMPro;
using UnityEngine;
using System.Linq;

public class RiggingObjectsDropdownMenu : MonoBehaviour
{
    public TMP_Dropdown dropDownMenu;

    private List<BaseLogic> AllLogics { get; set; } = new List<BaseLogic>();
    private int selectedIndex = -1;
    private BaseLogic currLogic;
    private bool hasNoAction;

    void Start()
    {
        RefreshOptions(true);
        UnityEventHelper.AddListener(dropDownMenu, t => t.onValueChanged, OnDropdownValueChanged);

    }

    #region Dropdown

    /// <summary>
    /// Get List of all Basic Logics and fill in a Dropdown list
    /// </summary>
    public void RefreshOptions(bool forceRefresh = false)
    {
        // The rebuild runs when forced or when the list size differs from the number of
        // BasicObjectLogic objects found.
        if (AllLogics.Count != FindObjectsOfType<BasicObjectLogic>().ToList().Count || forceRefresh == true)
        {
            dropDownMenu.ClearOptions();
            AllLogics = FindObjectsOfType<BaseLogic>().ToList();

            AllLogics.Reverse();

            List<TMP_Dropdown.OptionData> menuOptions = new List<TMP_Dropdown.OptionData>();

            if (AllLogics.Count > 0)
            {
                menuOptions.Add(new TMP_Dropdown.OptionData("None"));
                for (int i = 0; i < AllLogics.Count; i++)
                {
                    menuOptions.Add(new TMP_Dropdown.OptionData(AllLogics[i].MyDisplayName));
                    
                }
            }
            else
            {
                menuOptions.Add(new TMP_Dropdown.OptionData("No Objects Found"));
            }

            dropDownMenu.options = menuOptions;

            if (selectedIndex == -1 && currLogic != null)
            {
                UpdateSelection(currLogic, false);
            }
        }
    }

    public void UpdateSelection(BaseLogic _baseLogic, bool _hasNoAction = false)
    {
        hasNoAction = _hasNoAction;
        selectedIndex = 0;
        currLogic = _baseLogic;

        if (_baseLogic != null)
        {
            // A logic not in the list gives -1, so the value becomes 0. With hasNoAction still
            // set, the handler then skips UnSelectAll.
            selectedIndex = AllLogics.FindIndex(x => x == _baseLogic);

            if (selectedIndex >= 0)
            {
                // A logic found in the list always leads to a real selection change.
                hasNoAction = false;
            }

            dropDownMenu.value = selectedIndex + 1;
        }
        else
        {
            // Setting a value that is already 0 raises no event, so the flag is cleared here to
            // keep it from swallowing a later user change.
            if (dropDownMenu.value == 0 && hasNoAction)
            {
                hasNoAction = false;
            }

            dropDownMenu.value = 0;
        }
    }

    /// <summary>
    /// Item in dropdown list has been changed
    /// </summary>
    /// <param name="val"></param>
    private void OnDropdownValueChanged(int val)
    {
        if (!hasNoAction)
        {
            if (AllLogics.Count > 0 && val > 0)
            {
                IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(AllLogics[val - 1].gameObject);
            }
            else
            {
                IXTELIXSingleton<A1ABHEventController>.Instance.UnSelectAll();
            }
        }

        // The flag suppresses at most one change event.
        hasNoAction = false;
    }

    #endregion

}
