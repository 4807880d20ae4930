/*
 * Holds the parts of one object button and loads a 3D model by file name through the first
 * DTOModels3DLP in the scene, doing nothing if there is none.
 */
using UnityEngine;
using NovaSamples.UIControls;
using Nova;
using NovaEditors;

public class DTOButtonVisuals : ButtonVisuals
{
    public Button addObjectButton;
    public UIBlock2D  image;
    public TextBlock cost;
    public Button purchaseButton;
    public TextBlock buttonLabel;

    public void Load3DModel(string fileName)
    {
        DTOModels3DLP dTOModels3DLP = FindObjectOfType<DTOModels3DLP>();

        if(dTOModels3DLP != null)
        {
            dTOModels3DLP.Load3DModel(fileName);
        }
    }
}
