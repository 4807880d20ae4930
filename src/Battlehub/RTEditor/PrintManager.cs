/*
 * Runs a print-preview mode for the scene view and captures the scene camera to a PNG for a
 * printed document. SetPrintmode shows or hides the preview buttons, maximizes the scene window
 * and disables the UI camera. It then defers DelaySet, which stretches the scene camera over the
 * whole viewport. While preview is active, OnGUI draws a centred frame sized by
 * ComputeSelectionSize. TakeScreenshot captures the scene camera at that same size to a fixed file
 * in persistentDataPath, and DelayForPhoto later reads that file back.
 */
using AlmostEngine.Screenshot;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Battlehub.UIControls.DockPanels;
using UnityEngine.UI;
using UnityEngine.Networking;


namespace Battlehub.RTEditor
{
    public class PrintManager : MonoBehaviour
    {
        #region Variables
        #region Components
        [SerializeField] GameObject region3;
        [SerializeField] Region region;
        [SerializeField] public GameObject takeScreenshotButton;
        [SerializeField] public GameObject closePrintPreviewButton;

        private bool printModeActive = false;
        [HideInInspector]
        public float AspectRatio = 0.8f;
        public GUIStyle guiStyle;

        public LoadingPanel loadingPanel;

        /// <summary>
        /// Each read searches the scene anew and yields null when no LiftPlanInfo exists.
        /// </summary>
        public LiftPlanInfo LiftPlanInfo
        {
            get
            {
                return FindObjectOfType<LiftPlanInfo>();
            }
        }

        public Texture2D portrait;
        public Texture2D landscape;
        #endregion

        #region Print
        #region PrintLayoutAndOrientation
        public enum PrintLayout { ONE_IMAGE=0, TWO_HORIZONTAL=1, TWO_VERTICAL=2, THREE_IMAGES=3, FOUR_IMAGES=4};
        public enum PrintOrientation { PORTRAIT=0, LANDSCAPE=1 };
        #endregion

        /// <summary>
        /// Stays empty until TakeScreenshot sets it to persistentDataPath.
        /// </summary>
        private string m_screenShotDirectory = "";
        private GameObject m_screenshotCutterParent;
        private CanvasScaler m_screenshotCanvasScaler;
        private GameObject m_landscapeSelection;
        private GameObject m_portraitSelection;


        #region Variables_PrintSettings
        private PrintLayout m_printLayout;
        private PrintOrientation m_printOrientation;
        private List<string> m_screenShotNames;

        public PrintLayout CurrentPrintLayout
        {
            get { return m_printLayout; }
            set {  m_printLayout = value; }
        }
        public PrintOrientation CurrentOrientation
        {
            get { return m_printOrientation; }
            set {  m_printOrientation = value; }
        }
        public string ScreenShotDirectory
        {
            get { return m_screenShotDirectory; }
            set { m_screenShotDirectory = value; }
        }
        public List<string> ScreenShotNames
        {
            get { return m_screenShotNames; }
        }
        #endregion
        #endregion
        #endregion
        #region Functions
        #region Utility
        /// <summary>
        /// Creates the list on first use and ignores duplicates, so repeated captures keep a single
        /// entry for the fixed file name.
        /// </summary>
        public void AddScreenShotName(string sName)
        {
            if(m_screenShotNames == null) { m_screenShotNames = new List<string>(); }
            if (!m_screenShotNames.Contains(sName))
            {
                m_screenShotNames.Add(sName);
            }
        }
        #endregion
        #region MonoBehaviour
        // Use this for initialization
        void Awake()
        {
            // GameObject.Find returns null when nothing has that name, which skips the caching
            // below. The child lookups expect both selection objects under the cutter.
            m_screenshotCutterParent = GameObject.Find("ScreenshotCutter");
            if(null!= m_screenshotCutterParent)
            {
                m_screenshotCanvasScaler = m_screenshotCutterParent.GetComponent<CanvasScaler>();
                m_landscapeSelection = m_screenshotCutterParent.transform.Find("LandscapeSelection").gameObject;
                m_portraitSelection = m_screenshotCutterParent.transform.Find("PortraitSelection").gameObject;
            }
            // Preview starts as a single portrait image unless a caller changes these later.
            CurrentPrintLayout = PrintLayout.ONE_IMAGE;
            CurrentOrientation = PrintOrientation.PORTRAIT;
        }
        #endregion
        #region DisplayFunctions
        public void SetPrintmode(bool _printModeActive)
        {
            // In the rigging designer, capture is allowed only while both a HookLogic and a
            // LoadLogic exist in the scene.
            if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
            {
                takeScreenshotButton.GetComponent<Button>().interactable = (FindObjectOfType<HookLogic>() != null && FindObjectOfType<LoadLogic>() != null);
            }

            printModeActive = _printModeActive;

            takeScreenshotButton.SetActive(printModeActive);
            closePrintPreviewButton.SetActive(printModeActive);

            // Attention, ordre important...
            GlobalSettings.MaximizeSceneWindow(printModeActive);

            // With the UI camera off during preview, only the scene camera renders. Closing the
            // preview turns it back on.
            GameObject.Find("UICamera").GetComponent<Camera>().enabled = !printModeActive;
            // The rect change is queued with zero delay rather than applied here, so it runs after
            // the maximize call above.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(DelaySet, 0);
        }
        private void DelaySet()
        {
            // Closing the preview does not restore the camera rect here.
            if (printModeActive)
            {
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.rect = new Rect(0, 0, 1, 1);
            }
        }
        #endregion
        #region Screenshot
        public void TakeScreenshot()
        {
            // The panel blocks raycasts so the scene cannot be clicked while the capture is
            // pending.
            loadingPanel.OpenLoadingPanel("Preparing to \n Print Document", true, "Cancel");
            loadingPanel.SetBlocksRayCast(true);
            IXTELIXSingleton<A1ABHEventController>.Instance.UnSelectAll();
            ScreenShotDirectory = Application.persistentDataPath;
            AddScreenShotName("CaptureCameraToFile.png");
            // Uses the same size as the frame drawn in OnGUI, so the saved image matches what the
            // preview shows.
            Vector3 selectedSize = ComputeSelectionSize();
            SimpleScreenshotCapture.CaptureCameraToFile(Application.persistentDataPath + "/CaptureCameraToFile.png", (int)selectedSize.x, (int)selectedSize.y, IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera);
            // The follow-up is handed to FunctionDelayer with a predicate on
            // ScreenshotTaker.m_IsRunning, so reading the file depends on the capture's progress
            // flag.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(() => { DelayForPhoto(); }, () => { return ScreenshotTaker.m_IsRunning; });
        }
        private void DelayForPhoto()
        {
            // When a server is required, the decoded texture goes to ScreenShot.Instance and the
            // preview stays open. Otherwise the image is stored in LiftPlanInfo, the print file is
            // saved and the preview closes.
            if(URILibrary.RequiresServer)
            {
                Texture2D screenShot = LoadTexture(Application.persistentDataPath + "/CaptureCameraToFile.png");
                ScreenShot.Instance.CreatePNG(screenShot);
            }
            else
            {
                SendScreenShotToLiftPlan(Application.persistentDataPath + "/CaptureCameraToFile.png");
                // Uses the fixed name "PrintFile" from the field below.
                FindObjectOfType<LiftPlanReader>().SaveLocalPrintFileToServer(fileName);
                ClosePrintPreview();
            }
        }
        /*
         * Sends only the last screenshot to Lift Plan
         */
        void SendScreenShotToLiftPlan(string path)
        {
            // Stops early, logging an error, when the file is missing or cannot be decoded.
            Texture2D tex = LoadTexture(path);
            if (null == tex)
            {
                Debug.LogError("Can not find screenshot at " + path + ".");
                return;
            }

            string base64Image = EncodePNGToString(tex);
            // Overwrites any earlier image, so only the latest capture is kept.
            FindObjectOfType<LiftPlanInfo>().PrintImage1 = base64Image;
        }

