/*
 * Shows a server-loaded image on the UIBlock2D of its GameObject. It asks ServerObjectsManager for
 * the configured URL in Awake and applies the texture when it arrives; in the editor outside play
 * mode it shows a Resources placeholder instead.
 */
using UnityEngine;
using Nova;


[ExecuteInEditMode]
public class LoadImageFromURL : MonoBehaviour
{
    [UnityEngine.SerializeField]
    private string imageUrl = "";

    private UIBlock2D imageBlock;

    void Awake()
    {
        IXTELIXSingleton<ServerObjectsManager>.Instance.LoadImageFromURL(imageUrl, OnImageLoaded);
    }

    private void OnEnable()
    {
        imageBlock = GetComponent<UIBlock2D>();
        //For edit only
        if (!Application.isPlaying)
        {
            AssignPlaceholderImage();
        }
    }

    private void OnImageLoaded(Texture2D texture)
    {
        // A null texture is ignored, so whatever image the block already had stays.
        if (texture != null)
        {
            loadedTexture = texture;
            ApplyLoadedImage();
        }
    }

    private Texture2D loadedTexture;

    void ApplyLoadedImage()
    {

        if (imageBlock != null && loadedTexture != null)
        {
            imageBlock.SetImage(loadedTexture);
        }
    }

    void AssignPlaceholderImage()
    {
        if (imageBlock == null)
            imageBlock = GetComponent<UIBlock2D>();

        var placeholderTexture = Resources.Load<Texture2D>("TempImgPlaceHolder");
        // The placeholder never replaces a texture the block already shows.
        if (placeholderTexture != null&&imageBlock.Texture==null)
        {
            imageBlock.SetImage(placeholderTexture);
        }      
    }
}
