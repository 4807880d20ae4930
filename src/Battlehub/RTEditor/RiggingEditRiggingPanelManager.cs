/*
 * Hosts one editing sub-panel for the selected rigging object, builds it from a prefab list
 * indexed by the EditPanels value, and forwards the panel calls (clear, update, editor refresh) to
 * that sub-panel's PanelManager. The selection arrives through CheckAndOpenMenu, which Init calls
 * for the first selected object. It stores ObjectDataDisplay, syncs the relative-to dropdowns,
 * then assigns EditPanelsMenu, whose setter rebuilds the sub-panel through SetActiveMenu. Grid
 * snapping and snap increment are saved in player prefs and exposed as property editors. The
 * selection list is read from the shared event-controller singleton.
 */
namespace Battlehub.RTEditor
{
	using Strong = Battlehub.Utils.Strong;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;
	using static RiggingObjectsDropdownMenu;

	public class RiggingEditRiggingPanelManager : PanelManager
    {
		/// <summary>
		/// Each value doubles as an index into menuPrefabs, so the enum order must match the prefab
		/// list; for example, EDIT_SLING picks index 3. EDIT_NONE is never instantiated.
		/// </summary>
		public enum EditPanels
		{
			EDIT_LOAD=0,
			EDIT_SPREADER,
			EDIT_HOOK,
			EDIT_SLING,
			EDIT_SNATCH_BLOCK,
			EDIT_MULTI_SELECTION,
			EDIT_NONE
		}

		#region Variables and Properties
		/// <summary>
		/// The sub-panel instance that currently exists; SetActiveMenu destroys it before it builds
		/// a new one.
		/// </summary>
		public GameObject activeMenu;
		/// <summary>
		/// Backing field for the chosen panel. Assign through EditPanelsMenu when the sub-panel
		/// should be rebuilt.
		/// </summary>
		private EditPanels editPanelsMenu = EditPanels.EDIT_NONE;

		private PanelManager activePanelManager;
		public PanelManager ActivePanelManager 
		{ 
			get 
			{
				if (activePanelManager != null)
				{
					return activePanelManager;
				}
				// Returns null while no sub-panel is open, so the null checks on
				// ActivePanelManager in this class skip the forwarding calls.
				return null;
			} 
			set 
			{
				activePanelManager = value;
			} 
		}
		public ObjectDataDisplay ObjectDataDisplay { get; set; }
		/// <summary>
		/// Needs at least six entries, ordered like EditPanels from EDIT_LOAD through
		/// EDIT_MULTI_SELECTION.
		/// </summary>
		public List<GameObject> menuPrefabs;

		public RiggingObjectsDropdownMenu riggingObjectsDropdownMenu;

		[SerializeField]
		private BoolEditor m_GridSnapping;
		/// <summary>
		/// Fallback value, used only while no "GridSnapping" pref is saved.
		/// </summary>
		private bool gridSnapping = true;
		[SerializeField]
		private FloatEditor m_SnapIncrement;
		private float snapIncrement = 0.5f;

		// Selected Panel Accessor ***
		public EditPanels EditPanelsMenu
		{
			get
			{
				return editPanelsMenu;
			}
			set
			{
				editPanelsMenu = value;
				// Runs on every assignment, even when the value is unchanged, so assigning
				// EDIT_NONE destroys the current menu.
				SetActiveMenu();
			}
		}

		public bool GridSnapping
		{
			get
			{
				// Reads the pref on every access, so the stored value wins over the field.
				return PlayerPrefsUtil.GetBool("GridSnapping", gridSnapping);
			}
			set
			{
				gridSnapping = value;
				PlayerPrefsUtil.SetBool("GridSnapping", value);
			}
		}
		public float SnapIncrement
		{
			get
			{
				return PlayerPrefsUtil.GetFloat("SnapIncrement", snapIncrement);
			}
			set
			{
				// A value of zero or less goes back through this setter as 0.01f, so entering -2
				// stores 0.01.
				if(value <= 0)
				{
					SnapIncrement = 0.01f;
				}
				else
				{
					snapIncrement = value;
					PlayerPrefsUtil.SetFloat("SnapIncrement", value);
				}
			}
		}
		#endregion

