/*
 * UI row for one rigging object in a multi-selection. Assigning SelectedObject resolves its
 * BaseLogic and asks RiggingController for that logic's rigging layer. It copies the layer's
 * GameObjects into myLayerObjs and writes the label. Init does this and then selects every layer
 * object. InitMyLayerObjs instead rebuilds myLayerObjs from spreader bars or snatch blocks at the
 * selected object's exact height. myLayerObjs is the same list the label count and both button
 * handlers use.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MultiSelectRiggingItem : MonoBehaviour
{
    public BaseLogic MyLogic { get; set; }
    private GameObject selectedObject;
    public GameObject SelectedObject
    {
        get { return selectedObject; }
        set {
            selectedObject = value;
            // The setter dereferences the value, its BaseLogic and its layer, so none of them may
            // be null.
            MyLogic = selectedObject.GetComponent<BaseLogic>();
            MyLayer = Rigging.RiggingController.Instance.GetRiggingLayer(MyLogic);
            myLayerObjs = MyLayer.GetLayerGameObjects();
            // For example, a description "Bar" with three layer objects gives the label "Bar(3)".
            myLabel.text = MyLogic.ObjectDescription + "("+ myLayerObjs.Count .ToString() + ")";
        }
    }

    public Rigging.RiggingLayer MyLayer { get; set; }
    //List of game objects inside MyRiggingLayer.LayerObjects
    public List<GameObject> myLayerObjs = new List<GameObject>();  
    public TextMeshProUGUI myLabel;
    public Image multiSelectButtonImg;
   
    /// <summary>
    /// Initialize this UI element
    /// </summary>
    /// <param name="_selectedObj"></param>
    public void Init(GameObject _selectedObj)
    {
        SelectedObject = _selectedObj;

        OnSelectAllButtonPress();
    }

    /// <summary>
    /// Collect the other objects of the same type at the same height as the selected object
    /// </summary>
    public List <GameObject> InitMyLayerObjs()
    {
        // Overwrites the list built from the rigging layer. Layer types other than spreader bar
        // and snatch block leave it empty.
        myLayerObjs.Clear();
        SpreaderbarLogic[] _spreaderbars;
        SnatchBlockLogic[] _snatchBlocks;

        switch (MyLogic.LayerDescription)
        {
            case BaseLogic.LayerType.SPREADER_BAR:
                _spreaderbars = FindObjectsOfType<SpreaderbarLogic>();
                for (int i = 0; i < _spreaderbars.Length; i++)
                {
                    // Heights must match exactly as floats, so y values of 2.0 and 2.0001 are not
                    // grouped, and the selected object itself is excluded.
                    if (SelectedObject != _spreaderbars[i].gameObject && SelectedObject.transform.position.y == _spreaderbars[i].transform.position.y)
                    {
                        myLayerObjs.Add(_spreaderbars[i].gameObject);
                    }
                }
                break;
            case BaseLogic.LayerType.SNATCH_BLOCK:
                _snatchBlocks = FindObjectsOfType<SnatchBlockLogic>();
                for (int i = 0; i < _snatchBlocks.Length; i++)
                {
                    if (SelectedObject != _snatchBlocks[i].gameObject && SelectedObject.transform.position.y == _snatchBlocks[i].transform.position.y)
                    {
                        myLayerObjs.Add(_snatchBlocks[i].gameObject);
                    }
                }
                break;
        }
        return myLayerObjs;
    }

    /// <summary>
    /// Select all belonging to this layer
    /// </summary>
    private void OnSelectAllButtonPress()
    {   
        // With an empty layer nothing is selected and the flag is not touched.
        if(myLayerObjs.Count > 0)
        {
            // The flag is raised before selecting and lowered again by FunctionDelayer after a 0.5
            // delay.
            IXTELIXSingleton<A1ABHEventController>.Instance.IsMultiSelectButtonPressActive = true;
            IXTELIXSingleton<A1ABHEventController>.Instance.SelectObjects(myLayerObjs, true);
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() =>{
                IXTELIXSingleton<A1ABHEventController>.Instance.IsMultiSelectButtonPressActive = false;

            }, 0.5f);
        }
    }

    /// <summary>
    /// Delete this and all belonging to this layer
    /// </summary>
    private void OnDeleteThisButtonPress()
    {
        IXTELIXSingleton<A1ABHEventController>.Instance.IsMultiSelectButtonPressActive = true;
        for (int i = 0; i < myLayerObjs.Count; i++)
        {
            // Only layer objects that are currently selected are destroyed, and the row's own
            // selected object is destroyed afterwards.
            if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Contains(myLayerObjs[i]))
            {
                Utilities.DestroyObject(myLayerObjs[i]);
            }
        }

        Utilities.DestroyObject(SelectedObject);
    }

}
