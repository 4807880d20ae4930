/*
 * Hands the skybox parameter to the SkyboxHandler singleton, which does the loading.
 */
using UnityEngine;

public class AddSkyboxCommand : AbstractCommand
{
    //----------------------------------------
    // Private Attributes
    //----------------------------------------

    private SkyboxParameter mParam;

    //----------------------------------------
    // Properties
    //----------------------------------------
    #region Properties

    #endregion Properties

    //----------------------------------------
    // Public Methods
    //----------------------------------------
    #region PublicMethods

    //constructor
    public AddSkyboxCommand(AbstractParameter aSkyboxParameter): base(aSkyboxParameter)
    {
        // The cast yields null for any other parameter type, and that null is passed on to
        // LoadSkybox.
        mParam = aSkyboxParameter as SkyboxParameter;
    }


    public override void Execute()
    {
        base.Execute();

        IXTELIXSingleton<SkyboxHandler>.Instance.LoadSkybox(mParam);
    }

    #endregion PublicMethods

    //----------------------------------------
    // Private Methods
    //----------------------------------------
    #region PrivateMethods

    private void OnBundleLoaded(string aURL, AssetBundle aBundle)
    {
    }

    #endregion PrivateMethods

}