		public override void CreateProperties()
		{
			base.CreateProperties();

			// Binds each serialized editor to a property of this class, using a localization key
			// with English fallback text.
			BHPropertyUtil.CreateProperty(m_GridSnapping, this, Strong.PropertyInfo((RiggingEditRiggingPanelManager x) => x.GridSnapping, null), m_localization, "ID_RTEditor_RiggingEditRiggingPanelManager_GridSnapping", "Grid Snapping:");
			BHPropertyUtil.CreateProperty(m_SnapIncrement, this, Strong.PropertyInfo((RiggingEditRiggingPanelManager x) => x.SnapIncrement, null), m_localization, "ID_RTEditor_RiggingEditRiggingPanelManager_SnapIncrement", "Snap Increment:");
		}

		public override void Init()
		{
			// Property editors and listeners are set up first; ClearPanel then resets the menu
			// state before any selection opens a sub-panel.
			base.Init();
			CreateProperties();

			SetupInputFieldListeners();

			ClearPanel();
			// Only the first selected object decides which sub-panel opens.
			if(IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count > 0)
			{
				this.CheckAndOpenMenu(IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects[0].GetComponent<ObjectDataDisplay>());
			}
		}

		public void OnDestroy()
		{
		}

		public override void ClearPanel()
		{
			base.ClearPanel();
			riggingObjectsDropdownMenu.UpdateSelection(null, true);
			// With a sub-panel open, the panel is torn down only in multi-selection with no
			// selected object that has BaseLogic; otherwise the sub-panel is cleared in place.
			if (ActivePanelManager != null)
			{
				List<GameObject> selectedObjectList = new List<GameObject>();
				if(IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count > 0)
				{
					// FindAll drops destroyed entries and objects without BaseLogic.
					selectedObjectList = IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.FindAll(x=>x && x.GetComponent<BaseLogic>());
				}
				if(selectedObjectList.Count == 0 && EditPanelsMenu == EditPanels.EDIT_MULTI_SELECTION)
				{
					Utilities.DestroyObject(ActivePanelManager.gameObject);
					ActivePanelManager = null;
					ObjectDataDisplay = null;
					// Assigning EDIT_NONE runs SetActiveMenu, which destroys activeMenu as well.
					EditPanelsMenu = EditPanels.EDIT_NONE;
				}
				else
				{
					ActivePanelManager.ClearPanel();
				}
			}
			else
			{
				// With no sub-panel, the menu state is reset. SetActiveMenu still runs and
				// destroys any leftover activeMenu.
				EditPanelsMenu = EditPanels.EDIT_NONE;
				ObjectDataDisplay = null;
			}
		}
		public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
		{
			base.UpdatePanel(_objectDataDisplay);

			if (ActivePanelManager != null)
			{
				// The base class updates first, then the sub-panel gets the same object; the other
				// overrides below follow the same order.
				ActivePanelManager.UpdatePanel(_objectDataDisplay);
			}
		}

		public override void UpdateActiveEditors()
		{
			base.UpdateActiveEditors();

			if (ActivePanelManager != null)
			{
				ActivePanelManager.UpdateActiveEditors();
			}
		}

		public override void UpdateEditorValues(bool bTransformOnly = false)
		{
			base.UpdateEditorValues(bTransformOnly);

			if (ActivePanelManager != null)
			{
				ActivePanelManager.UpdateEditorValues(bTransformOnly);
			}
		}

		public override void OnEndEditUpdateEditorValues(bool bTransformOnly = false)
		{
			base.OnEndEditUpdateEditorValues(bTransformOnly);

			if (ActivePanelManager != null)
			{
				ActivePanelManager.OnEndEditUpdateEditorValues(bTransformOnly);
			}
		}
		public virtual void SetActiveMenu()
		{
			Utilities.DestroyObject(activeMenu);

			if (editPanelsMenu != EditPanels.EDIT_NONE)
			{
				// The enum value is cast to the prefab index and the menu is parented under this
				// panel; the scale is reset to one after parenting.
				activeMenu = Instantiate(menuPrefabs[(int)editPanelsMenu], transform);

				activeMenu.transform.localScale = Vector3.one;
				activeMenu.SetActive(true);

				PanelManager activePanelManagerTmp = activeMenu.GetComponent<PanelManager>();
				// ActivePanelManager is replaced only when the prefab carries a PanelManager,
				// which is then initialized before it is stored.
				if(activePanelManagerTmp != null)
				{
					activePanelManagerTmp.Init();
					ActivePanelManager = activePanelManagerTmp;
				}
			}
		}

		public override void SetupInputFieldListeners()
		{
			base.SetupInputFieldListeners();
		}

