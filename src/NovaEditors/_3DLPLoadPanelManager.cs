/*
 * Shows and edits the properties of a crane load: its shape, weight, colour, image, dimensions,
 * centre of gravity and tilt-up panel openings. Data goes out to a server and comes back from it.
 * Server data arrives through UpdateMenu, which copies a LoadMenuParameter into the editors and
 * sets which of them are shown. Editor changes and button clicks write into that same cached
 * parameter, which GetUpdatedParameter fills from the editors before the base class sends it.
 * Image uploads go through the file browser, post the bytes as Base64, refresh the image list and
 * then select the new file by name.
 */
using System;
using System.Collections;
using NovaSamples.UIControls;
using Crosstales.FB;
using Crosstales.Common.Util;
using UnityEngine;
using TMPro;
using Battlehub.RTEditor;
using Battlehub.RTCommon;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace NovaEditors
{
    public class _3DLPLoadPanelManager :
        NetworkedPanelManager

    {
        /// <summary>
        /// Sub-panels that are shown or hidden as a group; UpdateEditorVisibility switches the
        /// dimension, tilt-up and image sections and SubAppSet switches the navigation section.
        /// </summary>
        [Header("Menu Sub Sections")]
        [SerializeField] Transform LoadPropertiesSection;
        [SerializeField] Transform EditLoadTypeSection;
        [SerializeField] Transform ChangeLoadTypeButtons;
        [SerializeField] Transform DimensionPropertiesSection;
        [SerializeField] Transform TiltUpPropertiesSection;
        [SerializeField] Transform CenterOfGravitySection;
        [SerializeField] Transform NavigationButtonSection;
        [SerializeField] Transform ImageSection;

        [Header("Load Properties")]
        #region PropertyFields
        [SerializeField] NumberEditor Weight;
        [SerializeField] ColorEditor Color;
        [SerializeField] DropDownEditor Image;
        [SerializeField] NumberEditor Angle;
        [SerializeField] NumberEditor Rotation;
        #endregion
        [Header("Dimension Properties")]
        #region EditFields
        [SerializeField] NumberEditor Length;
        [SerializeField] NumberEditor Width;
        [SerializeField] NumberEditor Height;
        [SerializeField] NumberEditor Depth;
        [SerializeField] NumberEditor Size;
        [SerializeField] NumberEditor Diameter;
        [SerializeField] NumberEditor Radius;
        #endregion

        [Header("Tilt Up Properties")]
        [SerializeField] DropDownEditor Openings;
        [SerializeField] StringEditor WindowName;
        [SerializeField] NumberEditor WindowX;
        [SerializeField] NumberEditor WindowY;
        [SerializeField] NumberEditor WindowWidth;
        [SerializeField] NumberEditor WindowHeight;

        [Header("Center Of Gravity")]
        [SerializeField] NumberEditor CenterX;
        [SerializeField] NumberEditor CenterY;
        [SerializeField] NumberEditor CenterZ;

        [Header("Menu Buttons")]
        #region Buttons  
        [SerializeField] Button UploadButton;
        [SerializeField] Button _3DModel;
        [SerializeField] Button Box;
        [SerializeField] Button ZCylinder;
        [SerializeField] Button Cylinder;
        [SerializeField] Button Sphere;
        [SerializeField] Button Building;
        [SerializeField] Button Beam;
        [SerializeField] Button Lattice;
        [SerializeField] Button Panel;
        [SerializeField] Button AddNewOpeningButton;
        [SerializeField] Button DeleteOpeningButton;
        [SerializeField] Button ImportRiggingDesignButton;
        [SerializeField] Button BackButton;
        [SerializeField] Button NextButton;
        #endregion

        /// <summary>
        /// Filled in OnEnable with every TextField below this object, inactive ones included
        /// because of the true argument.
        /// </summary>
        TextField[] textFields;

        /// <summary>
        /// Cached parameter that both UpdateMenu and GetUpdatedParameter work on, so edits and
        /// server data share one object instead of copies.
        /// </summary>
        private LoadMenuParameter loadMenuParameter;
        private LoadMenuParameter LoadMenuParameter
        {
            // Creates an empty parameter on first read, so a click or edit before the first server
            // update still has an object to write into.
            get
            {
                if (loadMenuParameter == null)
                {
                    loadMenuParameter = new LoadMenuParameter();
                }
                return loadMenuParameter;
            }
            set
            {
                loadMenuParameter = value;
            }
        }

        /// <summary>
        /// Shape chosen on this panel; GetUpdatedParameter copies it into the parameter, and
        /// UpdateMenu overwrites it with the server's value.
        /// </summary>
        private PossibleShapes LoadType;
        /// <summary>
        /// Image list last received through PopulateImageList; SetLoadImageToFilename searches it
        /// after an upload.
        /// </summary>
        private ObjectImageParameter objectImageParameter;

        /// <summary>
        /// Lazily created like LoadMenuParameter, so SetLoadImageToFilename finds an empty list
        /// rather than null if no image list has arrived yet.
        /// </summary>
        private ObjectImageParameter ObjectImageParameter
        {
            get
            {
                if (objectImageParameter == null)
                {
                    objectImageParameter = new ObjectImageParameter();
                }
                return objectImageParameter;
            }
            set
            {
                objectImageParameter = value;
            }
        }

        /// <summary>
        /// Subscribes to data and button events, then asks the server for current values;
        /// RequestServerUpdate runs after UpdateMenu is hooked up so the reply can reach the
        /// editors.
        /// </summary>
        private void OnEnable()
        {
            // The file-browser callback is only hooked up if a browser instance exists at the
            // moment the panel is enabled.
            if (Singleton<FileBrowser>.Instance != null)
            {
                Singleton<FileBrowser>.Instance.OnOpenFilesComplete += onOpenFilesComplete;
            }

            ObjectImageCommand.SettingsChanged += PopulateImageList;
            textFields = GetComponentsInChildren<TextField>(true);
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            LoadMenuCommand.OnSettingsChanged += UpdateMenu;
            SetupInputFieldListeners();
            RequestServerUpdate();

            UploadButton.Clicked += UploadButtonListener;
            _3DModel.Clicked += _3DModelListener;
            Box.Clicked += BoxListener;
            ZCylinder.Clicked += ZCylinderListener;
            Cylinder.Clicked += CylinderListener;
            Sphere.Clicked += SphereListener;
            Building.Clicked += BuildingListener;
            Beam.Clicked += BeamListener;
            Lattice.Clicked += LatticeListener;
            Panel.Clicked += PanelListener;
            AddNewOpeningButton.Clicked += AddANewOpeningBtnListener;
            DeleteOpeningButton.Clicked += DeleteOpeningBtnListener;
            ImportRiggingDesignButton.Clicked += ImportRiggingDesignButtonListener;
            BackButton.Clicked += PreviousPanel.LoadMenu;
            NextButton.Clicked += NextPanel.LoadMenu;

            SetCraneLoadLocation3DLP.LoadPlaced += RequestServerUpdate;

            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
            // SubAppSet is unsubscribed in OnDestroy rather than OnDisable, so it keeps receiving
            // sub-app changes while the panel is disabled.
            DoNotDestroyData.SubAppSet += SubAppSet;

            // Applies the current sub-app's button layout at once instead of waiting for the next
            // change event.
            SubAppSet(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp);
        }

        /// <summary>
        /// Undoes OnEnable's subscriptions; button handlers are cleared with
        /// RemoveAllClickListeners rather than removed one by one.
        /// </summary>
        private void OnDisable()
        {
            if (Singleton<FileBrowser>.Instance != null)
            {
                Singleton<FileBrowser>.Instance.OnOpenFilesComplete -= onOpenFilesComplete;
            }

            ObjectImageCommand.SettingsChanged -= PopulateImageList;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            LoadMenuCommand.OnSettingsChanged -= UpdateMenu;
            SetCraneLoadLocation3DLP.LoadPlaced -= RequestServerUpdate;

            UploadButton.RemoveAllClickListeners();
            _3DModel.RemoveAllClickListeners();
            Box.RemoveAllClickListeners();
            ZCylinder.RemoveAllClickListeners();
            Cylinder.RemoveAllClickListeners();
            Sphere.RemoveAllClickListeners();
            Building.RemoveAllClickListeners();
            Beam.RemoveAllClickListeners();
            Lattice.RemoveAllClickListeners();
            Panel.RemoveAllClickListeners();
            AddNewOpeningButton.RemoveAllClickListeners();
            DeleteOpeningButton.RemoveAllClickListeners();
            ImportRiggingDesignButton.RemoveAllClickListeners();
            BackButton.RemoveAllClickListeners();
            NextButton.RemoveAllClickListeners();
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        public void OnDestroy()
        {
            DoNotDestroyData.SubAppSet -= SubAppSet;
        }

        /// <summary>
        /// Sends every editor's ValueChanged to the base-class SendUpdatesAtEndOfFrame, so any edit
        /// ends in GetUpdatedParameter being read and sent.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            Weight.ValueChanged += SendUpdatesAtEndOfFrame;
            Color.ValueChanged += SendUpdatesAtEndOfFrame;
            Image.ValueChanged += SendUpdatesAtEndOfFrame;
            Angle.ValueChanged += SendUpdatesAtEndOfFrame;
            Rotation.ValueChanged += SendUpdatesAtEndOfFrame;
            Length.ValueChanged += SendUpdatesAtEndOfFrame;
            Width.ValueChanged += SendUpdatesAtEndOfFrame;
            Height.ValueChanged += SendUpdatesAtEndOfFrame;
            Depth.ValueChanged += SendUpdatesAtEndOfFrame;
            Size.ValueChanged += SendUpdatesAtEndOfFrame;
            Diameter.ValueChanged += SendUpdatesAtEndOfFrame;
            Radius.ValueChanged += SendUpdatesAtEndOfFrame;
            Openings.ValueChanged += SendUpdatesAtEndOfFrame;
            WindowName.ValueChanged += SendUpdatesAtEndOfFrame;
            WindowX.ValueChanged += SendUpdatesAtEndOfFrame;
            WindowY.ValueChanged += SendUpdatesAtEndOfFrame;
            WindowWidth.ValueChanged += SendUpdatesAtEndOfFrame;
            WindowHeight.ValueChanged += SendUpdatesAtEndOfFrame;
            Width.ValueChanged += SendUpdatesAtEndOfFrame;
            Height.ValueChanged += SendUpdatesAtEndOfFrame;
            CenterX.ValueChanged += SendUpdatesAtEndOfFrame;
            CenterY.ValueChanged += SendUpdatesAtEndOfFrame;
            CenterZ.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        /// <summary>
        /// Mirrors SetupInputFieldListeners line for line; an editor added to one list should be
        /// added to the other.
        /// </summary>
        public void RemoveInputFieldListeners()
        {
            Weight.ValueChanged -= SendUpdatesAtEndOfFrame;
            Color.ValueChanged -= SendUpdatesAtEndOfFrame;
            Image.ValueChanged -= SendUpdatesAtEndOfFrame;
            Angle.ValueChanged -= SendUpdatesAtEndOfFrame;
            Rotation.ValueChanged -= SendUpdatesAtEndOfFrame;
            Length.ValueChanged -= SendUpdatesAtEndOfFrame;
            Width.ValueChanged -= SendUpdatesAtEndOfFrame;
            Height.ValueChanged -= SendUpdatesAtEndOfFrame;
            Depth.ValueChanged -= SendUpdatesAtEndOfFrame;
            Size.ValueChanged -= SendUpdatesAtEndOfFrame;
            Diameter.ValueChanged -= SendUpdatesAtEndOfFrame;
            Radius.ValueChanged -= SendUpdatesAtEndOfFrame;
            Openings.ValueChanged -= SendUpdatesAtEndOfFrame;
            WindowName.ValueChanged -= SendUpdatesAtEndOfFrame;
            WindowX.ValueChanged -= SendUpdatesAtEndOfFrame;
            WindowY.ValueChanged -= SendUpdatesAtEndOfFrame;
            WindowWidth.ValueChanged -= SendUpdatesAtEndOfFrame;
            WindowHeight.ValueChanged -= SendUpdatesAtEndOfFrame;
            Width.ValueChanged -= SendUpdatesAtEndOfFrame;
            Height.ValueChanged -= SendUpdatesAtEndOfFrame;
            CenterX.ValueChanged -= SendUpdatesAtEndOfFrame;
            CenterY.ValueChanged -= SendUpdatesAtEndOfFrame;
            CenterZ.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        /// <summary>
        /// Takes the server's parameter as the new cache and pushes each value into its editor,
        /// then sets which editors are visible.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            LoadMenuParameter = (LoadMenuParameter)_abstractParameter;

            TiltUpPropertiesSection.gameObject.SetActive(LoadMenuParameter.grpTiltUp);
            // Tilt-up values are only written into the editors when the server marks the load as a
            // tilt-up panel.
            if (LoadMenuParameter.grpTiltUp)
            {
                // Clears the add/delete requests on the cached parameter; GetUpdatedParameter
                // never touches them, so a set flag would otherwise go out again with the next
                // edit.
                LoadMenuParameter.addOpening = false;
                LoadMenuParameter.deleteOpening = false;
                WindowName.Interactable = LoadMenuParameter.cutoutNameEnabled;
                WindowX.Interactable = LoadMenuParameter.cutoutXEnabled;
                WindowY.Interactable = LoadMenuParameter.cutoutYEnabled;
                WindowWidth.Interactable = LoadMenuParameter.cutoutWidthEnabled;
                WindowHeight.Interactable = LoadMenuParameter.cutoutHeightEnabled;

                WindowName.SetValue(LoadMenuParameter.txtCutoutName, false);
                WindowX.SetValue((float)LoadMenuParameter.cutoutX, false);
                WindowY.SetValue((float)LoadMenuParameter.cutoutY, false);
                WindowWidth.SetValue((float)LoadMenuParameter.cutoutWidth, false);
                WindowHeight.SetValue((float)LoadMenuParameter.cutoutHeight, false);

                // The openings dropdown is shown or hidden as the server says, but it still gets
                // its options and selection in both cases.
                Openings.gameObject.SetActive(LoadMenuParameter.showTiltUpList);
                Openings.SetOptions(LoadMenuParameter.tiltUpList);
                Openings.SetValue(LoadMenuParameter.lstTiltUpSelectedIndex);
            }
            LoadType = LoadMenuParameter.loadType;

            Weight.SetValue((float)LoadMenuParameter.loadWeight, false);

            // The server sends the colour as a hex string, which is turned into a Color for the
            // editor.
            Color.SetValue(ColorUtil.ColorFromHex(LoadMenuParameter.color), false);
            Angle.SetValue((float)LoadMenuParameter.angle, false);
            Rotation.SetValue((float)LoadMenuParameter.rotation, false);

            // Options are set before the selected index so that the index refers to the new list.
            Image.SetOptions(LoadMenuParameter.imageList.listText);
            Image.SetValue(LoadMenuParameter.imageList.selectedIndex);

            Height.SetValue((float)LoadMenuParameter.height, false);
            Diameter.SetValue((float)LoadMenuParameter.diameter, false);
            Length.SetValue((float)LoadMenuParameter.length, false);
            Width.SetValue((float)LoadMenuParameter.width, false);
            Size.SetValue((float)LoadMenuParameter.size, false);           
            Depth.SetValue((float)LoadMenuParameter.depth, false);
            Radius.SetValue((float)LoadMenuParameter.radius, false);
           
            CenterX.SetValue((float)LoadMenuParameter.cogx, false);
            CenterY.SetValue((float)LoadMenuParameter.cogy, false);
            CenterZ.SetValue((float)LoadMenuParameter.cogz, false);

            UpdateEditorVisibility(LoadMenuParameter);
           
        }

        /// <summary>
        /// Sets visibility from the parameter's div and grp flags; Rotation and Angle always end up
        /// shown.
        /// </summary>
        private void UpdateEditorVisibility(LoadMenuParameter parameter)
        {
            DimensionPropertiesSection.gameObject.SetActive(true); 
            Rotation.gameObject.SetActive(true);
            Angle.gameObject.SetActive(true);
            // Color is first turned on, then set from divColor below; the later call decides
            // whether it is shown.
            Color.gameObject.SetActive(true);

            Length.gameObject.SetActive(parameter.divLength);
            Width.gameObject.SetActive(parameter.divWidth);
            Height.gameObject.SetActive(parameter.divHeight);
            Depth.gameObject.SetActive(parameter.divDepth);
            Size.gameObject.SetActive(parameter.divSize);
            Diameter.gameObject.SetActive(parameter.divDiameter);
            Radius.gameObject.SetActive(parameter.divRadius);
            ImageSection.gameObject.SetActive(parameter.divImage);
            Color.gameObject.SetActive(parameter.divColor);
           
            TiltUpPropertiesSection.gameObject.SetActive(parameter.grpTiltUp);

            // Applies the sub-app's button layout again after each server update.
            SubAppSet(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp);
           
        }

        /// <summary>
        /// Address the base class uses for this panel's load parameters.
        /// </summary>
        public override string GetURI()
        {
            return URILibrary.LoadParmsURI();
        }

        /// <summary>
        /// Command name the base class sends along with this panel's data.
        /// </summary>
        public override string GetCommandName()
        {
            return "LoadMenuCommand";
        }

        /// <summary>
        /// Copies every editor into the cached parameter, hidden ones included, and returns that
        /// same object.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            LoadMenuParameter.loadWeight = Weight.GetValue();
            // ToHtmlStringRGB gives six hex digits with no alpha, so pure red is sent as
            // "#FF0000"; color and txtColor get the same value.
            LoadMenuParameter.color = "#" + ColorUtility.ToHtmlStringRGB(Color.GetValue());
            LoadMenuParameter.txtColor = "#" + ColorUtility.ToHtmlStringRGB(Color.GetValue());
            LoadMenuParameter.angle = Angle.GetValue();
            LoadMenuParameter.rotation = Rotation.GetValue();      
            LoadMenuParameter.length = Length.GetValue();
            LoadMenuParameter.width = Width.GetValue();
            LoadMenuParameter.height = Height.GetValue();
            LoadMenuParameter.size = Size.GetValue();
            LoadMenuParameter.diameter = Diameter.GetValue();
            // A shape that shows Radius sends that editor's value; any other sends half of the
            // Diameter editor's value, so a diameter of 3 sends a radius of 1.5.
            LoadMenuParameter.radius = LoadMenuParameter.divRadius ? Radius.GetValue() : Diameter.GetValue() * .5f;
            LoadMenuParameter.depth = Depth.GetValue();
            LoadMenuParameter.cogx = CenterX.GetValue();
            LoadMenuParameter.cogy = CenterY.GetValue();
            LoadMenuParameter.cogz = CenterZ.GetValue();
            // Sends the shape chosen on this panel, which may differ from the server's after
            // ChangeLoadType or UpdateWebCommandWith3DObjLoad.
            LoadMenuParameter.loadType = LoadType;

            LoadMenuParameter.cutoutHeight = WindowHeight.GetValue();
            LoadMenuParameter.cutoutWidth = WindowWidth.GetValue();
            LoadMenuParameter.cutoutX = WindowX.GetValue();
            LoadMenuParameter.cutoutY = WindowY.GetValue();
            // Item1 of the dropdown's value is its selected index.
            LoadMenuParameter.lstTiltUpSelectedIndex = Openings.GetValue().Item1;
            LoadMenuParameter.txtCutoutName = WindowName.GetValue();

            LoadMenuParameter.imageList.selectedIndex = Image.GetValue().Item1;

            return LoadMenuParameter;
            
        }

        /// <summary>
        /// Opens a single-file dialog limited to jpg and png; the chosen file is handled in
        /// onOpenFilesComplete.
        /// </summary>
        public void UploadButtonListener()
        {
            string[] filter = new string[] { "jpg", "png" };
            Singleton<FileBrowser>.Instance.OpenSingleFile("Open Image", "", "", filter);
            
        }

        /// <summary>
        /// Reads the file bytes from the browser instead of from the callback arguments; when there
        /// are none, as after a cancelled dialog, nothing is uploaded.
        /// </summary>
        private void onOpenFilesComplete(bool selected, string singleFile, string[] files)
        {
            byte[] currentData = Singleton<FileBrowser>.Instance.CurrentOpenSingleFileData;
            Debug.Log($"onOpenFilesComplete: {selected} - '{singleFile}' - {(currentData == null ? "0" : BaseHelper.FormatBytesToHRF(currentData.Length, false))}", this);

            byte[] imageData = Singleton<FileBrowser>.Instance.CurrentOpenSingleFileData;

            if (imageData == null)
            {
                return;
            }

            // Keeps only the name, so a picked path such as C:\imgs\crate.png is uploaded and
            // later matched as "crate.png".
            string uploadedFilename = System.IO.Path.GetFileName(Singleton<FileBrowser>.Instance.CurrentOpenSingleFileName);

            UploadImageParameter parameter = new UploadImageParameter
            {
                fileName = uploadedFilename,
                imageData = Convert.ToBase64String(imageData)
            };
            // Upload callback chain: the image is posted first, then ImageUploaded refreshes the
            // image list, then the new file is selected and sent.
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(
                            URILibrary.UploadImage(), parameter, () =>
                            {
                                ImageUploaded(uploadedFilename);
                            });
        }

        /// <summary>
        /// Coroutine doing the same upload as onOpenFilesComplete: it waits one second, then checks
        /// again each frame until the browser has file data.
        /// </summary>
        IEnumerator WaitForData()
        {
            yield return new WaitForSeconds(1f);

            byte[] imageData = Singleton<FileBrowser>.Instance.CurrentOpenSingleFileData;

            // Loops every frame for as long as the data stays null.
            while (imageData == null)
            {
                yield return null;
                imageData = Singleton<FileBrowser>.Instance.CurrentOpenSingleFileData;
            }
            string uploadedFilename = System.IO.Path.GetFileName(Singleton<FileBrowser>.Instance.CurrentOpenSingleFileName);

            UploadImageParameter parameter = new UploadImageParameter
            {
                fileName = uploadedFilename,
                imageData = Convert.ToBase64String(imageData)
            };
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(
                            URILibrary.UploadImage(), parameter, () =>
                            {
                                ImageUploaded(uploadedFilename);
                            });
        }

        /// <summary>
        /// Fetches the image list from the server under the ObjectImageCommand name, then selects
        /// the uploaded file once that request completes.
        /// </summary>
        private void ImageUploaded(string uploadedFilename)
        {
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(
                URILibrary.ObjectImage(), "ObjectImageCommand", () =>
                {
                    SetLoadImageToFilename(uploadedFilename);
                });
        }

        /// <summary>
        /// Handler for ObjectImageCommand.SettingsChanged: stores the list for later name lookups
        /// and refreshes the image dropdown.
        /// </summary>
        public void PopulateImageList(ObjectImageParameter parameter)
        {
            ObjectImageParameter = parameter;
            Image.SetOptions(parameter.imageList.listText);
            Image.SetValue(parameter.imageList.selectedIndex);
        }

        /// <summary>
        /// Selects the first list entry equal to the filename (exact, case-sensitive string
        /// compare) and sends the change; with no match nothing is selected or sent.
        /// </summary>
        private void SetLoadImageToFilename(string filename)
        {  
            for (int i = 0; i < ObjectImageParameter.imageList.listText.Count; i++)
            {
                if (ObjectImageParameter.imageList.listText[i] == filename)
                {
                    Image.SetValue(i);
                    SendUpdatesAtEndOfFrame();
                    return;
                }
            }            
        }

        /// <summary>
        /// Opens a separate menu for choosing a 3D model instead of changing the shape here.
        /// </summary>
        public void _3DModelListener()
        {
            GlobalSettings.MenuData.DTOObjects3DLP.LoadMenu();
        }

        public void BoxListener()
        {
            ChangeLoadType(PossibleShapes.Box);
        }

        public void ZCylinderListener()
        {

            ChangeLoadType(PossibleShapes.ZCylinder);

        }
        public void CylinderListener()
        {
            ChangeLoadType(PossibleShapes.Cylinder);

        }

        public void SphereListener()
        {
            ChangeLoadType(PossibleShapes.Sphere);

        }
        public void BuildingListener()
        {
            ChangeLoadType(PossibleShapes.ConstrBuilding);
        }

        public void BeamListener()
        {
            ChangeLoadType(PossibleShapes.Beam);
        }

        public void LatticeListener()
        {
            ChangeLoadType(PossibleShapes.LatticeSection);
        }

        public void PanelListener()
        {
            ChangeLoadType(PossibleShapes.TiltUpPanel);
        }


        /// <summary>
        /// Does nothing when the shape is already current, so clicking Box while Box is set sends
        /// no request.
        /// </summary>
        private void ChangeLoadType(PossibleShapes loadType)
        {
            if (LoadType != loadType)
            {
                // The flag and the cleared file name stay on the cached parameter until UpdateMenu
                // replaces it with the server's next parameter.
                LoadMenuParameter.changeLoadType = true;
                LoadType = loadType;
                LoadMenuParameter.fileName = "";

                SendServerUpdates();
            }
        }

        /// <summary>
        /// Requests a new tilt-up opening and sends the request straight away rather than at the
        /// end of the frame.
        /// </summary>
        public void AddANewOpeningBtnListener()
        {
            LoadMenuParameter.addOpening = true;
            // Reads the field directly; the property call on the line above has already created
            // it, so it is not null here.
            loadMenuParameter.deleteOpening = !loadMenuParameter.addOpening; //Make sure both aren't active
            SendServerUpdates();
        }

        /// <summary>
        /// Requests deletion of the opening selected in the dropdown, giving its index as
        /// openingIndex.
        /// </summary>
        public void DeleteOpeningBtnListener()
        {
            LoadMenuParameter.addOpening = false;
            loadMenuParameter.deleteOpening = !loadMenuParameter.addOpening; //Make sure both aren't active
            loadMenuParameter.openingIndex = Openings.GetValue().Item1;
            SendServerUpdates();
        }

        public void ImportRiggingDesignButtonListener()
        {
            GlobalSettings.MenuData.ImportRigging.LoadMenu();
        }

        
        /// <summary>
        /// Switches the load to a custom shape loaded from the named file and posts at once,
        /// without waiting for the end of the frame.
        /// </summary>
        public void UpdateWebCommandWith3DObjLoad(string fileName)
        {
            this.LoadMenuParameter.changeLoadType = true;
            this.LoadMenuParameter.loadType = PossibleShapes.Custom;
            // LoadType is set as well because GetUpdatedParameter copies it over loadType; setting
            // only the parameter would send the old shape.
            LoadType = PossibleShapes.Custom;
            this.LoadMenuParameter.fileName = fileName;
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(GetURI(), GetUpdatedParameter());
        }

        /// <summary>
        /// In Sketchpad, hides nine buttons and sections, which leaves Box and Cylinder as the only
        /// shape buttons; any other sub-app shows all of them.
        /// </summary>
        public void SubAppSet(SubApps subApp)
        {
            if (subApp == SubApps.Sketchpad)
            {
                ImportRiggingDesignButton.gameObject.SetActive(false);
                NavigationButtonSection.gameObject.SetActive(false);
                _3DModel.gameObject.SetActive(false);
                ZCylinder.gameObject.SetActive(false);
                Sphere.gameObject.SetActive(false);
                Building.gameObject.SetActive(false);
                Beam.gameObject.SetActive(false);
                Lattice.gameObject.SetActive(false);
                Panel.gameObject.SetActive(false);
            }
            else
            {
                ImportRiggingDesignButton.gameObject.SetActive(true);
                NavigationButtonSection.gameObject.SetActive(true);
                _3DModel.gameObject.SetActive(true);
                ZCylinder.gameObject.SetActive(true);
                Sphere.gameObject.SetActive(true);
                Building.gameObject.SetActive(true);
                Beam.gameObject.SetActive(true);
                Lattice.gameObject.SetActive(true);
                Panel.gameObject.SetActive(true);
            }
        }
    }
}
