/*
 * Fills a TMP dropdown with jobsite object logics and keeps it in step with the scene selection.
 * Entry 0 is "None", or "No Objects Found" when the list is empty, and entry i+1 stands for
 * AllLogics[i]. UpdateSelection therefore writes index+1, and OnDropdownValueChanged reads val-1.
 * RefreshOptions gathers the logics in one of two ways. When URILibrary.RequiresServer is set, it
 * takes the Jobsite's direct children, or their single child. Otherwise it takes every
 * BasicObjectLogic found. GetSketchPadObjects is a Sketchpad-only variant. Both reverse the list
 * before building labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Battlehub.RTEditor;
using Battlehub.UIControls;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class JobsiteObjectsDropdownMenu : MonoBehaviour
{
    public TMP_Dropdown dropDownMenu;

    private List<BasicObjectLogic> AllLogics { get; set; } = new List<BasicObjectLogic>();
    /// <summary>
    /// Stays -1 until UpdateSelection runs, and is -1 again when the requested logic was not in the
    /// list; a later refresh then retries currLogic.
    /// </summary>
    private int selectedIndex = -1;
    private BasicObjectLogic currLogic;

    void Start()
    {
        InitOptions();
        // The listener is added after the first fill, so the initial population does not go
        // through OnDropdownValueChanged.
        UnityEventHelper.AddListener(dropDownMenu, t => t.onValueChanged, OnDropdownValueChanged);
    }

    /// <summary>
    /// Initialize the  drop down options
    /// </summary>
    public void InitOptions()
    {
        RefreshOptions(true);
    }

    public void GetSketchPadObjects()
    {
        // Outside the Sketchpad sub-app the list and dropdown are left untouched.
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps.Sketchpad)
        {
            return;
        }
        AllLogics.Clear();
        // Keeps only direct children of the Jobsite whose exact runtime type is listed in
        // sketchPadTypes.
        List<BasicObjectLogic> bLogic = ((Component)Jobsite.Instance).GetComponentsInChildren<BasicObjectLogic>()
            .Where(t => _3DLPEditJobsitePanelManager.sketchPadTypes.Contains(t.GetType()) && t.transform.parent == ((Component)Jobsite.Instance).transform).ToList();

        AllLogics.AddRange(bLogic);

        foreach (string sketchPadObjectURL in _3DLPEditJobsitePanelManager.sketchPadObjectURLs)
        {
            // Custom objects found by each registered URL are appended after the typed objects.
            AllLogics.AddRange(Utilities.FindAllCustomObjectLogicsWithURLName(sketchPadObjectURL));
        }

        AllLogics.Reverse();
        PopulateDropDown(AllLogics);
    }

    #region Dropdown

    private void PopulateDropDown(List<BasicObjectLogic> logics)
    {
        List<TMP_Dropdown.OptionData> menuOptions = new List<TMP_Dropdown.OptionData>();

        if (logics.Count > 0)
        {
            menuOptions.Add(new TMP_Dropdown.OptionData("None"));
            for (int i = 0; i < logics.Count; i++)
            {
                // The label is the logic's description, or the GameObject name when the
                // description is null or empty.
                if(!String.IsNullOrEmpty(logics[i].Settings.Description))
                    menuOptions.Add(new TMP_Dropdown.OptionData(logics[i].Settings.Description));
                else
                  menuOptions.Add(new TMP_Dropdown.OptionData(logics[i].gameObject.name));
            }
        }
        else
        {
            menuOptions.Add(new TMP_Dropdown.OptionData("No Objects Found"));
        }
        dropDownMenu.options = menuOptions;

        if (selectedIndex == -1 && currLogic != null)
        {
            UpdateSelection(currLogic);
        }
    }

    /// <summary>
    /// Get List of all Basic Logics and fill in a Dropdown list
    /// </summary>
    public void RefreshOptions(bool forceRefresh = false, System.Type type = null, string url = "")
    {
        // The list is rebuilt only when forced or when its size differs from the number of
        // BasicObjectLogic objects found in the scene.
        if (AllLogics.Count != FindObjectsOfType<BasicObjectLogic>().ToList().Count || forceRefresh == true)
        {
            dropDownMenu.ClearOptions();
            if (URILibrary.RequiresServer)
            {
                AllLogics.Clear();
                // When both a type and a URL are given, only the URL is used to find objects.
                if(type != null && !string.IsNullOrEmpty(url))
                {
                    AllLogics = Utilities.FindAllCustomObjectLogicsWithURLName(url);
                }
                else if (type != null && type.IsSubclassOf(typeof(BasicObjectLogic)))
                {
                    for (int i = 0; i < Jobsite.Instance.transform.childCount; i++)
                    {
                        if (Jobsite.Instance.transform.GetChild(i).GetComponent(type))
                        {
                            AllLogics.Add((BasicObjectLogic)Jobsite.Instance.transform.GetChild(i).GetComponent(type));
                        }
                        else if (Jobsite.Instance.transform.GetChild(i).childCount == 1)
                        {
                            if (Jobsite.Instance.transform.GetChild(i).GetChild(0).GetComponent(type) != null)
                            {
                                AllLogics.Add((BasicObjectLogic)Jobsite.Instance.transform.GetChild(i).GetChild(0).GetComponent(type));
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < Jobsite.Instance.transform.childCount; i++)
                    {
                        var logic = Jobsite.Instance.transform.GetChild(i).GetComponent<BasicObjectLogic>();
                        if(logic == null && Jobsite.Instance.transform.GetChild(i).childCount == 1)
                            logic = Jobsite.Instance.transform.GetChild(i).GetChild(0).GetComponent<BasicObjectLogic>();

                        if (logic != null)
                        {
                            AllLogics.Add(logic);
                        }
                    }
                }

            }
            else
            {
                // FindObjectsOfType returns only active objects, so inactive logics never appear.
                AllLogics = FindObjectsOfType<BasicObjectLogic>().ToList();
            }

            AllLogics.Reverse();
            
            List<TMP_Dropdown.OptionData> menuOptions = new List<TMP_Dropdown.OptionData>();

            if (AllLogics.Count > 0)
            {
                menuOptions.Add(new TMP_Dropdown.OptionData("None"));
                for (int i = 0; i < AllLogics.Count; i++)
                {
                    if (!String.IsNullOrEmpty(AllLogics[i].Settings.Description))
                        menuOptions.Add(new TMP_Dropdown.OptionData(AllLogics[i].Settings.Description));
                    else
                        menuOptions.Add(new TMP_Dropdown.OptionData(AllLogics[i].gameObject.name));
                }
            }
            else
            {
                menuOptions.Add(new TMP_Dropdown.OptionData("No Objects Found"));
            }
            dropDownMenu.options = menuOptions;

            if (selectedIndex == -1 && currLogic != null)
            {
                UpdateSelection(currLogic);
            }
        }
    }

    public void UpdateSelection(BasicObjectLogic _baseLogic)
    {
        selectedIndex = 0;
        currLogic = _baseLogic;

        if (_baseLogic != null)
        {
            // FindIndex gives -1 for a logic not in the list, which sets the value to 0 ("None").
            // Setting value raises onValueChanged when it changes.
            selectedIndex = AllLogics.FindIndex(x => x == _baseLogic);

            dropDownMenu.value = selectedIndex + 1;
        }
        else
        {
            dropDownMenu.value = 0;
        }
    }
    
    /// <summary>
    /// Item in dropdown list has been changed
    /// </summary>
    /// <param name="val"></param>
    private void OnDropdownValueChanged(int val)
    {
        // Choosing entry 0, or any entry while the list is empty, clears the whole selection.
        if (AllLogics.Count > 0 && val > 0)
        {
            // The selection is only replaced when at most one object is selected and the chosen
            // one is not already active, so a multi-selection is not collapsed by the dropdown.
            if ((IXTELIXSingleton<A1ABHEventController>.Instance.GetSelectedBasicLogics().Count <= 1) && IXTELIXSingleton<A1ABHEventController>.Instance.ActiveSelectedObj != AllLogics[val - 1].gameObject)
                IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(AllLogics[val - 1].gameObject);
        }
        else
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.UnSelectAll();
        }
    }
    
    #endregion
}