		/// <summary>
		/// Returns true for a selection of two to four objects that share a layer type other than
		/// hoist line or load. For slings, spreader bars and snatch blocks, every object must also
		/// be the original or its X, Z or XZ mirror; other layer types pass without that check.
		/// Objects without BaseLogic are skipped.
		/// </summary>
		private bool HasMirrorsOnly()
		{
			List<GameObject> mirrorsList = IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects;
			// More than four cannot be an original plus its three mirrors.
			if(mirrorsList.Count > 4)
			{
				return false;
			}
			List<GameObject> onlyMirrors = new List<GameObject>();
			for(int i = 0; i < mirrorsList.Count; ++i)
			{
				if(mirrorsList[i].GetComponent<BaseLogic>())
				{
					if(mirrorsList[i].GetComponent<BaseLogic>().LayerDescription == BaseLogic.LayerType.HOIST_LINE || mirrorsList[i].GetComponent<BaseLogic>().LayerDescription == BaseLogic.LayerType.LOAD)
					{
						return false;
					}
					if(i == 0)
					{
						onlyMirrors.Add(mirrorsList[i]);
					}
					else
					{
						if(onlyMirrors[0].GetComponent<BaseLogic>().LayerDescription != mirrorsList[i].GetComponent<BaseLogic>().LayerDescription)
						{
							return false;
						}
						else
						{
							onlyMirrors.Add(mirrorsList[i]);
						}
					}
				}
			}
			// One matching object is not a mirror group.
			if(onlyMirrors.Count == 1)
			{
				return false;
			}
			else if (onlyMirrors.Count > 0)
			{
				BaseLogic.LayerType layerType = onlyMirrors[0].GetComponent<BaseLogic>().LayerDescription;
				switch(layerType)
				{
					case BaseLogic.LayerType.SLINGS:
						// Resolves the original first, so the check works whichever mirror was
						// selected first.
						SlingLogic sling = onlyMirrors[0].GetComponent<SlingLogic>().OriginalSling.GetComponent<SlingLogic>();
						for(int i = 0; i < onlyMirrors.Count; ++i)
						{
							if(onlyMirrors[i] != sling.MMirrorXObject && onlyMirrors[i] != sling.MMirrorZObject && onlyMirrors[i] != sling.MMirrorXZObject && onlyMirrors[i] != sling.gameObject)
							{
								return false;
							}
						}
						break;
					case BaseLogic.LayerType.SPREADER_BAR:
						SpreaderbarLogic spreader = onlyMirrors[0].GetComponent<SpreaderbarLogic>().OriginalSpreader.GetComponent<SpreaderbarLogic>();
						for (int i = 0; i < onlyMirrors.Count; ++i)
						{
							if (onlyMirrors[i] != spreader.MMirrorXObject && onlyMirrors[i] != spreader.MMirrorZObject && onlyMirrors[i] != spreader.MMirrorXZObject && onlyMirrors[i] != spreader.gameObject)
							{
								return false;
							}
						}
						break;
					case BaseLogic.LayerType.SNATCH_BLOCK:
						SnatchBlockLogic snatchblock = onlyMirrors[0].GetComponent<SnatchBlockLogic>().OriginalSnatchblock.GetComponent<SnatchBlockLogic>();
						for (int i = 0; i < onlyMirrors.Count; ++i)
						{
							if (onlyMirrors[i] != snatchblock.MMirrorXObject && onlyMirrors[i] != snatchblock.MMirrorZObject && onlyMirrors[i] != snatchblock.MMirrorXZObject && onlyMirrors[i] != snatchblock.gameObject)
							{
								return false;
							}
						}
						break;
				}
				return true;
			}
			else
			{
				return false;
			}
		}
		public void CheckAndOpenMenu(ObjectDataDisplay objectDataDisplay)
		{
			if(objectDataDisplay != null && objectDataDisplay.gameObject.GetComponent<BaseLogic>() != null)
			{
				// Skips the rebuild when the same object is shown again and the open panel already
				// matches the multi-select state.
				if(this.ObjectDataDisplay == objectDataDisplay && ActivePanelManager != null)
				{
					if(IXTELIXSingleton<A1ABHEventController>.Instance.IsMultiSelectActive && EditPanelsMenu == EditPanels.EDIT_MULTI_SELECTION)
					{
						return;
					}
					else if (IXTELIXSingleton<A1ABHEventController>.Instance.IsMultiSelectActive == false && EditPanelsMenu != EditPanels.EDIT_MULTI_SELECTION)
					{
						return;
					}
				}
				this.ObjectDataDisplay = objectDataDisplay;
				// Needs ObjectDataDisplay assigned just above, because
				// UpdateRelativeToMenuSelection reads it.
				UpdateRelativeToMenuSelection();
				// Multi-select wins; otherwise the first component found, in the order load,
				// spreader, hook, sling, snatch block, chooses the panel. If none matches,
				// EditPanelsMenu keeps its previous value and nothing is rebuilt.
				if (IXTELIXSingleton<A1ABHEventController>.Instance.IsMultiSelectActive)
				{
					if(EditPanelsMenu != EditPanels.EDIT_MULTI_SELECTION)
					{
						EditPanelsMenu = EditPanels.EDIT_MULTI_SELECTION;
					}
				}
				else if(objectDataDisplay.gameObject.GetComponent<LoadLogic>() != null)
				{
					EditPanelsMenu = EditPanels.EDIT_LOAD;
				}
				else if(objectDataDisplay.gameObject.GetComponent<SpreaderbarLogic>() != null)
				{
					EditPanelsMenu = EditPanels.EDIT_SPREADER;
				}
				else if(objectDataDisplay.gameObject.GetComponent<HookLogic>() != null)
				{
					EditPanelsMenu = EditPanels.EDIT_HOOK;
				}
				else if(objectDataDisplay.gameObject.GetComponent<SlingLogic>() != null)
				{
					EditPanelsMenu = EditPanels.EDIT_SLING;
				}
				else if(objectDataDisplay.gameObject.GetComponent<SnatchBlockLogic>() != null)
				{
					EditPanelsMenu = EditPanels.EDIT_SNATCH_BLOCK;
				}
				// The dropdown follows only a single selection.
				if (EditPanelsMenu != EditPanels.EDIT_MULTI_SELECTION)
				{
					riggingObjectsDropdownMenu.UpdateSelection(objectDataDisplay.GetComponent<BaseLogic>(), false);
				}
			}
		}

