/*
 * Puts a downloaded image into the scaling panel and gives its pixel size to the input control,
 * whose ResetScale fits the image on screen. It also restores the image's starting position and
 * scale and line settings on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageScaleModeUIController : MonoBehaviour
{
    public Image activeImage;
    private Vector3 defaultImagePosition;

    private void Awake()
    {
        // Saved once, so ResetImagePosition can return the image to its starting position.
        defaultImagePosition = activeImage.transform.localPosition;
    }

    private void OnEnable()
    {
        FindObjectOfType<Battlehub.RTEditor.RTEAppearance>().ApplyColors(gameObject);
    }

    public void SetActiveImage(WWW www)
    {
        // Instantiate gives a copy of the placeholder texture, so loading pixels does not change
        // the resource itself. After loading, the texture's size sets the control's rect size and
        // trueSize.
        Texture2D placeholderTexture = Instantiate(Resources.Load("ImageScalingPlaceHolder")) as Texture2D;
        www.LoadImageIntoTexture(placeholderTexture);
        Sprite overlaySprite = Sprite.Create(placeholderTexture, new Rect(0.0f, 0.0f, placeholderTexture.width, placeholderTexture.height), new Vector2(0f, 0f));
        activeImage.overrideSprite = overlaySprite;
        IXTELIXSingleton<ImageScaleModeManager>.Instance.inputControl.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(placeholderTexture.width, placeholderTexture.height);
        IXTELIXSingleton<ImageScaleModeManager>.Instance.inputControl.trueSize = new Vector2(placeholderTexture.width, placeholderTexture.height);
        www.LoadImageIntoTexture(activeImage.mainTexture as Texture2D);
        FindObjectOfType<Battlehub.RTEditor.RTEAppearance>().ApplyColors(gameObject);
    }

    public void ResetImagePosition()
    {
        activeImage.transform.localPosition = defaultImagePosition;
    }

    public void ResetImageScale()
    {
        // Refits the scale from trueSize, then raises line and origin thickness through their
        // additive, clamped updates.
        IXTELIXSingleton<ImageScaleModeManager>.Instance.inputControl.ResetScale();

        IXTELIXSingleton<ImageScaleModeManager>.Instance.inputControl.UpdateLineThickness(5);
        IXTELIXSingleton<ImageScaleModeManager>.Instance.inputControl.UpdateOriginThickness(100);
    }
}