        private Texture2D LoadTexture(string path)
        {
            Texture2D texture;
            if (File.Exists(path))
            {
                byte[] imageData = File.ReadAllBytes(path);
                // The 2x2 size is only a starting size; LoadImage resizes the texture to the
                // decoded image.
                texture = new Texture2D(2, 2);
                if (texture.LoadImage(imageData))
                    return texture;
            }
            return null;
        }
        private string EncodePNGToString(Texture2D texture)
        {
            byte[] pngBytes = texture.EncodeToPNG();                        // Encode the screenshot to PNG format
            return System.Convert.ToBase64String(pngBytes);                 // Convert PNG bytes to base64 string
        }
        #endregion
        #endregion

        private string fileName = "PrintFile";
        public void ClosePrintPreview()
        {
            SetPrintmode(false);
        }

        private StreamWriter wr;
        #region OpenGlWindow
        private void OnGUI()
        {
            if (printModeActive)
            {
                Vector3 scale = ComputeSelectionSize();
                // Centres the frame. For example, an 864-pixel-wide frame on a 1920-pixel screen
                // starts at x = 528.
                Vector3 start = new Vector3(Screen.width / 2 - scale.x / 2, Screen.height / 2 - scale.y / 2, 0);
                Vector3 end = new Vector3(Screen.width / 2 + scale.x / 2, Screen.height / 2 + scale.y / 2, 0);
                GUI.Box(new Rect(start.x, start.y, scale.x, scale.y), "", guiStyle);
            }
        }
        private Vector3 ComputeSelectionSize()
        {
            float aspect = AspectRatio;
            int width, height;

            if (URILibrary.RequiresServer)
            {
                // Exact float comparison: only an AspectRatio of exactly 1.52 selects the
                // landscape background, and any other value shows portrait.
                if (aspect == 1.52f)
                    guiStyle.normal.background = landscape;
                else
                    guiStyle.normal.background = portrait;

                // Fits the frame to the width when the aspect-scaled height would overflow, and to
                // the height otherwise. With aspect 0.8 on 1920x1080, 864 is not above 1900, so
                // the height becomes 1100 and the width (int)(1100*0.8) = 880, both 20 pixels
                // beyond the screen.
                if (aspect * Screen.height > Screen.width - 20)
                {
                    width = Screen.width + 20;
                    height = (int)((float)width / aspect);
                }
                else
                {
                    height = Screen.height + 20;
                    width = (int)((float)height * aspect);
                }
            }
            else
            {
                // Same test without the 20-pixel enlargement. With aspect 1.52 on 1920x1080,
                // 1641.6 is not above 1900, so the height is 1080 and the width is 1641.
                if (aspect * Screen.height > Screen.width - 20)
                {
                    width = Screen.width;
                    height = (int)((float)width / aspect);
                }
                else
                {
                    height = Screen.height;
                    width = (int)((float)height * aspect);
                }
            }

            // Only x and y are meaningful; both callers read them as pixel width and height.
            return new Vector3(width, height, 0);
        }

        #endregion
    }
}
