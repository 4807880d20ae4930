/*
 * Crane chooser payload. It has a make drop-down and a radio-button list of models to pick from,
 * and a second radio-button list of cranes queued for search with its visibility flag. Buttons
 * cover filtering and adding or removing all or selected cranes.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using static BackendUIModel;
public class SearchChooseCraneParameter : AbstractParameter
{
    public ButtonModel filter = new ButtonModel();
    public ButtonModel addAllButton = new ButtonModel();
    public ButtonModel addSelectedButton = new ButtonModel();
    public DropDownListModel craneMakeList = new DropDownListModel();
    public List<RadioButtonModel> craneModelList = new List<RadioButtonModel>();
    public List<RadioButtonModel> cranesToSearch = new List<RadioButtonModel>();
    public bool cranesToSearchVisible = false;
    public ButtonModel removeAllButton = new ButtonModel();
    public ButtonModel removeSelectedButton = new ButtonModel();
}
