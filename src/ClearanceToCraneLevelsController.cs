/*
 * Builds and pages a per-crane list of toggle rows that show or hide the significant points held
 * by a ClearanceToCraneChecker. Rows go into the crane-clearance panel of the menu dialog.
 * LoadClearanceLevels creates one container per crane, then one toggler row per sigPoint inside
 * the container at the point's craneID. Each row's toggle calls ToggleClearanceLevel, which
 * enables or disables the point and keeps toggledIndexes, a history of switched-off positions that
 * survives reloads while the sig point count is unchanged. The arrow buttons and
 * SetPageIndexActive choose which single container is visible.
 */
using Battlehub.RTEditor;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ClearanceToCraneLevelsController : MonoBehaviour
{
    public ClearanceToCraneChecker clearanceChecker;
    [Header("Cranes")]
    private List<GameObject> activeCraneContainers = new();

    [Header("Prefabs")]
    public GameObject craneLevelObj;
    /// <summary>
    /// When sigPoints.Count differs from this on load, the history in toggledIndexes no longer
    /// matches positions and is cleared.
    /// </summary>
    public int lastSigPointCount = 0;

    /// <summary>
    /// Zero-based; serves both as a position in activeCraneContainers and as the craneID compared
    /// against each sig point.
    /// </summary>
    public int activeCraneIndex = 0;

    [Header("Levels")]
    // List of clearance levels game objects
    public List<GameObject> levelChildren = new();
    public List<int> toggledIndexes = new();

    public void FindAndCenterOnCrane()
    {
        if (GameObject.Find("C" + activeCraneIndex) != null)
        {
        }
    }

    /// <summary>
    /// Wraps around: with three containers, index 0 steps to -1 and is reset to 2; from 2 the right
    /// arrow reaches 3 and wraps to 0.
    /// </summary>
    public void OnLeftArrowButtonClick()
    {
        activeCraneIndex -= 1;

        if (activeCraneIndex < 0)
        {
            activeCraneIndex = activeCraneContainers.Count - 1;
        }

        FindAndCenterOnCrane();

        SetPageActive();
    }

    public void OnRightArrowButtonClick()
    {
        activeCraneIndex += 1;

        if (activeCraneIndex >= activeCraneContainers.Count)
        {
            activeCraneIndex = 0;
        }

        FindAndCenterOnCrane();

        SetPageActive();
    }

    /// <summary>
    /// Rows are switched off before SetPageActive hides their container, because the toggle helpers
    /// only reach rows active in the hierarchy; after the swap, the newly shown rows are switched
    /// on.
    /// </summary>
    public void SetPageIndexActive(int newIndex)
    {
        if (GlobalSettings.ActiveCraneID != newIndex)
        {
            activeCraneIndex = newIndex;

            ToggleClearancesOffActiveCrane();

            SetPageActive();

            ToggleClearancesOnActiveCrane();
        }
    }

    /// <summary>
    /// Returns early without a _3DLPMenuDialog; otherwise exactly one container is active, and the
    /// label adds one, so index 2 reads "Crane 3".
    /// </summary>
    public void SetPageActive()
    {
        if (GameObject.FindObjectOfType<_3DLPMenuDialog>() == null)
        {
            return;
        }

        for (int i = 0; i < activeCraneContainers.Count; i++)
        {
            if (i != activeCraneIndex)
            {
                activeCraneContainers[i].SetActive(false);
            }
            else
            {
                activeCraneContainers[i].SetActive(true);
            }
        }

        GameObject.FindObjectOfType<_3DLPMenuDialog>().clearancesToCranePanelManager.activeCraneLabel.text = "Crane " + (activeCraneIndex + 1);
    }

    public GameObject GetActivePage()
    {
        return activeCraneContainers[activeCraneIndex];
    }

    public Transform GetCranePage(int craneID)
    {
        return activeCraneContainers[craneID].transform;
    }

    /// <summary>
    /// Appends, never clears; after ResetClearanceLevels, position i holds crane i, which
    /// GetCranePage relies on.
    /// </summary>
    public void CreateNewCraneContainer()
    {
        for (int i = 0; i < GlobalSettings.CraneCount; i++)
        {
            if (GameObject.FindObjectOfType<_3DLPMenuDialog>() != null)
            {
                Transform parent = GameObject.FindObjectOfType<_3DLPMenuDialog>().clearancesToCranePanelManager.transform;
                GameObject container;

                container = Instantiate(Resources.Load("Clearances/CraneClearanceLevelsContainer"), parent) as GameObject;

                activeCraneContainers.Add(container);
            }
        }
    }

    public void DestroyActiveCraneContainers()
    {
        for (int i = 0; i < activeCraneContainers.Count; i++)
        {
            Destroy(activeCraneContainers[i]);
        }

        activeCraneContainers.Clear();
    }

    public void LoadClearanceLevels()
    {
        CreateNewCraneContainer();

        SetPageActive();

        if (lastSigPointCount != clearanceChecker.sigPoints.Count)
        {
            lastSigPointCount = clearanceChecker.sigPoints.Count;
            toggledIndexes.Clear();
        }

        for (int i = 0; i < clearanceChecker.sigPoints.Count; i++)
        {
            GameObject obj;

            Transform parent = GetCranePage(clearanceChecker.sigPoints[i].craneID);
            obj = Instantiate(Resources.Load("Clearances/ClearanceLevelToggler"), parent) as GameObject;

            var levelToggler = obj.GetComponent<ClearanceLevelToggler>();
            var toggle = levelToggler.toggleVisibility;

            levelToggler.label.text = clearanceChecker.sigPoints[i].description;

            // The listener recovers the sigPoints position by parsing this name, e.g. row "7"
            // reaches sigPoints[7].
            obj.name = i.ToString();
            obj.transform.localScale = Vector3.one;

            levelToggler.clearanceMeasurementDisplay = clearanceChecker.sigPoints[i].ClearanceMeasurementDisplay;

            // A position recorded as off forces the point and toggle off; no listener is attached
            // yet, so nothing is appended to toggledIndexes here.
            int objIndex = int.Parse(obj.name);

            // Go thru history of toggled toggle visibilities
            for (int j = 0; j < toggledIndexes.Count; j++)
            {
                // If current index matches a disabled index, disable it and turn off the toggle
                if (objIndex == toggledIndexes[j])
                {
                    clearanceChecker.sigPoints[i].Enable(false);
                    toggle.isOn = false;
                }
            }

            // Set toggle to correct value
            toggle.onValueChanged.AddListener(delegate
            {
                ToggleClearanceLevel(toggle.isOn, obj);
            });

            // Rows off the active crane start switched off. For the active crane the state is applied only through
            // onValueChanged, which fires only when isOn actually changes.
            if (clearanceChecker.sigPoints[i].craneID == activeCraneIndex)
            {
                toggle.isOn = clearanceChecker.sigPoints[i].isEnabled;
            }
            else
            {
                // Without notification no listener runs, so inactive-crane rows are turned off
                // without being recorded in toggledIndexes.
                clearanceChecker.sigPoints[i].Enable(false);
                toggle.SetIsOnWithoutNotify(false);
            }

            levelChildren.Add(obj);
        }
    }

    /// <summary>
    /// Shared by every row listener; a switched-off row's position is appended to toggledIndexes
    /// each time.
    /// </summary>
    private void ToggleClearanceLevel(bool value, GameObject obj)
    {
        int index = int.Parse(obj.name);

        clearanceChecker.sigPoints[index].Enable(value);

        if (value == false)
        {
            toggledIndexes.Add(index);
        }
        else
        {
            // Going backward, RemoveAt never shifts an element the loop has yet to see, so every
            // copy is removed.
            for (int i = toggledIndexes.Count - 1; i >= 0; i--)
            {
                if (index == toggledIndexes[i])
                {
                    toggledIndexes.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Rows are children of the containers and go with them; toggledIndexes stays so hidden points
    /// remain hidden on the next load.
    /// </summary>
    public void ResetClearanceLevels()
    {
        DestroyActiveCraneContainers();
        levelChildren.Clear();
    }

    /// <summary>
    /// Setting isOn changes the row only when it differs, and each change runs the row listener,
    /// which enables the point and updates toggledIndexes.
    /// </summary>
    public void ToggleClearancesOnActiveCrane()
    {
        for (int i = 0; i < levelChildren.Count; i++)
        {
            if (levelChildren[i].activeInHierarchy == true)
            {
                levelChildren[i].GetComponent<ClearanceLevelToggler>().toggleVisibility.isOn = true;
            }
        }
    }

    public void ToggleClearancesOffActiveCrane()
    {
        for (int i = 0; i < levelChildren.Count; i++)
        {
            if (levelChildren[i].activeInHierarchy == true)
            {
                levelChildren[i].GetComponent<ClearanceLevelToggler>().toggleVisibility.isOn = false;
            }
        }
    }
}
