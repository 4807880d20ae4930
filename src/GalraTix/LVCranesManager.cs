/*
 * Sets up the tagged crane objects in a loaded scene, gives each a cab, and tracks which crane
 * drives the menus and which crane the operator sits in. When the scene-loaded event fires,
 * Initialize collects every object tagged "Crane", adds a data and a controller component to each,
 * and requests crane descriptions from the server. The reply callback matches descriptions to
 * cranes by ID, builds rigging, and starts one asynchronous cab download per crane. Each loaded
 * cab is placed, wired up and counted in FinishCab. Once the count reaches the crane count, the
 * tip camera and operator model are spawned and crane 0 becomes active for both menus and
 * operation.
 */
using Battlehub.RTCommon;
using Battlehub.RTGizmos;
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GalraTix
{
    public class LVCranesManager : IXTELIXSingleton<LVCranesManager>
    {
        //Made up objects found in the heirarchy to help maintain them.
        const string CAB = "Cab";
        /// <summary>
        /// Child names looked up inside a downloaded cab. FinishCab binds them to LVCraneData.Seat
        /// and HeadTarget.
        /// </summary>
        const string CABSEATNAME = "SeatBase";
        const string HEAD_TARGET = "HeadTarget";
        //We need to know these for the calibration of the camera to the player's head.
        const string DUMMY_OPERATOR = "GalraTix_Operator_Sit";
        const string OPERATOR_CAMERA = "Operator_Camera";
        const string OPERATOR_POSITION = "Operator_Position"; //This is the seat's position on the cab (child)
        //My Cranes Object contains data about all of this (actually duplicated at each with "MyCraneParameter" but it's the same).
        public List<GameObject> cranes;
        /// <summary>
        /// Appended in InitCranes. GetCraneData and the active-crane setters do not read this list;
        /// they search the scene with FindObjectsOfType instead.
        /// </summary>
        public List<LVCraneData> craneDatas;
        /// <summary>
        /// Parsed server reply. FinishCab reads cab offsets from its cranes array at the same
        /// position as the crane in cranes, so the two are expected to line up by index.
        /// </summary>
        public MyCranesParameter myCranesData;
        bool noCabFound;
        /// <summary>
        /// Counts cabs finished by FinishCab(int, string). The end-of-load step runs only when this
        /// equals cranes.Count.
        /// </summary>
        int cabsLoaded;
        public static event Action<GameObject, int> cabAdded;
        public static event Action allCabsAdded;
        public static event Action<int> riggingAdded;
        public static event Action<int> riggingFailed;
        public static event Action allRiggingAdded;
        /// <summary>
        /// Assigned by AddCab(LVCraneData) and, as a side effect, by every Load*Cabs helper, so
        /// after AddCabs it holds the name chosen for the last crane.
        /// </summary>
        private string cabToLoad = "GalraTix_Cab";

        public static event Action<int> activeCraneInMenusChanged;

        /// <summary>
        /// Reads through ActiveCraneInMenusData with no null check, so it can only be used after
        /// SetActiveCraneForMenus has matched a crane.
        /// </summary>
        public int ActiveCraneInMenusId => ActiveCraneInMenusData.CraneID;

        public LVCraneData ActiveCraneInMenusData { get; set; }

        public LVCraneController ActiveCraneControllerInMenus => ActiveCraneInMenusData.VRCraneController;

        public static event Action<int> activeCraneInOperationChanged;
        /// <summary>
        /// Uses Unity's object truth test, so a destroyed or unassigned component gives 0 here
        /// instead of an exception.
        /// </summary>
        public int ActiveCraneInOperationId => ActiveCraneInOperationData ? ActiveCraneInOperationData.CraneID : 0;

        public LVCraneData ActiveCraneInOperationData { get; set; }

        public static event Action<LVCraneData> activeCabChanged;

        public static event Action<LVCranesManager> vrCraneManagerAdded;
        
        public GameObject DummyOperator { get; set; }
        public GameObject DummyOperatorCamera { get; set; }

        /// <summary>
        /// Both handlers are subscribed while enabled and removed in OnDisable, so a disabled
        /// manager ignores scene loads and cab-name messages.
        /// </summary>
        private void OnEnable()
        {
            LoadGalraTix.galraTixSceneLoaded += Initialize;
            LVCabNameCommand.LVCabNameReceived += AddCab;
        }
                
        private void OnDisable()
        {
            LoadGalraTix.galraTixSceneLoaded -= Initialize;
            LVCabNameCommand.LVCabNameReceived -= AddCab;
        }

        /// <summary>
        /// Order matters: the crane list must exist before components are added, and the server
        /// reply in turn reads those components.
        /// </summary>
        private void Initialize()
        {
            UpdateCraneList();

            InitCranes();

            GetCraneDataFromTheServer();
        }

        /// <summary>
        /// Gives every crane an LVCraneData and an LVCraneController, links them to each other, and
        /// hangs the hoist and rigging level objects under the crane's sheave if one is found.
        /// </summary>
        private void InitCranes()
        {
            for (int i = 0; i < cranes.Count; i++)
            {
                LVCraneData myCraneData = cranes[i].AddComponent<LVCraneData>();
                craneDatas.Add(myCraneData);

                myCraneData.VRCraneController = cranes[i].AddComponent<LVCraneController>();
                myCraneData.VRCraneController.MyCraneData = myCraneData;

                // These lookups pass the loop index i as the crane argument, the same index used
                // for cranes.
                Transform AuxBlockSheaveWrap = Utilities.GetLevelObjOnCrane(i, CraneLevel.BOOMATTACHMENT).transform;
                Transform HorSheaveWrap = Utilities.GetLevelObjOnCrane(i, CraneLevel.RIGGINGBASE).transform;
                Transform MainBlockSheaveWrap = Utilities.GetLevelObjOnCrane(i, CraneLevel.HOISTLINE).transform;
                Transform RiggingBase = Utilities.GetLevelObjOnCrane(i, CraneLevel.RIGGING).transform;
                Transform Sheave = Utilities.FindObjectByDescription("Sheave", i)?.transform;

                // A crane model without a sheave keeps its wraps where they are.
                if (Sheave != null)
                {
                    //Wrap the Reef Around the Fixed Sheave
                    AuxBlockSheaveWrap.SetParent(Sheave);
                    HorSheaveWrap.SetParent(Sheave);
                    MainBlockSheaveWrap.SetParent(Sheave);
                    RiggingBase.SetParent(Sheave);
                }
            }
        }

        /// <summary>
        /// The request is asynchronous; everything after crane setup continues in
        /// LoadedCraneDescriptions when the reply arrives.
        /// </summary>
        void GetCraneDataFromTheServer()
        {
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.GetCraneDescriptions(), LoadedCraneDescriptions);
        }

        public void LoadedCraneDescriptions(string aParams)
        {
            // Deserialises the whole JSON reply; its cranes array is what later matching and cab
            // offsets read.
            myCranesData = JsonMapper.ToObject<MyCranesParameter>(aParams);

            // Compares every scene crane with every server entry, reducing both the entry id and
            // the object name with GetCraneID. A crane with no matching entry gets no
            // CreateCraneData call.
            for (int i = 0; i < cranes.Count; i++)
            {
                for (int j = 0; j < myCranesData.cranes.Length; j++)
                {
                    if (Utilities.GetCraneID(myCranesData.cranes[j].id) == Utilities.GetCraneID(cranes[i].name))
                    {
                        cranes[i].GetComponent<LVCraneData>().CreateCraneData(myCranesData.cranes[j]);
                    }
                }
            }
            
            // Rigging is built before the cab downloads start. The cab names chosen in AddCabs
            // read the crane descriptions filled in above.
            CreateRigging();
            AddCabs();

            LVActiveCraneDropdown activeCraneDropdown = FindObjectOfType<LVActiveCraneDropdown>();
            activeCraneDropdown.UpdateActiveCranes(myCranesData);

            // Sends a JSON body of the form {"ViewMode":N}, where N is the integer value of
            // EUserModes.View.
            IXTELIXSingleton<CommLineIn>.Instance.SetViewMode("{\"ViewMode\":" + ((int)EUserModes.View).ToString() + "}");
        }

        public void UpdateCraneList()
        {
            // Replaces the list rather than merging into it, so objects tagged after this call are
            // not included until it runs again.
            GameObject[] craneObjs = GameObject.FindGameObjectsWithTag("Crane");
            cranes = new List<GameObject>(craneObjs);
        }

        public GameObject GetCrane(int index)
        {
            return cranes[index];
        }

        public LVCraneController GetCraneController(int index)
        {
            return cranes[index].GetComponent<LVCraneController>();
        }

        /// <summary>
        /// Searches every LVCraneData in the scene and returns the first whose CraneID equals
        /// craneID, or null if none does.
        /// </summary>
        public LVCraneData GetCraneData(int craneID)
        {
            var craneDatas = FindObjectsOfType<LVCraneData>();

            for (int i = 0; i < craneDatas.Length; i++)
            {
                if (craneDatas[i].CraneID == craneID)
                {
                    return craneDatas[i];
                }
            }
            return null;

        }

        /// <summary>
        /// Same scene search as GetCraneData, returned in try-pattern form: true and the component
        /// on a match, otherwise false with craneData null.
        /// </summary>
        public bool TryGetCraneData(int craneID, out LVCraneData craneData)
        {
            craneData = FindObjectsOfType<LVCraneData>().Where(x => x.CraneID == craneID).FirstOrDefault();
            return craneData != null;
        }

        /// <summary>
        /// Adds a RiggingBuilder to each crane's rigging level object and builds it, raising
        /// riggingAdded or riggingFailed per crane. Once the loop finishes it requests rigging
        /// masses from the server.
        /// </summary>
        private void CreateRigging()
        {
            RiggingBuilder builder = null;
            for (int i = 0; i < cranes.Count; i++)
            {
                Transform RiggingBase = Utilities.GetLevelObjOnCrane(i, CraneLevel.RIGGING).transform;
                // A missing base ends the whole method, so later cranes get no rigging,
                // allRiggingAdded is not raised and the mass request is not sent.
                if(RiggingBase != null)
                {
                    builder = RiggingBase.gameObject.AddComponent<RiggingBuilder>();
                }
                else
                {
                    Debug.LogError("Couldn't find the rigging base object");
                    return;
                }
                // An exception from one crane is logged and reported through riggingFailed, and
                // the loop carries on with the next crane.
                try
                {
                    builder.BuildRigging(i);
                    riggingAdded?.Invoke(i);
                }
                catch(Exception e)
                {
                    Debug.LogError($"Failed to create rigging on {cranes[i].name}. Exception: {e}");
                    riggingFailed?.Invoke(i);
                }
            }

            allRiggingAdded?.Invoke();
            // The masses arrive asynchronously in LoadRiggingMassData, after allRiggingAdded has
            // already fired.
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.RiggingHardwareTableArray(), LoadRiggingMassData);
        }

        /// <summary>
        /// Applies server rigging masses to the builders in the scene. craneIDs and riggingLists
        /// are read as parallel arrays: the entry at i belongs to crane craneIDs[i].
        /// </summary>
        private void LoadRiggingMassData(string content)
        {
            var riggingLists = JsonMapper.ToObject<RiggingHardwareArrayParameter>(content);
            if (riggingLists == null)
            {
                Debug.LogError("No rigging data found on server");
                return;
            }
            // Taken once, so the per-ID lookup below only sees builders that exist at this moment.
            var builders = FindObjectsOfType<RiggingBuilder>();
            for (int i = 0; i < riggingLists.craneIDs.Count; i++)
            {
                // An ID with no matching builder is skipped silently.
                var builder = builders.FirstOrDefault(x => x.CraneID == riggingLists.craneIDs[i]);
                if (builder == null)
                    continue;
                builder.AssignMasses(riggingLists.riggingLists[i]);
            }
        }

        /// <summary>
        /// Stores in cabToLoad the brand-specific cab, or else the cab of the crane's base type.
        /// </summary>
        private void AddCab(LVCraneData craneData)
        {
            string cab;

            // A brand-specific name, when one is returned, wins and skips the base-type mapping
            // entirely.
            if(TryGetBrandSpecificCab(craneData, out cab))
            {
                cabToLoad = cab;
                return;
            }

            // Base type is stored numerically in the description and cast to the enum here; any
            // value outside the three named cases falls to the default cab.
            switch ((ixtelixLMILabels.BaseType)craneData.MyCraneParameter.description.baseType)
            {
                case ixtelixLMILabels.BaseType.CRAWLERS:
                    cab = "GalraTix_Cab_Crawler";
                    break;
                case ixtelixLMILabels.BaseType.WHEELS:
                    cab = "GalraTix_Cab_Wheel";
                    break;
                case ixtelixLMILabels.BaseType.OUTRIGGERS:
                    cab = "GalraTix_Cab_Outrigger";
                    break;
                default:
                    cab = "GalraTix_Cab";
                    break;
            }
            cabToLoad = cab;
        }

        /// <summary>
        /// This always returns false with an empty name, so AddCab takes the base-type cab.
        /// </summary>
        private bool TryGetBrandSpecificCab(LVCraneData craneData, out string cabToLoad)
        {
            cabToLoad = string.Empty;

            return false;
        }

        /// <summary>
        /// Posts the crane ID to the server with no callback passed in.
        /// </summary>
        private void GetCabNameFromServer(int craneID)
        {
            var parameters = new LVCabNameParameter
            {
                CraneID = craneID
            };
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.GetLVCabName(), parameters, null);
        }

        /// <summary>
        /// Loads an asset bundle named after cabName from the remote host's cabs folder, then
        /// defers FinishCab until an object with that name exists.
        /// </summary>
        private void AddCab(int craneID, string cabName)
        {
            string sourceURL = URILibrary.GetRemoteHost(false) + "/Unity_GalraTix/Cabs/" + cabName + ".unity3d";

            WebCallsUtil.Add3DObject(null, -1, sourceURL, 1, cabName, Vector3.zero, Vector3.zero, Vector3.one);
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(FinishCab, cabName);
        }

        /// <summary>
        /// Same download-and-wait as the overload above, using the shared cabToLoad field as both
        /// bundle name and object name. It ends in the parameterless FinishCab, which handles every
        /// crane.
        /// </summary>
        private void AddCab()
        {
            string sourceURL = URILibrary.GetRemoteHost(false) + "/Unity_GalraTix/Cabs/" + cabToLoad + ".unity3d";

            WebCallsUtil.Add3DObject(null, -1, sourceURL, 1, cabToLoad, Vector3.zero, Vector3.zero, Vector3.one);
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(FinishCab, cabToLoad);
        }

        /// <summary>
        /// Starts one cab download per crane. The cab is chosen from the crane's make, then its
        /// base type or model, and each crane's cab gets a name unique to that crane.
        /// </summary>
        private void AddCabs()
        {
            for (int i = 0; i < cranes.Count; i++)
            {
                // Copies of the loop variable. The lambda below captures cabID, and a
                // per-iteration copy keeps each callback on its own crane rather than on the value
                // i ends with.
                int index = i;
                LVCraneData myCraneData = cranes[i].GetComponent<LVCraneData>();
                // Starting value only; each branch below overwrites it.
                string cab = "GalraTix_Cab";

                // Adding cabs based off make.
                if (myCraneData.MyCraneParameter.description.make == "Link-Belt")
                {
                    // Make is compared as an exact, case-sensitive string; any other make uses the
                    // default mapping.
                    cab = LoadLinkBeltCabs(myCraneData);
                }
                else if (myCraneData.MyCraneParameter.description.make == "Grove")
                {
                    cab = LoadGroveCabs(myCraneData);
                }
                else
                {
                    cab = LoadDefaultCabs(myCraneData);
                }

                // The bundle file uses the plain cab name, while the scene object name gets the
                // crane suffix below.
                string sourceURL = URILibrary.GetRemoteHost(true) + "/Unity_GalraTix/Cabs/" + cab + ".unity3d";
                // Suffixing the crane index keeps two cranes with the same cab model apart: index
                // 1 with the default cab gives "GalraTix_Cabcrane1".
                string cabName = cab + "crane" + index.ToString();

                Debug.Log("~~~~~~cabName = " + cabName);

                WebCallsUtil.Add3DObject(null, -1, sourceURL, 1, cabName, Vector3.zero, Vector3.zero, Vector3.one);
                // FinishCab(cabID, cabName) only runs once the delayer sees an object named
                // cabName, so placement never starts on a cab that has not loaded yet.
                int cabID = i;

                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(() => { FinishCab(cabID, cabName); }, cabName );
            }
        }

        /// <summary>
        /// Maps base type to a cab for makes with no dedicated mapping. Each return also stores the
        /// result in cabToLoad.
        /// </summary>
        private string LoadDefaultCabs(LVCraneData myCraneData)
        {
            ixtelixLMILabels.BaseType baseType = (ixtelixLMILabels.BaseType)myCraneData.CraneDescription.baseType;
            Debug.Log($"~~~~~~Default: {baseType}");
            switch (baseType)
            {
                case ixtelixLMILabels.BaseType.CRAWLERS:
                    // For crawlers, a boomConfig of exactly the string "0" picks the first crawler
                    // cab; any other value, including null, picks the second.
                    if (myCraneData.CraneDescription.boomConfig == "0")
                    {
                        return cabToLoad = "LinkBelt_218V";
                    }
                    else
                    {
                        return cabToLoad = "LinkBelt_TCC550";
                    }
                case ixtelixLMILabels.BaseType.WHEELS:
                    return cabToLoad = "120RT_Cab";
                case ixtelixLMILabels.BaseType.OUTRIGGERS:
                    return cabToLoad = "120HT_Cab";
                default:
                    return cabToLoad = "GalraTix_Cab";
            }
        }

        /// <summary>
        /// Cab mapping for the second named make, keyed purely on base type; like the others it
        /// also writes cabToLoad.
        /// </summary>
        private string LoadGroveCabs(LVCraneData myCraneData)
        {
            ixtelixLMILabels.BaseType baseType = (ixtelixLMILabels.BaseType)myCraneData.CraneDescription.baseType;
            Debug.Log($"~~~~~~Grove: {baseType}");
            
            switch (baseType)
            {
                case ixtelixLMILabels.BaseType.CRAWLERS:
                    return cabToLoad = "TCC550_Cab";
                case ixtelixLMILabels.BaseType.WHEELS:
                    return cabToLoad = "Grove_GRT870";
                case ixtelixLMILabels.BaseType.OUTRIGGERS:
                    return cabToLoad = "120HT_Cab";
                default:
                    return cabToLoad = "GalraTix_Cab";
            }
        }

        /// <summary>
        /// Model text is checked before base type, so the model substring decides whenever it
        /// matches.
        /// </summary>
        private string LoadLinkBeltCabs(LVCraneData myCraneData)
        {
            ixtelixLMILabels.BaseType baseType = (ixtelixLMILabels.BaseType)myCraneData.CraneDescription.baseType;
            Debug.Log($"~~~~~~Link-Belt: {baseType}");
            Debug.Log("~~~~~~Model: " + myCraneData.CraneDescription.model);
            // The "RT" test runs first, so a model string containing both "RT" and "AT" takes this
            // cab.
            if (myCraneData.CraneDescription.model.Contains("RT"))
            {
                return cabToLoad = "LinkBelt_120RT";
            }

            // Reached only when "RT" is absent; either "HT" or "AT" selects the second wheeled
            // cab.
            if (myCraneData.CraneDescription.model.Contains("HT") || myCraneData.CraneDescription.model.Contains("AT"))
            {
                return cabToLoad = "LinkBelt_120HT";
            }

            switch (baseType)
            {
                case ixtelixLMILabels.BaseType.CRAWLERS:
                    // A crawler whose BoomModes is empty or holds only nulls gets the first
                    // crawler cab; any non-null boom mode switches to the second.
                    if (myCraneData.BoomModes.Length == 0 || myCraneData.BoomModes.All(item => item == null))
                    {
                        return cabToLoad = "LinkBelt_218V";
                    }
                    else
                    {
                        return cabToLoad = "LinkBelt_TCC550";
                    }
                case ixtelixLMILabels.BaseType.WHEELS:
                    return cabToLoad = "LinkBelt_120RT";
                case ixtelixLMILabels.BaseType.OUTRIGGERS:
                    return cabToLoad = "LinkBelt_120HT";
                default:
                    return cabToLoad = "GalraTix_Cab";
            }
        }

        /// <summary>
        /// Places one downloaded cab on crane cabID, in that crane's cab slot if it has one, else
        /// next to its upperworks. It then wires the seat, head target, tilt, joystick, LMI and
        /// tip-cam screen, and counts the cab toward the all-loaded check.
        /// </summary>
        private void FinishCab(int cabID, string cabName)
        {
            GameObject cab = GameObject.Find(cabName);
            cab.name = cabName;

            Debug.Log("~~~~~~Cab Found = " + cabName + string.Format(": Cab ID: {0}", cabID));

            // cabID serves as the index into cranes here and into myCranesData.cranes below, and
            // is passed to SetupLMI and GetCabForward as a crane ID.
            LVCraneData myCraneData = cranes[cabID].GetComponent<LVCraneData>();

            // A child described as the cab marks a crane whose model carries its own cab slot;
            // that slot is hidden and its size is used for placement.
            GameObject cabInCrane = Utilities.GetChildrenByDescription(cranes[cabID], CAB);

            Vector3 lhw;

            if (!cabInCrane)
            {
                myCraneData.showLVCab = false;

                // Fallback for models without a cab slot: the upperworks parent anchors the cab,
                // and the downloaded cab's own size is used instead.
                cabInCrane = Utilities.GetChildrenByDescription(cranes[cabID], "Upperworks");
                myCraneData.HasACabDescriptionComponent = false;

                if (!cabInCrane)
                {
                    // Returning here skips cabsLoaded++, so if any crane lacks both objects the
                    // count never reaches cranes.Count and the all-cabs step never runs.
                    return;
                }
                else
                {
                    lhw = Utilities.GetObjectLHW(cab);
                }
            }
            else
            {
                myCraneData.showLVCab = true;
                lhw = Utilities.GetObjectLHW(cabInCrane);

                cabInCrane.SetActive(false);
                myCraneData.HasACabDescriptionComponent = true;
            }
           
            // The server gives cab offsets in feet. Z is negated to match Unity's left-handed
            // axes. Example: cabZ = 10 gives z of about -3.048 m, taking METERS_PER_FOOT as 0.3048.
            Vector3 offset = new Vector3(myCranesData.cranes[cabID].description.cabX, myCranesData.cranes[cabID].description.cabY, myCranesData.cranes[cabID].description.cabZ);
            offset *= ExtensionMethods.METERS_PER_FOOT;
            offset.z = -offset.z;
            cab.transform.SetParent(cabInCrane.transform.parent);
            // Half of the measured length and height is added to the feet-based offset. For
            // example, cabX = 2 ft with lhw.x = 3 gives x = 0.6096 + 1.5 = 2.1096.
            cab.transform.localPosition = new Vector3(offset.x + lhw.x * 0.5f, offset.y + lhw.y * 0.5f, offset.z);
            // Faces the cab along the slewing level's right axis; the -90 degree turn that follows
            // aligns the cab model's own front with that direction.
            cab.transform.LookAt(cab.transform.position + GetCabForward(cabID));
            cab.transform.Rotate(Vector3.up, -90);

            //Set the cab parent object to something we can grab when changes need to be made in the future.
            cab.AddComponent<Description>().description = CAB;

            myCraneData.Cab = cab;
            myCraneData.HeadTarget = Utilities.GetChildByName(cab, HEAD_TARGET);
            // The head target is forced to a fixed local point regardless of where the cab model
            // put it; MoveOperatorToCab later calibrates the VR camera to it.
            myCraneData.HeadTarget.transform.localPosition = new Vector3(0.13f, 0.4638f, 0f);
            myCraneData.Seat = Utilities.GetChildByName(cab, CABSEATNAME, true);
            myCraneData.OperatorPosition = Utilities.GetChildByName(cab, OPERATOR_POSITION);

            // The tilt component reparents the cab under a hinge, so it runs after the cab's
            // position and rotation are final.
            cab.AddComponent<CabJoystickMovement>().CabAdded(cab, cabID);
            AddCabTiltComponent(myCraneData, cabID);

            cabAdded?.Invoke(cab, cabID);

            // A cab without a child named "LMI" still loads; only its load-moment display is left
            // unset, with an error logged.
            GameObject lmi = Utilities.GetChildByName(cab, "LMI");
            if (lmi != null)
            {
                SetupLMI(lmi.transform, cabID);
            }
            else
            {
                Debug.LogError("Missing LMI Display in Cab.");
            }

            SetupTipCamScreen(cab);

            // Counts successful finishes. Finishes complete in download order, so whichever cab
            // arrives last triggers the final block.
            cabsLoaded++;
            Debug.Log("~~~~~~Cabs Loaded = " + cabsLoaded.ToString() + "  Cranes Count = " + cranes.Count.ToString());
            if (cabsLoaded == cranes.Count)
            {
                Debug.Log("~~~~~~All Cabs Added");
                allCabsAdded?.Invoke();
                CreateTipCam();
                // Crane 0 becomes active for menus before operation, so the menu state and editor
                // handles exist before the operator is moved.
                SetActiveCraneForMenus(0);
                SetActiveCabForOperation(0);
                // The operator model is created once here, named so that MoveOperatorToCab can
                // find it again by name if its reference is lost.
                DummyOperator = Instantiate(Resources.Load("GalraTix_Operator") as GameObject);
                DummyOperator.gameObject.name = DUMMY_OPERATOR;
                MoveOperatorToCab();
                IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(null);
            }
            
        }


        /// <summary>
        /// Single-cab variant: finds one loaded cab named cabToLoad and places it, or clones of it,
        /// on every crane with the same placement steps as FinishCab(int, string), but also sets
        /// render layers directly.
        /// </summary>
        private void FinishCab()
        {
            GameObject cab = GameObject.Find(cabToLoad);

            for (int i = 0; i < cranes.Count; i++)
            {
                // From the second crane on, each cab is cloned from the previous iteration's cab,
                // which already carries the components added further down.
                if (i > 0)
                {
                    cab = Instantiate(cab);
                }
                cab.name = "GalraTix_Cab " + i.ToString();

                LVCraneData myCraneData = cranes[i].GetComponent<LVCraneData>();

                GameObject cabInCrane = Utilities.GetChildrenByDescription(cranes[i], CAB);

                Vector3 lhw;
                
                if (!cabInCrane)
                {
                    myCraneData.showLVCab = false;

                    cabInCrane = Utilities.GetChildrenByDescription(cranes[i], "Upperworks");

                    // Returning here also skips the spawn and activation block after the loop.
                    if (!cabInCrane)
                    {
                        return;
                    }
                    else
                    {
                        // With no cab slot, the crane's upperworks is moved to a layer kept off
                        // the VR camera and the added cab to a VR-only layer, so the two are never
                        // drawn over each other in VR.
                        Utilities.ChangeLayersRecursively(cabInCrane.transform, LayerMask.NameToLayer("HideFromVRCamera"));
                        Utilities.ChangeLayersRecursively(cab.transform, LayerMask.NameToLayer("VROnly"));
                        lhw = Utilities.GetObjectLHW(cab);
                    }
                }
                else
                {
                    myCraneData.showLVCab = true;
                    lhw = Utilities.GetObjectLHW(cabInCrane);

                    cabInCrane.SetActive(false);
                    Utilities.ChangeLayersRecursively(cab.transform, LayerMask.NameToLayer("Default"));
                }

                Vector3 offset = new Vector3(myCranesData.cranes[i].description.cabX, myCranesData.cranes[i].description.cabY, myCranesData.cranes[i].description.cabZ);
                offset *= ExtensionMethods.METERS_PER_FOOT;
                offset.z = -offset.z;
                cab.transform.SetParent(cabInCrane.transform.parent);
                cab.transform.localPosition = new Vector3(offset.x + lhw.x * 0.5f, offset.y + lhw.y * 0.5f, offset.z);
                cab.transform.LookAt(cab.transform.position + GetCabForward(i));
                cab.transform.Rotate(Vector3.up, -90);

                //Set the cab parent object to something we can grab when changes need to be made in the future.
                cab.AddComponent<Description>().description = CAB;

                myCraneData.Cab = cab;
                myCraneData.HeadTarget = Utilities.GetChildByName(cab, HEAD_TARGET);
                myCraneData.HeadTarget.transform.localPosition = new Vector3(0.13f, 0.4638f, 0f);
                myCraneData.Seat = Utilities.GetChildByName(cab, CABSEATNAME);
                myCraneData.OperatorPosition = Utilities.GetChildByName(cab, OPERATOR_POSITION);

                cab.AddComponent<CabJoystickMovement>().CabAdded(cab, i);
                AddCabTiltComponent(myCraneData, i);

                cabAdded?.Invoke(cab, i);

                GameObject lmi = Utilities.GetChildByName(cab, "LMI");
                if (lmi != null)
                {
                    SetupLMI(lmi.transform, i);
                }
                else
                {
                    Debug.LogError("Missing LMI Display in Cab.");
                }

                SetupTipCamScreen(cab);
            }

            // Runs once after the loop instead of counting cabs, since all cranes were handled in
            // this single call.
            allCabsAdded?.Invoke();
            CreateTipCam();
            SetActiveCraneForMenus(0);
            SetActiveCabForOperation(0);
            DummyOperator = Instantiate(Resources.Load("GalraTix_Operator") as GameObject);
            DummyOperator.gameObject.name = DUMMY_OPERATOR;
            MoveOperatorToCab();
            IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(null);
        }

        private void CreateTipCam()
        {
            Instantiate(Resources.Load("TipCam") as GameObject);
        }

        /// <summary>
        /// Moves the operator model into the cab of the crane active for operation, sets its render
        /// layers, re-initialises its hands and animation, recalibrates the VR camera to the head
        /// target and raises activeCabChanged.
        /// </summary>
        public void MoveOperatorToCab()
        {
            // Recovers the reference by name when it was lost; if the operator was never created,
            // nothing else in this method runs.
            if (!DummyOperator)
            {
                DummyOperator = GameObject.Find(DUMMY_OPERATOR);
            }

            if (DummyOperator != null)
            {
                // Cranes using a cab slot render the operator on the default layer, while cranes
                // without one keep it VR-only, matching how their cab was layered.
                if (ActiveCraneInOperationData.showLVCab)
                {
                    Utilities.ChangeLayersRecursively(DummyOperator.transform, LayerMask.NameToLayer("Default"));
                    DummyOperator.GetComponent<OperatorHandPositioning>().operatorHat.layer = 19;
                }
                else
                {
                    Utilities.ChangeLayersRecursively(DummyOperator.transform, LayerMask.NameToLayer("VROnly"));
                }
                // Places the operator at OperatorPosition with a -90 degree yaw, then lowers it
                // 0.08 along its own up axis.
                Utilities.SetObjectTransform(DummyOperator, Vector3.zero, new Vector3(0.0f, -90.0f, 0.0f),
                       Vector3.one, ActiveCraneInOperationData.OperatorPosition);
                DummyOperator.transform.localPosition -= DummyOperator.transform.up * 0.08f;

                DummyOperator.GetComponent<OperatorHandPositioning>().Initialize(ActiveCraneInOperationData.Cab);
                DummyOperator.GetComponent<OperatorAnimationController>().SetUp(ActiveCraneInOperationId);

                // Captured in a local so the deferred calibration uses this cab's head target even
                // if the active crane changes before it runs.
                GameObject headTarget = ActiveCraneInOperationData.HeadTarget;

                // The camera controller object is turned off and on again before calibration is
                // scheduled.
                IXTELIXSingleton<LVManager>.Instance.VrCameraController.gameObject.SetActive(false);
                IXTELIXSingleton<LVManager>.Instance.VrCameraController.gameObject.SetActive(true);

                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => IXTELIXSingleton<LVManager>.Instance.VrCameraController.CalibrateCamera(headTarget), 0.0f);

                activeCabChanged?.Invoke(ActiveCraneInOperationData);
            }
        }

        /// <summary>
        /// Returns the world right axis of the crane's slewing level; FinishCab uses it as the
        /// cab's facing direction.
        /// </summary>
        private Vector3 GetCabForward(int craneID)
        {
            return Utilities.GetLevelObjOnCrane(craneID, CraneLevel.SLEWING).transform.right;
        }

        /// <summary>
        /// Inserts a pivot object between the cab and its parent so CabTiltControl can tilt the cab
        /// about a fixed point instead of its own origin.
        /// </summary>
        private void AddCabTiltComponent(LVCraneData _myCraneData, int craneID)
        {
            GameObject cab = _myCraneData.Cab;
            GameObject empty = new GameObject("Cab Tilt Hinge");
            empty.transform.rotation = cab.transform.rotation;
            // Parenting first lets the local position below be given in the cab's own space:
            // (-0.973, -0.431, 0) is a point relative to the cab.
            empty.transform.SetParent(cab.transform);
            empty.transform.localPosition = new Vector3(-0.973F, -0.431F, 0.0F);
            // SetParent keeps world pose by default, so the hinge stays at that point while moving
            // up to the cab's parent, and the cab then becomes its child.
            empty.transform.SetParent(cab.transform.parent);
            cab.transform.SetParent(empty.transform);

            _myCraneData.CabTiltControl = empty.AddComponent<CabTiltControl>();
             _myCraneData.CabTiltControl.SetCraneID(craneID);
        }

        /// <summary>
        /// Makes the crane whose parameters are myCranesData.cranes[index] the menu target and
        /// raises activeCraneInMenusChanged with that index.
        /// </summary>
        public void SetActiveCraneForMenus(int index)
        {
            LVCraneData[] craneDatas = FindObjectsOfType<LVCraneData>();
            
            for(int i = 0; i < craneDatas.Length; i++)
            {
                if (craneDatas[i].MyCraneParameter == myCranesData.cranes[index])
                {
                    // Called before the property is reassigned because that method compares the
                    // old active crane with the new one.
                    SelectActiveCraneMenuCraneObject(craneDatas[i]);
                    ActiveCraneInMenusData = craneDatas[i];
                }
            }

            //Internal Actions
            activeCraneInMenusChanged?.Invoke(index);
        }

        /// <summary>
        /// Moves the editor's transform handle to the new crane's base: first selection only adds
        /// it, a switch removes it from the old base first, and reselecting the current crane does
        /// nothing.
        /// </summary>
        public void SelectActiveCraneMenuCraneObject(LVCraneData newActiveCraneInMenusData)
        {
            if (ActiveCraneInMenusData == null)
            {
                GameObject craneObj = Utilities.GetLevelObjOnCrane(newActiveCraneInMenusData.CraneID, CraneLevel.BASE);
                AddExposeToEditor(craneObj);
                IXTELIXSingleton<A1ABHEventController>.Instance.SetHandleActive(RuntimeTool.Move, true);
            }
            else if (ActiveCraneInMenusData != newActiveCraneInMenusData)
            {
                // ActiveCraneInMenusData still refers to the previous crane here, which is why
                // SetActiveCraneForMenus assigns it only afterwards.
                GameObject craneObj = Utilities.GetLevelObjOnCrane(ActiveCraneInMenusData.CraneID, CraneLevel.BASE);
                RemoveExposeToEditor(craneObj);

                craneObj = Utilities.GetLevelObjOnCrane(newActiveCraneInMenusData.CraneID, CraneLevel.BASE);
                AddExposeToEditor(craneObj);
                IXTELIXSingleton<A1ABHEventController>.Instance.SetHandleActive(RuntimeTool.Move, true);
            }
        }

        /// <summary>
        /// Makes the matching crane the one in operation and moves the operator there. Cranes
        /// without a cab slot get layers swapped so that only the active crane shows its added cab.
        /// </summary>
        public void SetActiveCabForOperation(int index)
        {
            LVCraneData[] craneDatas = FindObjectsOfType<LVCraneData>();

            for (int i = 0; i < craneDatas.Length; i++)
            {
                if (craneDatas[i].MyCraneParameter == myCranesData.cranes[index])
                {
                    ActiveCraneInOperationData = craneDatas[i];
                    MoveOperatorToCab();

                    // Active crane without a cab slot: its upperworks is hidden from the VR camera
                    // and its added cab is drawn only there.
                    if (craneDatas[i].Upperworks != null && !craneDatas[i].HasACabDescriptionComponent)
                    {
                        Utilities.ChangeLayersRecursively(craneDatas[i].Upperworks.transform, LayerMask.NameToLayer("HideFromVRCamera"));
                        Utilities.ChangeLayersRecursively(craneDatas[i].Cab.transform, LayerMask.NameToLayer("VROnly"));
                    }
                }
                else
                {
                    // Inactive cranes without a cab slot show their upperworks normally and put
                    // the added cab on the hidden layer.
                    if (craneDatas[i].Upperworks != null && !craneDatas[i].HasACabDescriptionComponent)
                    {
                        var upper = craneDatas[i].Upperworks;
                        if (upper == null)
                            continue;

                        Utilities.ChangeLayersRecursively(upper.transform, LayerMask.NameToLayer("Default"));
                        Utilities.ChangeLayersRecursively(craneDatas[i].Cab.transform, LayerMask.NameToLayer("Hidden"));
                    }

                }
            }

            //Internal Actions
            activeCraneInOperationChanged?.Invoke(index);
        }

        /// <summary>
        /// Gives the object an ExposeToEditor that allows moving only, with no inspect, duplicate,
        /// delete, rename or prefab actions, a selection gizmo, and no added colliders.
        /// </summary>
        private void AddExposeToEditor(GameObject obj)
        {
            if (obj == null) return;

            // An existing component is reused, so repeated calls reset its flags instead of
            // stacking components.
            ExposeToEditor exp = obj.GetComponent<ExposeToEditor>();

            if (exp == null)
            {
                exp = obj.AddComponent<ExposeToEditor>();
            }

            exp.CanTransform = true;
            exp.CanInspect = false;
            exp.CanDuplicate = false;
            exp.CanDelete = false;
            exp.CanRename = false;
            exp.CanCreatePrefab = false;
            exp.ShowSelectionGizmo = true;
            exp.AddColliders = false;

            // General selection in the event controller is disabled while a crane base is exposed;
            // RemoveExposeToEditor turns it back on.
            IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = false;
        }

        /// <summary>
        /// Undoes AddExposeToEditor: destroys the ExposeToEditor and any LockAxes, re-enables
        /// selection and switches the handle tool to none.
        /// </summary>
        private void RemoveExposeToEditor(GameObject obj)
        {
            if (obj == null) return;

            ExposeToEditor exp = obj.GetComponent<ExposeToEditor>();
            if (exp != null)
            {
                Destroy(exp);
            }

            LockAxes lockAxesComponent = obj.GetComponent<LockAxes>();
            if (lockAxesComponent != null)
            {
                Destroy(lockAxesComponent);
            }

            IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
            IXTELIXSingleton<A1ABHEventController>.Instance.SetHandleActive(RuntimeTool.None, true);
        }

        /// <summary>
        /// Creates an LMI display bound to the crane's data and points the cab's LMI screen
        /// material at the LMI render texture.
        /// </summary>
        private void SetupLMI(Transform lmi, int craneID)
        {
            // The display is created at -300 on every axis; its output reaches the cab only
            // through the render texture.
            GameObject display = Instantiate(Resources.Load("IXTELIX_LMI/LV_LMI") as GameObject, -Vector3.one * 300, Quaternion.identity);
            ixtelixLMILabels labels = display.GetComponentInChildren<ixtelixLMILabels>();
            labels.SetLMIForActiveCrane(GetCraneData(craneID));
            // Loaded by a single resource path, so every cab's screen shows the same render
            // texture.
            RenderTexture renderTexture = Resources.Load("LMI_RenderTexture") as RenderTexture;

            if (lmi != null)
            {
                var lmiRenderer = lmi.GetComponent<MeshRenderer>();                
                // sharedMaterial edits the material asset itself, so all renderers using that
                // material change together.
                lmiRenderer.sharedMaterial.SetTexture("_MainTex", renderTexture);
                // Scale 1.2 with offset -0.1 shows the texture's u range from -0.1 to 1.1, so its
                // centre stays at u = 0.5.
                lmiRenderer.sharedMaterial.mainTextureScale = new Vector2(1.2f, 1f);
                lmiRenderer.sharedMaterial.mainTextureOffset = new Vector2(-0.1f, 0f);
            }

        }

        /// <summary>
        /// Finds the cab child named "Cab_Cam" and maps the tip-camera render texture onto it; a
        /// cab without one is left as it is.
        /// </summary>
        private void SetupTipCamScreen(GameObject cab)
        {
            GameObject tipCamScreen = Utilities.GetChildByName(cab, "Cab_Cam");
            if (tipCamScreen != null)
            {
                RenderTexture renderTexture = Resources.Load("TipCam_RenderTexture") as RenderTexture;

                var tipCamScreenRenderer = tipCamScreen.GetComponent<MeshRenderer>();
                tipCamScreenRenderer.sharedMaterial.SetTexture("_MainTex", renderTexture);
                // Scale 10 with offset (-2.3, -0.45) samples u from -2.3 to 7.7 and v from -0.45
                // to 9.55 across the screen mesh.
                tipCamScreenRenderer.sharedMaterial.mainTextureScale = new Vector2(10f, 10f);
                tipCamScreenRenderer.sharedMaterial.mainTextureOffset = new Vector2(-2.3f, -0.45f);
            }
        }
    }
}
