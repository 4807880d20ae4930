/*
 * Plain data holders nested in BackendUIModel describe the state of input controls (dropdowns,
 * toggles, text, numeric fields), crane search results and progress, load chart rows and
 * descriptions, rigging hardware, and saved crane snapshots. Apart from constructors, the only
 * logic is in DropDownListModel, whose selectedText and selectedValue properties translate between
 * a shared selectedIndex and two index-aligned lists. Most input models inherit visible,
 * interactable and name from BaseInputModel. The search, load chart, snapshot and rigging hardware
 * classes do not, so any flags they declare start at the language default of false.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackendUIModel
{
    /// <summary>
    /// Common base for the control models; it has no abstract members, but it can only be created
    /// through a derived class.
    /// </summary>
    public abstract class BaseInputModel
    {
        public bool visible;
        public bool interactable;
        public string name;
        /// <summary>
        /// Controls start shown and enabled with an empty name, so a derived model needs no
        /// explicit setup to be usable.
        /// </summary>
        public BaseInputModel()
        {
            visible = true;
            interactable = true;
            name = "";
        }
    }
    public class RadioButtonModel : BaseInputModel
    {
        public string value;
        public bool selected;
    }

    public class InputModelSingle : BaseInputModel
    {
        public float value;
    }
    public class InputModelInteger : BaseInputModel
    {
        public int value;
    }
    public class ButtonModel : BaseInputModel
    {
        public string tempInputDisplay;
    }
    public class TableRow : BaseInputModel
    {
        public List<TextModel> rowCells;
    }
    public class TextBoxModel : BaseInputModel
    {
        public string text;
        public string cssClass;
        public ToolTipModel myToolTip;
    }

    public class ToolTipModel : BaseInputModel
    {
        public string text;
        public string toolTip;
    }

    public class PanelModel : BaseInputModel
    {
        public string backImageUrl;
    }

    public class ToggleModel : BaseInputModel
    {
        public bool value;
    }

    public class TextModel : BaseInputModel
    {
        public string text;
    }

    public class ListOfStringModel : BaseInputModel
    {
        public List<string> stringList = new List<string>();
    }

    /// <summary>
    /// listText and listValues are expected to line up by position, so that entry i of each
    /// describes the same option.
    /// </summary>
    public class DropDownListModel : BaseInputModel
    {
        public List<string> listText = new List<string>();
        public List<string> listValues = new List<string>();
        /// <summary>
        /// Shared by selectedText and selectedValue, so setting either one also moves the other.
        /// For example, with listText {"Small","Large"} and listValues {"s","l"}, setting
        /// selectedText to "Large" makes the index 1 and selectedValue "l".
        /// </summary>
        public int selectedIndex;
        public string selectedText {
            get
            {
                // An index at or past the end gives "", so an empty list or a stale index returns
                // "" instead of throwing. With two entries and selectedIndex 2, the result is "".
                if (listText.Count > selectedIndex)
                {
                    return listText[selectedIndex];
                }
                return "";
            }
            set
            {
                // An unknown text leaves the current selection unchanged. Duplicate texts resolve
                // to the first match, because IndexOf returns the lowest index.
                if (listText.Contains(value))
                {
                    selectedIndex = listText.IndexOf(value);
                }
            }
        }
        /// <summary>
        /// Reads and writes the same selectedIndex as selectedText, but against listValues, so the
        /// two lists must have matching lengths for both properties to agree.
        /// </summary>
        public string selectedValue {
            get
            {
                // As with selectedText, an index past the end of listValues returns "" rather than
                // throwing.
                if (listValues.Count > selectedIndex)
                {
                    return listValues[selectedIndex];
                }
                return "";
            }
            set
            {
                // A value not in listValues is ignored. For duplicates, the first occurrence wins.
                if (listValues.Contains(value))
                {
                    selectedIndex = listValues.IndexOf(value);
                }
            }
        }
    }

    public class RiggingInfoModel : BaseInputModel
    {
        public string description;
        public string type;
        public float value;
        public int index;
        public RiggingInfoModel() : base()
        {
        }
        /// <summary>
        /// This constructor still runs BaseInputModel's constructor implicitly, so visible and
        /// interactable start true before name is overwritten. index is not set here and stays 0.
        /// </summary>
        public RiggingInfoModel(string Name, string Description, string Type, float Value)
        {
            name = Name;
            description = Description;
            type = Type;
            value = Value;
        }
    }

    public class SearchResultModel
    {
        public string make;
        public string model;
        public string extraPath;
        public string loadChartFileName;
        public LoadChartDescription loadChartDescription;
        public string idNumber;
        public float efficiencyValue;
        public float tonnage;
        public bool isHydraulic;
        public string counterweight;

        public float jibInsertLength;
        public float liftRadius;
        public float tipHeight;
        public float capacity;
        /// <summary>
        /// Holds the crane geometry of the result in the same field layout as
        /// SnapShotModel.CraneConfig, but the two are separate types and cannot be assigned to each
        /// other.
        /// </summary>
        public CRPP_CraneConfig craneConfig;
        
        //This is used to determined why the the result may not match the user's search
        public int reason;
        public float reasonValue;
    }

    public class LoadChartDescription
    {
        public string crane;
        public string boom;
        public string jib;
        public string Base;
        public string counterweight;
        public string restriction;
        public string capacity;
        public string chartID;
    }

    public class LoadChartRow
    {
        public float boomLength;
        public float liftRadius;
        public float boomAngle;
        public float jibLength;
        public float jibOffset;
        public float tipHeight;
        public float capacity;
        public int note;
        public string boomConfig;
        public float vpcTarget;
        public float vpcPartialCapacity;
        public float vpcPartialPosition;
        public float vpcFullPosition;
        public bool matchesCurrentCraneConfig;

        public float adjustedCapacity;
        public string capacityNote;
    }

    public class CRPP_CraneConfig
    {
        public CRPP_Vector centerPin;
        public float carrierAngle;
        public float swingAngle;
        public float hookHeight;

        public float boomLength;
        public float boomAngle;

        public float jibLength;
        public float jibOffset;

        public float jib2Length;
        public float jib2Offset;

        public float mastLength;
        public float towerHeight;
        public float trolleyRadius;
    }

    public class CRPP_Vector
    {
        public float x;
        public float y;
        public float z;
        /// <summary>
        /// Starts at 1 rather than the int default of 0 when a vector is created without setting
        /// it.
        /// </summary>
        public int matrixNum = 1;
    }

    public class LoadChartModel
    {
        public string boomDescription;
        public string jibDescription;
        public string baseDescription;
        public string counterWeightDescription;
        public string restrictionDescription;
        public string capacityDescription;
        public string chartIDDescription;
        public string path;
        public string fileName;
    }

    /// <summary>
    /// Groups progress counters with the cancelSearch and searchIsDone flags. All fields are
    /// public, and this class does nothing to coordinate them.
    /// </summary>
    public class SearchStatus
    {
        public bool isRunning;
        public int progress;
        public int maxProgress;
        public bool cancelSearch;
        public bool searchIsDone;
        public string searchStatusID;
        public int resultCount;
    }
	
	public class ListOfToggleValuesModel : BaseInputModel
    {
        public List<ToggleValueModel> valueList = new List<ToggleValueModel>();
    }
    public class ToggleValueModel : BaseInputModel
    {
        public bool isOn;
        public float numericValue;
        public int crnIndex;
    }

    public class UserDefinedWeightModel : BaseInputModel
    {
        public string description;
        public float weight;
        public int level;
        public float cogx;
        public float cogy;
        public float cogz;
    }

    public class Vector3Model : BaseInputModel
    {
        public float x;
        public float y;
        public float z;
    }

    /// <summary>
    /// Does not derive from BaseInputModel, so visible and interactable start false here. Each
    /// nested control model is created inline, so none of them is null on a new instance.
    /// </summary>
    public class RiggingHardwareModel
    {
        public bool visible;
        public bool interactable;
        public string objectType;
        public TextModel name = new TextModel();
        public DropDownListModel dropDownA = new DropDownListModel();
        public DropDownListModel dropDownB = new DropDownListModel();
        public DropDownListModel dropDownC = new DropDownListModel();
        public DropDownListModel dropDownD = new DropDownListModel();
        public bool removeButtonVisible;
        public InputModelSingle size = new InputModelSingle();
        public InputModelSingle weight = new InputModelSingle();
        public RiggingCapacityModel capacity = new RiggingCapacityModel();
        public InputModelSingle length = new InputModelSingle();
        public bool flip;
        public bool rotate;
    }

    /// <summary>
    /// Inherits the numeric value field and the visibility flags from InputModelSingle, and adds a
    /// warning flag and tooltip text.
    /// </summary>
    public class RiggingCapacityModel: InputModelSingle
    {
        public bool showWarning;
        public string toolTip;
    }

    public class InputModelSingleUnit : InputModelSingle
    {
        public int unitType;
    }

    /// <summary>
    /// Derives from InputModelSingle, so in addition to the four section toggles it also carries a
    /// float value and the base visible, interactable and name fields.
    /// </summary>
    public class PrintOptionsModel : InputModelSingle
    {
        public bool showCraneInformation;
        public bool showLoadInformation;
        public bool showRiggingDetails;
        public bool showSlingTension;
    }

    /// <summary>
    /// Holds one named snapshot holding a list of crane states. The list is created inline, so it
    /// is empty but not null on a new snapshot.
    /// </summary>
    public class SnapShotModel
    {
        public string name;

        public List<SnapshotCrane> crane = new List<SnapshotCrane>();

        /// <summary>
        /// Combines the crane geometry with a lift mode and the rig_ fields that place and orient
        /// the load and rigging.
        /// </summary>
        public class SnapshotCrane
        {
            public CraneConfig config;
            public bool boomLengthIsIntermediate;
            public LiftMode liftMode;

            public float rig_LoadRotation;
            public bool rig_LoadRotatesWithBoom;
            public float rig_LoadAngle;
            public float rig_LoadLocationX;
            public float rig_LoadLocationY;
            public float rig_LoadLocationZ;
            public bool rig_TiltUpLoad;
            public int rig_TiltUpPoint;
            public float rig_RiggingRotation;
            public float rig_OffsetX;
            public float rig_OffsetY;
            public float rig_OffsetZ;
            public float rig_Slant;
        }

        public class CraneConfig
        {
            public Vector centerPin;
            public float carrierAngle;
            public float swingAngle;
            public float hookHeight;

            public float boomLength;
            public float boomAngle;

            public float jibLength;
            public float jibOffset;

            public float jib2Length;
            public float jib2Offset;

            public float mastLength;
            public float towerHeight;
            public float trolleyRadius;
        }
        public class Vector
        {
            public float x;
            public float y;
            public float z;
            /// <summary>
            /// Defaults to 1, matching CRPP_Vector.
            /// </summary>
            public int matrixNum = 1;
        }

        /// <summary>
        /// The numbers are set explicitly, so the stored integers stay the same even if members are
        /// reordered.
        /// </summary>
        public enum LiftMode
        {
            None = 0,
            TandemTravel = 1,
            TandemBoom = 2,
            TrailTravel = 3,
            TrailBoom = 4
        }
    }
}
