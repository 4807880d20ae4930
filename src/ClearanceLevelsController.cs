/*
 * Builds and pages a per-crane list of toggle rows that show or hide the significant points held
 * by clearanceChecker. LoadClearanceLevels first creates one container per crane under the menu
 * dialog's world panel. It then adds one toggler row per sigPoint, placed in the container whose
 * list position equals the point's craneID. Each row's toggle writes back through
 * ToggleClearanceLevel, which enables the point and records switched-off positions in
 * toggledIndexes so a later load can restore them. Paging keeps only the container at
 * activeCraneIndex visible.
 */
using Battlehub.RTEditor;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ClearanceLevelsController : MonoBehaviour
{
    public ClearanceChecker clearanceChecker;
    [Header("Cranes")]
    private List<GameObject> activeCraneContainers = new();

    [Header("Prefabs")]
    public GameObject craneLevelObj;
    /// <summary>
    /// Sig point count seen at the last load; when it changes, toggledIndexes is discarded because
    /// its entries are positions into sigPoints.
    /// </summary>
    public int lastSigPointCount = 0;

    public int activeCraneIndex = 0;

    [Header("Levels")]
    // List of clearance levels game objects
    public List<GameObject> levelChildren = new();
    /// <summary>
    /// Positions in sigPoints whose rows were switched off; every off event appends, so one
    /// position can appear more than once.
    /// </summary>
    public List<int> toggledIndexes = new();

    public void FindAndCenterOnCrane()
    {
        if(GameObject.Find("C" + activeCraneIndex) != null)
        {
        }
    }

    /// <summary>
    /// Wraps around: with three containers, 0 becomes -1 and then 2. Unlike SetPageIndexActive, the
    /// arrows leave toggle states as they are.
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
    /// Order matters: rows on the page being left are switched off while still active in the
    /// hierarchy, then the new page is shown so its rows can be switched on.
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
    /// Does nothing without a _3DLPMenuDialog; otherwise only the container at activeCraneIndex
    /// stays active, and the label is one-based, so index 0 reads "Crane 1".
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

        GameObject.FindObjectOfType<_3DLPMenuDialog>().clearancesToWorldPanelManager.activeCraneLabel.text = "Crane " + (activeCraneIndex + 1);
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
    /// Appends GlobalSettings.CraneCount containers, or none when the dialog is missing;
    /// DestroyActiveCraneContainers is what empties the list, keeping position i equal to crane i.
    /// </summary>
    public void CreateNewCraneContainer()
    {
        for (int i = 0; i < GlobalSettings.CraneCount; i++)
        {
            if (GameObject.FindObjectOfType<_3DLPMenuDialog>() != null)
            {
                Transform parent = GameObject.FindObjectOfType<_3DLPMenuDialog>().clearancesToWorldPanelManager.transform;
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

        if(lastSigPointCount != clearanceChecker.sigPoints.Count)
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

            // The row's name is its sigPoints position, e.g. "4", which the listener parses back
            // to reach the point.
            obj.name = i.ToString();
            obj.transform.localScale = Vector3.one;

            levelToggler.clearanceMeasurementDisplay = clearanceChecker.sigPoints[i].ClearanceMeasurementDisplay;

            int objIndex = int.Parse(obj.name);

            // Go thru history of toggled toggle visibilities
            for (int j = 0; j < toggledIndexes.Count; j++)
            {
                // If current index matches a disabled index, disable it and turn off the toggle
                if(objIndex == toggledIndexes[j])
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

            if (clearanceChecker.sigPoints[i].craneID == activeCraneIndex)
            {
                toggle.isOn = clearanceChecker.sigPoints[i].isEnabled;
            }
            else
            {
                toggle.isOn = false;
            }

            // Setting isOn fires the listener only on a change, so this call applies the state
            // either way; an off row therefore appends its index again.
            ToggleClearanceLevel(toggle.isOn, obj);

            levelChildren.Add(obj);
        }
    }

    /// <summary>
    /// Off appends the index; on removes every copy, walking backward so RemoveAt shifts only
    /// entries already checked.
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
    /// Destroying the containers also destroys their rows; toggledIndexes is kept so the next load
    /// can restore switched-off points.
    /// </summary>
    public void ResetClearanceLevels()
    {
        DestroyActiveCraneContainers();
        levelChildren.Clear();
    }

    /// <summary>
    /// Only rows in the shown container are active in the hierarchy, so only that crane's points
    /// change, each through its row listener.
    /// </summary>
    public void ToggleClearancesOnActiveCrane()
    {
        for(int i = 0; i < levelChildren.Count; i++)
        {
            if(levelChildren[i].activeInHierarchy == true)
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
