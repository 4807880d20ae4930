/*
 * Applies an image from a URL to the object named by the parameter's ID, and adds a shader to
 * objects that have a renderer. It searches active objects first and then inactive ones. The image
 * is downloaded only when the URL differs from the last one this instance loaded; otherwise only
 * the shader step runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AddTextureCommand : AbstractCommand
{
    //----------------------------------------
    // Private Attributes
    //----------------------------------------

    private AddTextureParameter mSettings;
    /// <summary>
    /// Remembers the last URL per command instance, so running the same instance again with the
    /// same URL skips the download.
    /// </summary>
    protected string mLastImageURL;
    private GameObject objectToApplyTexture;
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
    public AddTextureCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as AddTextureParameter;
    }


    public override void Execute()
    {
        base.Execute();
        LoadTexture();
    }

    private void LoadTexture()
    {
        objectToApplyTexture = GameObject.Find(mSettings.ID);

        //look in inactives
        if (objectToApplyTexture == null)
        {
            // FindObjectsOfTypeAll also returns inactive objects, which GameObject.Find does not.
            List<GameObject> allObjects = Resources.FindObjectsOfTypeAll<GameObject>().ToList();
            objectToApplyTexture = allObjects.Find(x => x.name == mSettings.ID);
        }


        if (objectToApplyTexture != null)
        {
            // An empty or null URL never triggers a load, only the shader update.
            if (mLastImageURL != mSettings.URL && !string.IsNullOrEmpty(mSettings.URL))
            {
                //set as load an image, than do the rest once its done loading
                if (objectToApplyTexture.GetComponent<Renderer>() != null && objectToApplyTexture.GetComponent<Renderer>().material.mainTexture == null)
                    objectToApplyTexture.GetComponent<Renderer>().material.mainTexture = new Texture2D(4, 4, TextureFormat.RGB24, false);

                // The shader is applied in the load callback so it runs after the image is on the
                // object.
                AssetLoader.Instance.ApplyImageToTexture(mSettings.URL, objectToApplyTexture, () => UpdateImageShader());
                mLastImageURL = mSettings.URL;
            }
            else
            {
                UpdateImageShader();
            }
        }
    }

    protected void UpdateImageShader()
    {
        if(objectToApplyTexture.GetComponent<Renderer>() != null)
        {
            Utilities.AddShader(objectToApplyTexture);
        }
    }
    #endregion PublicMethods

    //----------------------------------------
    // Private Methods
    //----------------------------------------
    #region PrivateMethods

    #endregion PrivateMethods

}
