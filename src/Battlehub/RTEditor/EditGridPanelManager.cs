/*
 * Binds eight grid options to editor widgets and passes changes on to the grid singleton and to a
 * settings web call. Init creates the bindings, gives both line colours and the thickness a
 * starting value, then attaches end-edit listeners. UpdateEditorValues later copies the three
 * visibility flags from the current settings. The toggle and colour setters send to
 * IXTELIXGrid.Instance at once, while row count and thickness only store their value until the
 * matching Set method sends it. The visibility handlers report whatever flag is stored at that
 * moment.
 */
using static Battlehub.Utils.Strong;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Side panel binding grid display options to editor widgets; setters for the toggles and
    /// colours push straight to IXTELIXGrid.Instance, so they need that singleton to exist.
    /// </summary>
    public class EditGridPanelManager : PanelManager
    {

        [SerializeField] private GameObject TitleHeader;
        [Header("Customizations")]
        [SerializeField] private GameObject CustomizationsContainer;

        [SerializeField]
        BoolEditor m_ShowGrid;
        private bool showGrid;
        public bool ShowGrid
        {
            get { return showGrid; }
            set 
            { 
                // The field is assigned before the grid call because the argument is read back
                // through the getter, which must already return the new value; the other pushing
                // setters follow the same order.
                showGrid = value; 
                IXTELIXGrid.Instance.SetGridActive(ShowGrid);
            }
        }

        [SerializeField]
        BoolEditor m_ShowOrigin;
        private bool showOrigin;
        public bool ShowOrigin
        {
            get { return showOrigin; }
            set 
            { 
                showOrigin = value; 
                IXTELIXGrid.Instance.SetOriginActive(ShowOrigin);
            }
        }

        [SerializeField]
        BoolEditor m_ShowOriginY;
        private bool showOriginY;
        public bool ShowOriginY
        {
            get { return showOriginY; }
            set 
            { 
                showOriginY = value; 
                IXTELIXGrid.Instance.SetOriginYActive(ShowOriginY);
            }
        }

        [SerializeField]
        BoolEditor m_ShowSeeThrough;
        private bool showSeeThrough;
        public bool ShowSeeThrough
        {
            get { return showSeeThrough; }
            set 
            { 
                showSeeThrough = value; 
                IXTELIXGrid.Instance.SetGridSeeThrough(ShowSeeThrough);
            }
        }

        [SerializeField]
        IntEditor m_NumberOfRows;
        private int numberOfRows;
        public int NumberOfRows
        {
            get { return numberOfRows; }
            // Only stores the value; the grid receives a row count only when SetNumberOfRows runs.
            set { numberOfRows = value; }
        }

        [SerializeField]
        IntEditor m_GridThickness;
        private int gridThickness;
        public int GridThickness
        {
            get { return gridThickness; }
            // Like NumberOfRows, this setter makes no grid call, so assigning it alone changes
            // nothing on screen.
            set { gridThickness = value; }
        }
        
        [SerializeField]
        ColorEditor m_xLinesColor;
        private Color xLinesColor;
        public Color XLinesColor
        {
            get { return xLinesColor; }
            set 
            { 
                xLinesColor = value;
                IXTELIXGrid.Instance.SetLineXColor(XLinesColor);
            }
        }

        [SerializeField]
        ColorEditor m_zLinesColor;
        private Color zLinesColor;
        public Color ZLinesColor
        {
            get { return zLinesColor; }
            set 
            { 
                zLinesColor = value;
                IXTELIXGrid.Instance.SetLineZColor(ZLinesColor);
            }
        }

        public override void CreateProperties()
        {
            // The base properties are created first, then each call below passes the widget, this
            // panel, the property picked by the lambda, a localization key and a fallback label.
            base.CreateProperties();
            
            BHPropertyUtil.CreateProperty(m_ShowGrid, this, PropertyInfo((EditGridPanelManager x) => x.ShowGrid), m_localization, "ID_RTEditor_EditGridData_ShowGrid", "Show Grid:");
            BHPropertyUtil.CreateProperty(m_ShowOrigin, this, PropertyInfo((EditGridPanelManager x) => x.ShowOrigin), m_localization, "ID_RTEditor_EditGridData_ShowOrigin", "Show Origin:");
            BHPropertyUtil.CreateProperty(m_ShowOriginY, this, PropertyInfo((EditGridPanelManager x) => x.ShowOriginY), m_localization, "ID_RTEditor_EditGridData_ShowOriginY", "Show Origin Y:");
            BHPropertyUtil.CreateProperty(m_ShowSeeThrough, this, PropertyInfo((EditGridPanelManager x) => x.ShowSeeThrough), m_localization, "ID_RTEditor_EditGridData_ShowSeeThrough", "Show See-Through:");
            BHPropertyUtil.CreateProperty(m_NumberOfRows, this, PropertyInfo((EditGridPanelManager x) => x.NumberOfRows), m_localization, "ID_RTEditor_EditGridData_NumberOfRows", "Number of Rows:");
            BHPropertyUtil.CreateProperty(m_GridThickness, this, PropertyInfo((EditGridPanelManager x) => x.GridThickness), m_localization, "ID_RTEditor_EditGridData_GridThickness", "Grid Thickness:");
            BHPropertyUtil.CreateProperty(m_xLinesColor, this, PropertyInfo((EditGridPanelManager x) => x.XLinesColor), m_localization, "ID_RTEditor_EditGridData_XLinesColor", "X Lines Color:");
            BHPropertyUtil.CreateProperty(m_zLinesColor, this, PropertyInfo((EditGridPanelManager x) => x.ZLinesColor), m_localization, "ID_RTEditor_EditGridData_ZLinesColor", "Z Lines Color:");
        }

        public override void Init()
        {
            base.Init();
            CreateProperties();

            // These assignments go through the colour setters and so reach the grid immediately,
            // which needs IXTELIXGrid.Instance to exist when Init runs.
            XLinesColor = Color.black;
            ZLinesColor = Color.black;

            // Stores 10 without sending it to the grid; the grid only gets a thickness from
            // SetGridThickness.
            GridThickness = 10;

            // Listeners are attached after the starting values above are assigned.
            SetupInputFieldListeners();
        }

        public void UpdateEditorValues() {
            // Only the three visibility flags are copied from settings. Each assignment goes
            // through its setter and updates the grid, and the grid is resized once all three are
            // applied.
            Settings settings = SettingsManager.Instance.CurrentSettings;
            ShowGrid = settings.ShowGrid;
            ShowOrigin = settings.ShowJobsiteOrigin;
            ShowOriginY = settings.ShowJobsiteOriginY;
            IXTELIXGrid.Instance.ResizeGrid();
        }

        /// <summary>
        /// One colour is applied to both axes; passing grey, for example, makes two grid calls that
        /// set the X and Z lines to grey.
        /// </summary>
        public void UpdateColorSettings(Color color) {
            XLinesColor = color;
            ZLinesColor = color;
        }
	
	    public override void SetupInputFieldListeners(){
            base.SetupInputFieldListeners();

            // The four toggles report on end edit, while row count and thickness are the only
            // input fields here, and their handlers send the stored values to the grid.
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowGrid.transform, SetGridActive);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowOrigin.transform, SetOriginActive);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowOriginY.transform, SetOriginYActive);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowSeeThrough.transform, SetGridSeeThrough);
            
            BHPropertyUtil.OnEndEditListenerToIF(m_NumberOfRows.transform, SetNumberOfRows);
            BHPropertyUtil.OnEndEditListenerToIF(m_GridThickness.transform, SetGridThickness);
        }

        public void SetGridActive() {
            // Sends the setting name with the flag as text, "True" or "False" as bool.ToString
            // gives, so the stored value, not the widget, is what gets reported.
            WebCallsUtil.SettingsEdited("ShowGrid", ShowGrid.ToString());
        }
        public void SetOriginActive() {
            WebCallsUtil.SettingsEdited("ShowJobsiteOrigin", ShowOrigin.ToString());
        }
        public void SetOriginYActive() {
            WebCallsUtil.SettingsEdited("ShowJobsiteOriginY", ShowOriginY.ToString());
        }
        public void SetGridSeeThrough() {
        }

        public void SetNumberOfRows() {
            // Reads the stored property, so the grid gets whatever value was last written to
            // NumberOfRows.
            IXTELIXGrid.Instance.SetNumberOfRows(NumberOfRows);
        }
        public void SetGridThickness() {
            // Same pattern as SetNumberOfRows: the stored thickness, 10 after Init, goes to the
            // grid only when this runs.
            IXTELIXGrid.Instance.SetGridThickness(GridThickness);
        }
        
    }
}
