/*
 * Holds one crane's parameter data and the scene objects that make up the crane. CreateCraneData
 * stores the parameter set and picks the active boom mode, length and config index from its
 * description. It then resolves the crane ID, adds and builds a TelescopingBoom if a hydraulic
 * boom object exists, and announces the data through CraneDataRecieved. Boom configs are filtered
 * by the active mode name, and SwitchBoomMode and SwitchBoomConfig change that state and drive the
 * telescoping boom. Crane parts are looked up by CraneID on first access and cached, and cab
 * directions and boom length are derived from the Boom, Gantry and Sheave positions.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace GalraTix
{
    public class LVCraneData : MonoBehaviour
    {                

        /// <summary>
        /// Raised once per CreateCraneData call, after the boom is set up but before Load is looked
        /// up.
        /// </summary>
        public static event Action<int, MyCraneDetailsParameter> CraneDataRecieved;
        public MyCraneParameter MyCraneParameter { get; set; }
        public MyCraneDetailsParameter CraneDescription => MyCraneParameter.description;
        public string ActiveBoomModeDescription { get; set; } = "";
        public string[] BoomModes => MyCraneParameter.boomModes;
        /// <summary>
        /// Builds a new list from the parameter array on every access, so adding or removing items
        /// in the returned list does not change the stored configs.
        /// </summary>
        public List<BoomConfigParameter> BoomConfigs => MyCraneParameter.boomConfigs.ToList();
        private float currentBoomLength;
        public float CurrentBoomLength
        {
            get => currentBoomLength;
            set => currentBoomLength = value;
        }
        public int ActiveBoomConfigIndex { get; set; } = 0;
        public int CraneID { get; set; }
        public float PartsOfLine { get; set; }
        public TelescopingBoom TelescopicBoom;
        public LVCraneController VRCraneController { get; set; }
        public RiggingBuilder RiggingBuilder {  get; set; }
        public CabTiltControl CabTiltControl { get; set; }

        #region Crane Components        
        /// <summary>
        /// Each part getter below looks its part up by CraneID on first access and caches it. The
        /// check uses Unity's null comparison, so a destroyed object or a null lookup result causes
        /// a fresh lookup on the next access. Parts cached before CreateCraneData changes CraneID
        /// keep what they found under the earlier ID.
        /// </summary>
        private GameObject _base;
        public GameObject Base
        {
            get
            {
                if(_base == null)
                {
                    _base = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.BASE);

                }
                return _base;
            }
        }
        private GameObject _upperworks;
        public GameObject Upperworks
        {
            get
            {
                if(_upperworks == null)
                {
                    // Unlike the other parts, Upperworks is searched by description under this
                    // object rather than by crane level.
                    _upperworks = Utilities.GetChildrenByDescription(this.gameObject, "Upperworks");
                }
                return _upperworks;
            }
        }        
        private GameObject carrier;
        public GameObject Carrier
        {
            get
            {
                if (carrier == null)
                {
                    carrier = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.CARRIER);
                }
                return carrier;
            }
        }
        private GameObject tower;
        public GameObject Tower
        {
            get
            {
                if (tower == null)
                {
                    tower = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.TOWER);
                }
                return tower;
            }
        }
        private GameObject slewing;
        public GameObject Slewing
        {
            get
            {
                if (slewing == null)
                {
                    slewing = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.SLEWING);
                }
                return slewing;
            }
        }
        private GameObject counterjib;
        public GameObject Counterjib
        {
            get
            {
                if (counterjib == null)
                {
                    counterjib = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.COUNTERJIB);
                }
                return counterjib;
            }
        }
        private GameObject gantry;
        public GameObject Gantry
        {
            get
            {
                if (gantry == null)
                {
                    gantry = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.GANTRY);
                }
                return gantry;
            }
        }
        private GameObject gantrysupport;
        public GameObject Gantrysupport
        {
            get
            {
                if (gantrysupport == null)
                {
                    gantrysupport = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.GANTRYSUPPORT);
                }
                return gantrysupport;
            }
        }
        private GameObject vpc;
        public GameObject Vpc
        {
            get
            {
                if (vpc == null)
                {
                    vpc = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.VPC);
                }
                return vpc;
            }
        }
        private GameObject vpcbeam;
        public GameObject Vpcbeam
        {
            get
            {
                if (vpcbeam == null)
                {
                    vpcbeam = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.VPCBEAM);
                }
                return vpcbeam;
            }
        }
        private GameObject boomcylinder;
        public GameObject Boomcylinder
        {
            get
            {
                if (boomcylinder == null)
                {
                    boomcylinder = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.BOOMCYLINDER);
                }
                return boomcylinder;
            }
        }
        private GameObject boom;
        public GameObject Boom
        {
            get
            {
                if (boom == null)
                {
                    boom = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.BOOM);
                }
                return boom;
            }
        }
        private GameObject boomattachment;
        public GameObject Boomattachment
        {
            get
            {
                if (boomattachment == null)
                {
                    boomattachment = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.BOOMATTACHMENT);
                }
                return boomattachment;
            }
        }
        private GameObject jibgantry;
        public GameObject Jibgantry
        {
            get
            {
                if (jibgantry == null)
                {
                    jibgantry = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.JIBGANTRY);
                }
                return jibgantry;
            }
        }
        private GameObject jibgantry2;
        public GameObject Jibgantry2
        {
            get
            {
                if (jibgantry2 == null)
                {
                    jibgantry2 = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.JIBGANTRY2);
                }
                return jibgantry2;
            }
        }
        private GameObject jibinsert;
        public GameObject Jibinsert
        {
            get
            {
                if (jibinsert == null)
                {
                    jibinsert = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.JIBINSERT);
                }
                return jibinsert;
            }
        }
        private GameObject jib;
        public GameObject Jib
        {
            get
            {
                if (jib == null)
                {
                    jib = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.JIB);
                }
                return jib;
            }
        }
        private GameObject jib2;
        public GameObject Jib2
        {
            get
            {
                if (jib2 == null)
                {
                    jib2 = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.JIB2);
                }
                return jib2;
            }
        }
        private GameObject riggingbase;
        public GameObject Riggingbase
        {
            get
            {
                if (riggingbase == null)
                {
                    riggingbase = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.RIGGINGBASE);
                }
                return riggingbase;
            }
        }
        private GameObject hoistline;
        public GameObject Hoistline
        {
            get
            {
                if (hoistline == null)
                {
                    hoistline = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.HOISTLINE);
                }
                return hoistline;
            }
        }
        private GameObject rigging;
        public GameObject Rigging
        {
            get
            {
                if (rigging == null)
                {
                    rigging = Utilities.GetLevelObjOnCrane(CraneID, CraneLevel.RIGGING);
                }
                return rigging;
            }
        }
        public GameObject Load { get; set; }
        private GameObject sheave;
        public GameObject Sheave
        {
            get
            {
                if (sheave == null)
                {
                    // Sheave is found by description and crane ID rather than by crane level.
                    sheave = Utilities.FindObjectByDescription("Sheave", CraneID);                                   
                }
                return sheave;
            }
        }
        #endregion

        public GameObject Cab { get; set; }
        public GameObject HeadTarget { get; set; }
        public GameObject Seat { get; set; }
        public GameObject OperatorPosition { get; set; }
        public bool hasOriginalLoad = true;
        public bool HasACabDescriptionComponent { get; set; }
        public Vector3 CabForward { get
            {
                // Points from the gantry to the sheave, flattened onto the horizontal plane. For
                // example, a gantry at (0,5,0) and a sheave at (10,30,0) give (10,0,0), which
                // normalizes to (1,0,0). If the sheave sits directly above the gantry, the
                // flattened vector is zero and stays zero after normalizing.
                Vector3 direction = Sheave.transform.position - Gantry.transform.position;
                direction.y = 0;
                return direction.normalized;
            } }
        public Vector3 CabRight { get
            {
                // Negated cross product with world up: for a CabForward of (1,0,0) the cross
                // product is (0,0,1), so CabRight is (0,0,-1).
                return -Vector3.Cross(CabForward, Vector3.up);
            } 
        }

        /// <summary>
        /// Cached half-depth of the sheave; -1 means it has not been measured yet, and
        /// CalculateBoomLength fills it on its first call.
        /// </summary>
        private float sheaveWidth = -1;
        public bool showLVCab = true;

        private void Awake()
        {
            // Gives the part getters an ID before data arrives; CreateCraneData later replaces it
            // with the ID derived from the parameter's id.
            CraneID = Utilities.GetCraneID(this.gameObject.name);
        }

        public void CreateCraneData(MyCraneParameter myCraneParameter)
        {
            MyCraneParameter = myCraneParameter;
            // Mode and length must be set before the index search, because GetCurrentBoomConfigs
            // filters by ActiveBoomModeDescription.
            ActiveBoomModeDescription = CraneDescription.boomConfig;
            CurrentBoomLength = CraneDescription.boomLength;
            if (GetCurrentBoomConfigs().Count > 0)
            {
                // Picks the config whose boomLength equals the described length exactly, and
                // FindIndex gives -1 when none matches. When the mode has no configs at all, the
                // index keeps its previous value.
                ActiveBoomConfigIndex = GetCurrentBoomConfigs().FindIndex(x => x.boomLength == CurrentBoomLength);
            }
            CraneID = Utilities.GetCraneID(MyCraneParameter.id);
            // Runs after mode, length, index and ID are set, because SetupBoom looks up the boom
            // by CraneID and hands this object to BuildBoom.
            SetupBoom();
            CraneDataRecieved?.Invoke(CraneID, CraneDescription);
            // Load is located after the event fires, so CraneDataRecieved handlers run before this
            // call sets Load.
            Load = Utilities.GetChildrenByDescription(this.gameObject, "Load");
        }

        private void SetupBoom()
        {
            // Only cranes with an object described as "Hydraulic Boom" get a TelescopingBoom here.
            // Otherwise TelescopicBoom is left unchanged, and while it is null the switch methods
            // below do nothing.
            GameObject boom = Utilities.FindObjectByDescription("Hydraulic Boom", CraneID);
            if(boom != null)
            {
                TelescopicBoom = boom.AddComponent<TelescopingBoom>();
                TelescopicBoom.BuildBoom(this);
            }           
        }

        #region Public Methods
        public BoomConfigParameter GetBoomConfigData(int index)
        {
            // The index counts within the active mode's filtered configs, not within the whole
            // BoomConfigs list; for example, index 0 is the first config whose description equals
            // the active mode.
            return GetCurrentBoomConfigs()[index];
        }

        public string GetBoomMode(string _boomModeDescription) 
        {
            // Returns the mode string if it is present in BoomModes, otherwise null.
            return BoomModes.ToList().Find(c => c != null && c == _boomModeDescription);            
        }

        public List<BoomConfigParameter> GetBoomConfigs(string _boomModeDescription)
        {
            return BoomConfigs.FindAll(c => c != null && c.description == _boomModeDescription);
        }

        public List<BoomConfigParameter> GetCurrentBoomConfigs()
        {
            return BoomConfigs.FindAll(c => c != null && c.description == ActiveBoomModeDescription);
        }

        public float GetDistributedLoadWeight()
        {
            // Splits the net load weight across the parts of line; for example, a netLoadWeight of
            // 1000 with PartsOfLine 4 gives 250.
            return CraneDescription.netLoadWeight / PartsOfLine;
        }
        #endregion        

        #region Crane Interactions
        public void SwitchBoomMode(string code)
        {
            if(TelescopicBoom == null)
            {
                return;
            }

            // Only the mode name changes here. ActiveBoomConfigIndex and CurrentBoomLength stay as
            // they were until SwitchBoomConfig runs, and that method then reads its index against
            // the new mode's list.
            ActiveBoomModeDescription = code;
        }

        public void SwitchBoomConfig(int _index)
        {            
            if (TelescopicBoom == null)
            {
                return;
            }
            ActiveBoomConfigIndex = _index;
            // Compared before CurrentBoomLength is overwritten on the next line; for example, a
            // current length of 30 and a target of 45 mark the move as extending.
            bool isExtending = CurrentBoomLength < GetBoomConfigData(ActiveBoomConfigIndex).boomLength;
            CurrentBoomLength = GetBoomConfigData(ActiveBoomConfigIndex).boomLength;
            BoomConfigParameter boomConfig = GetBoomConfigData(ActiveBoomConfigIndex);
            // Hands the config's per-section percentages and the direction of travel to the boom.
            TelescopicBoom.Telescope(boomConfig.sectionPCT.ToList(), isExtending);
        }
        #endregion

        #region Crane Calculations

        public string GetBoomPercentage(BoomConfigParameter param)
        {
            string percentage = "";
            // With no percentages, the config is filled with one 0 per boom segment and an empty
            // string is returned; this path requires TelescopicBoom to be set.
            if(param.sectionPCT == null)
            {
                List<float> percentages = new List<float>();
                for (int i = 0; i < TelescopicBoom.BoomSegments.Count; ++i)
                {
                    percentages.Add(0.0f);
                }
                param.sectionPCT = percentages.ToArray();
            }
            else
            {
                // Skips entry 0 and joins the rest with dashes, so {0, 50, 100, 100} gives
                // "50-100-100"; this needs at least two entries.
                percentage = param.sectionPCT[1].ToString();
                for (int i = 2; i < param.sectionPCT.Length; i++)
                {
                    percentage = $"{percentage}-{param.sectionPCT[i]}";
                }
            }
            return percentage;
        }
      
        public float CalculateBoomLength()
        {
            Vector3 boomBottomPosition = Boom.transform.position; 
            Vector3 sheavePosition = Sheave.transform.position;
            if(sheaveWidth == -1)
            {
                sheaveWidth = Utilities.GetObjectLHW(Sheave).z * .5f;
            }            
            // Distance from the Boom object's position to the Sheave's position, plus the cached
            // half-depth; for example, a distance of 20 and a sheave z size of 1 give 20.5.
            return Vector3.Distance(boomBottomPosition, sheavePosition) + sheaveWidth;            
        }
        #endregion       
    }
}
