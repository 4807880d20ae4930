/*
 * Creates a scene object from settings through LiftObjectFactory, tags it by parent and type, and
 * draws dimension lines for dimension settings. It then marks the object loaded and raises the
 * static creation events. If the factory returns null and the settings are custom, it subscribes
 * to asset bundle loads. OnBundleLoaded then instantiates the object from the bundle whose URL
 * matches and raises the same events. The events are static, so listeners hear objects created by
 * every instance.
 */
using System;
using UnityEngine.Networking;
using UnityEngine;
using UnityEngine.UI;

public class AddObjectCommand : AbstractCommand
{
    //----------------------------------------
    // Events/Delegates
    //----------------------------------------
    #region EventsDelegates

    public static event Action<GameObject, CustomSettingsParameter> CustomObjectCreated;
    /// <summary>
    /// Raised for every object that gets created here; CustomObjectCreated is raised as well for
    /// custom objects that are not cranes.
    /// </summary>
    public static event Action<GameObject, BaseObjectSettingsParameter> ObjectCreated;

    #endregion EventsDelegates

    //----------------------------------------
    // Private Attributes
    //----------------------------------------

    private BaseObjectSettingsParameter mSettings;
    private GameObject mAddedObject;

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
    public AddObjectCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as BaseObjectSettingsParameter;
    }


    public override void Execute()
    {
        base.Execute();

        // May return null; for custom settings that case is completed later in OnBundleLoaded.
        mAddedObject = LiftObjectFactory.Instance.CreateObject(mSettings);
        
        if (mAddedObject != null)
        {
            // Under the jobsite only text objects get a tag; objects whose parent name contains
            // "_L19" are tagged Load. A later IgnoreCollisions tag replaces either of these.
            if(mSettings.Parent == "Jobsite")
            {
                if (mSettings.Type == "Text")
                    mAddedObject.tag = "Text";
            }
            else if (mSettings.Parent.Contains("_L19"))
            {
                mAddedObject.tag = "Load";
            }
        }

        //special treatment for dimensions
        if (mSettings.Type == "Dimension")
        {
            // The cast gives null if the settings are not dimension settings. Rigging Designer
            // draws the line with its own manager; other sub-apps use the measuring tool manager.
            var dimensionSettings = mSettings as DimensionsSettingsParameter;
            if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
            {
                IXTELIXSingleton<CustomDimensionsManager>.Instance.DrawLineFromWebsite(dimensionSettings, mSettings.Description);
            }
            else
            {
                IXTELIXSingleton<MeasuringToolDimensionsManager>.Instance.DrawLineFromWebsite(dimensionSettings, mSettings.Description);
            }
        }

        if (mSettings.Type == "Custom" && mAddedObject != null)
        {
            // For custom objects CustomObjectCreated fires before ObjectCreated.
            mAddedObject.GetComponent<BasicObjectLogic>().IsLoaded = true;
            CustomObjectCreated?.Invoke(mAddedObject, mSettings as CustomSettingsParameter);
            ObjectCreated?.Invoke(mAddedObject, mSettings);
        }
        else if (mAddedObject != null)
        {
            mAddedObject.GetComponent<BasicObjectLogic>().IsLoaded = true;
            ObjectCreated?.Invoke(mAddedObject, mSettings);
        }


        if (mAddedObject != null && mSettings.IgnoreCollisions)
        {
            mAddedObject.tag = "IgnoreCollisions";
        }
        //loaded asynchronously, so we wait til its loaded
        else if (mAddedObject == null && mSettings is CustomSettingsParameter)
        {
            // The handler stays subscribed until a bundle with this command's URL arrives.
            AssetLoader.Instance.OnAssetBundleLoaded += OnBundleLoaded;
        }
    }

    #endregion PublicMethods

    //----------------------------------------
    // Private Methods
    //----------------------------------------
    #region PrivateMethods

    private void OnBundleLoaded(string aURL, AssetBundle aBundle)
    {
        // A direct cast is safe to rely on here because the handler is only subscribed when the
        // settings are custom.
        CustomSettingsParameter settings = (CustomSettingsParameter)mSettings;

        // Every bundle load reaches this handler; other URLs are ignored so the listener stays in
        // place for its own bundle.
        if (aURL != settings.URL)
            return;

        //remove listener
        AssetLoader.Instance.OnAssetBundleLoaded -= OnBundleLoaded;

        //create object
        mAddedObject = (GameObject)GameObject.Instantiate(aBundle.mainAsset);

        //attach logic
        BasicObjectLogic logic;
        // Crane settings get CraneObjectLogic and skip CustomObjectCreated. Other settings get
        // CustomObjectLogic, and the custom event fires before Settings is assigned.
        if (mSettings is CraneSettingParameter)
        {
            logic = mAddedObject.AddComponent<CraneObjectLogic>();

            //position it 
            logic.Settings = mSettings;
            Debug.Log(mAddedObject.name + "AddColliderSearch");
        }
        else
        {
            logic = mAddedObject.AddComponent<CustomObjectLogic>();
            CustomObjectCreated?.Invoke(mAddedObject, mSettings as CustomSettingsParameter);
            logic.Settings = mSettings;
        }

        //mark this object as loaded
        mAddedObject.GetComponent<BasicObjectLogic>().IsLoaded = true;
        // Fires last, after the loaded flag is set.
        ObjectCreated?.Invoke(mAddedObject, mSettings);
    }
    #endregion PrivateMethods

}