		public void SetRelativeToTarget()
		{
			if(this.ObjectDataDisplay != null)
			{
				Transform relativeToTargObjTransform = IXTELIXSingleton<Rigging.RiggingController>.Instance.RelativeToTargetObj;
				// Copies the controller's current target onto the object, or null when no target
				// is set.
				this.ObjectDataDisplay.gameObject.GetComponent<BaseLogic>().RelativeToObj = relativeToTargObjTransform != null ? IXTELIXSingleton<Rigging.RiggingController>.Instance.RelativeToTargetObj.gameObject : null;
				// For these three panels, refreshes only the transform values on the globally
				// active panel manager.
				if (EditPanelsMenu == EditPanels.EDIT_SLING || EditPanelsMenu == EditPanels.EDIT_SNATCH_BLOCK || EditPanelsMenu == EditPanels.EDIT_SPREADER)
				{
					GlobalSettings.ActivePanelManager.UpdateEditorValues(true);
				}
			}
		}

		public void UpdateRelativeToMenuSelection()
		{
			GameObject relToObj = this.ObjectDataDisplay.gameObject.GetComponent<BaseLogic>().RelativeToObj;
			IXTELIXSceneManager sceneManager = IXTELIXSingleton<IXTELIXSceneManager>.Instance;
			// Moves both dropdowns to the object's current relative-to layer and object.
			if (relToObj != null)
			{
				Rigging.RiggingController riggingController = IXTELIXSingleton<Rigging.RiggingController>.Instance;
				sceneManager.RDMenuDialog.RiggingLayerSection.relativeToDropdown.value = riggingController.GetRiggingLayerIndex(relToObj.GetComponent<BaseLogic>());
				sceneManager.RDMenuDialog.RiggingLayerSection.targetObjDropdown.value = riggingController.GetLayerObjectIndex(relToObj.GetComponent<BaseLogic>());
			}
			else
			{
				// With no relative object, both dropdowns reset to index 0, and
				// SetRelativeToTarget then writes the controller's target back onto the object.
				sceneManager.RDMenuDialog.RiggingLayerSection.relativeToDropdown.value = 0;
				sceneManager.RDMenuDialog.RiggingLayerSection.targetObjDropdown.value = 0;
				SetRelativeToTarget();
			}
		}
	}
}
