/*
 * Lists the scene's object logic components in a dropdown and keeps the dropdown's selection in
 * step with the event controller. RefreshOptions gathers the objects into AllLogics and reverses
 * the list. PopulateDropDown then writes a leading "None" entry and one label per object, so
 * dropdown index n maps to AllLogics[n - 1]. UpdateSelection moves the dropdown to a given object,
 * and OnDropdownValueChanged turns a user's pick back into a selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraRix.Utilities;
using UnityEngine;

namespace NovaEditors
{
	public class JobsiteObjectsDropdownMenu : MonoBehaviour
	{
		public DropDownEditor dropDownMenuNova;
        public TMPro.TMP_Dropdown dropDownMenu;
		List<BasicObjectLogic> AllLogics { get; set; } = new List<BasicObjectLogic>();

		int selectedIndex = -1;

        private BasicObjectLogic currLogic;

        private void Start()
		{
			InitOptions();
			dropDownMenuNova.OnValueChanged += (v) => OnDropdownValueChanged(v.Item1);
		}

		private void OnDestroy()
		{
			dropDownMenuNova.RemoveAllListeners();
		}

		public void InitOptions()
		{
			RefreshOptions(true);
		}

		void PopulateDropDown(List<BasicObjectLogic> logics)
		{
			List<string> options = new List<string>();

			if (logics.Count > 0)
			{
				options.Add("None");
				for (int i = 0; i < logics.Count; i++)
				{
					if (!string.IsNullOrEmpty(logics[i].Settings.Description))
						options.Add(logics[i].Settings.Description);
					else
						options.Add(logics[i].gameObject.name);
				}
			}
			else
			{
				options.Add("No Objects Found");
			}

			dropDownMenuNova.SetOptions(options);
			if(selectedIndex ==-1 && currLogic != null)
			{
				UpdateSelection(currLogic);
			}
		}

		public void RefreshOptions(bool forceRefresh = false, Type type = null, string url = "")
		{
			//Objects were added or removed/destroyed so we need to refresh
			if (!(AllLogics.Count == FindObjectsOfType<BasicObjectLogic>().ToList().Count) || forceRefresh)
			{
				dropDownMenuNova.GetOptions().Clear();

				//Get ALL OBJECTS IN JOBSITE
				if (URILibrary.RequiresServer)
				{
					AllLogics.Clear();

					if (type != null && !string.IsNullOrEmpty(url))
					{
						AllLogics = Utilities.FindAllCustomObjectLogicsWithURLName(url);
					}
					else if (type != null && type.IsSubclassOf(typeof(BasicObjectLogic)))
					{
						// Scans only the jobsite's direct children, plus the single child of any
						// child that has exactly one. A type that is not a subclass, including
						// BasicObjectLogic itself, falls to the last branch, which collects every
						// logic.
						for (int i = 0; i < Jobsite.Instance.transform.childCount; i++)
						{
							if (Jobsite.Instance.transform.GetChild(i).GetComponent(type))
							{
								AllLogics.Add((BasicObjectLogic)Jobsite.Instance.transform.GetChild(i).GetComponent(type));
							}
							else if (Jobsite.Instance.transform.GetChild(i).childCount == 1 && Jobsite.Instance.transform.GetChild(i).GetChild(0).GetComponent(type) != null)
							{
								AllLogics.Add((BasicObjectLogic)Jobsite.Instance.transform.GetChild(i).GetChild(0).GetComponent(type));
							}
						}
					}
					else
					{
						for (int i = 0; i < Jobsite.Instance.transform.childCount; i++)
						{
							BasicObjectLogic basicObjectLogic = Jobsite.Instance.transform.GetChild(i).GetComponent<BasicObjectLogic>();
							if (basicObjectLogic == null && Jobsite.Instance.transform.GetChild(i).childCount == 1)
							{
								basicObjectLogic = Jobsite.Instance.transform.GetChild(i).GetChild(0).GetComponent<BasicObjectLogic>();
							}
							if (basicObjectLogic != null)
							{
								AllLogics.Add(basicObjectLogic);
							}
						}
					}
				}
				else
					AllLogics = FindObjectsOfType<BasicObjectLogic>().ToList();

				AllLogics.Reverse();

				PopulateDropDown(AllLogics);
			}
		}

		public void UpdateSelection(BasicObjectLogic _baseLogic)
		{
			// This is set to 0 before refreshing so that the PopulateDropDown inside
			// RefreshOptions does not call back into UpdateSelection. If the object is not in the
			// list, FindIndex gives -1 and the dropdown shows entry 0, "None".
			selectedIndex = 0;
			currLogic = _baseLogic;
			if (_baseLogic != null)
			{
				RefreshOptions(true);

				selectedIndex = AllLogics.FindIndex(x => x == _baseLogic);

				dropDownMenuNova.SetValue(selectedIndex + 1);
			}
			else
			{
				dropDownMenuNova.SetValue(0);
			}
		}

		private void OnDropdownValueChanged(int val)
		{
			// Index 0 is "None", or "No Objects Found" when the list is empty, and both clear the
			// selection. A pick only selects its object when at most one object is already
			// selected and the pick is not the active object.
			if (AllLogics.Count > 0 && val > 0)
			{
				if (IXTELIXSingleton<A1ABHEventController>.Instance.GetSelectedBasicLogics().Count <= 1 && IXTELIXSingleton<A1ABHEventController>.Instance.ActiveSelectedObj != AllLogics[val - 1].gameObject)
					IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(AllLogics[val - 1].gameObject);
			}
			else
				IXTELIXSingleton<A1ABHEventController>.Instance.UnSelectAll();
		}
	}
}
