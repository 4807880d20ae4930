/*
 * Shows one object sub-category as a header and a grid of DTOButtonVisuals bound to
 * AddObjectsDTOModel items. SetUpGridView must run before the grid binds any item, because
 * PopulateGrid reads the stored DTOModels3DLP. The initialized flag makes later calls do nothing,
 * so the first model passed stays in use. Each bound item appears either as a usable load button
 * or as a purchase prompt with its price, and its image is requested from the remote host.
 */
using UnityEngine;
using Nova;
using NovaSamples.UIControls;
using NovaEditors;


public class DTOSubCategoryVisual : ItemVisuals
{
    public TextBlock Header;
    public GridView gridView;
    bool initialized = false;
    DTOModels3DLP dTOModels3DLP;
    
    public void SetUpGridView(DTOModels3DLP dTOModels3DLP)
    {
        if (!initialized)
        {
            this.dTOModels3DLP = dTOModels3DLP;

            gridView.AddDataBinder<AddObjectsDTOModel, DTOButtonVisuals>(PopulateGrid);
            gridView.SetSliceProvider(SliceProvider);
            initialized = true;
        }
    }
    
    /// <summary>
    /// Every slice, whatever its index, is laid out horizontally with fixed 5-unit spacing and no
    /// auto space.
    /// </summary>
    private void SliceProvider(int sliceIndex, GridView gridView, ref GridSlice gridSlice)
    {
        gridSlice.AutoLayout = AutoLayout.Horizontal;
        gridSlice.AutoLayout.AutoSpace = false;
        gridSlice.AutoLayout.Alignment = -1;
        gridSlice.AutoLayout.Spacing = 5;
    }

    private void PopulateGrid(Data.OnBind<AddObjectsDTOModel> evt, DTOButtonVisuals target, int index)
    {
        target.buttonLabel.Text = evt.UserData.filename;

        // Items priced zero or less count as owned and get the load button.
        if (dTOModels3DLP.CanViewObject(evt.UserData)||evt.UserData.price <= 0)
        {
            //The user has the object
            target.addObjectButton.Interactable = true;
            // Grid items are reused, so listeners are cleared first; otherwise a button would also
            // load the models of items bound to it earlier.
            target.addObjectButton.RemoveAllClickListeners();
            target.addObjectButton.Clicked += () =>
            {
                target.Load3DModel(evt.UserData.filename);
            };

            target.addObjectButton.SetToolTip(evt.UserData.filename);

            //Hide the purchase button and cost
            target.purchaseButton.gameObject.SetActive(false);
            target.cost.gameObject.SetActive(false);
        }
        else
        {
            target.addObjectButton.Interactable = false;
            //User doesnt have the object
            target.purchaseButton.gameObject.SetActive(true);
            target.purchaseButton.RemoveAllClickListeners();
            target.purchaseButton.Clicked += () =>
            {
                Application.OpenURL(URILibrary.GetRemoteHost(false) + "/Account/PurchaseCredits.aspx");

            };

            target.cost.gameObject.SetActive(true);
            target.cost.Text = string.Format("Credits: {0}", evt.UserData.price);
            // This overwrites the file name set above, so locked items read "Purchase".
            target.buttonLabel.Text = "Purchase";


        }
        target.image.ClearImage();
        string webHost = URILibrary.GetRemoteHost(false) + "/Images/Objects/";
        // The renamed block name is the key handed to AddTexture with the URL. For example,
        // "crane1" gives the key "crane1Image" and the URL ending "/Images/Objects/crane1.png".
        target.image.name = evt.UserData.filename + "Image";
        WebCallsUtil.AddTexture(target.image.name, webHost + evt.UserData.filename + ".png");
    }

}
