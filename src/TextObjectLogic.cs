/*
 * Drives a text object in the scene from its TextSettingsParameter. ApplySettings copies position,
 * decoded text, font size and style onto a TextMeshPro component, and shows or hides a background
 * and an outline. It then hands the text colour, the background sizing and the collider sizing to
 * FunctionDelayer with a zero delay. Both sizing methods measure the text and scale the result by
 * the shared padding field. The remaining overrides report the stored settings back to the edit
 * panel and choose which editors it shows, and obstruction-layer objects get all rotation axes
 * locked.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using static EnumScript;

public class TextObjectLogic : BasicObjectLogic
{
    public TextMeshPro mText;

    /// <summary>
    /// Multiplies the measured text size for both the background and the collider, so 1.05 makes
    /// each 5% larger than the text.
    /// </summary>
    [SerializeField]
    [Range( 1, 5 )]
    private float padding = 1.05f;

    /// <summary>
    /// Overwritten from the settings whenever a background is shown, then added on X and Z so the
    /// outline mesh reaches past the background.
    /// </summary>
    [SerializeField]
    [Range( 0, 1 )]
    private float outlineThickness = 0.15f;

    public Transform outline;
    public Transform background;

    private BoxCollider boxCollider;

    public int CharLength
    {
        get
        {
            return mText.text.Length;
        }
    }

    protected override void ApplySettings()
    {
        base.ApplySettings();

        // The as cast gives null if the settings are of another type, and the next line would then
        // throw.
        TextSettingsParameter textSetting = mObjectSettings as TextSettingsParameter;

        // Z is negated before conversion, so the stored Z and the scene's Z axis point opposite
        // ways.
        transform.position = new Vector3( textSetting.X, textSetting.Y, -textSetting.Z ).ToMeters();

        var settings = SettingsManager.Instance.CurrentSettings;
        mText.text = Utilities.DecodeHtmlChars(textSetting.TextToDisplay);
        // The cast truncates a fractional size, for example 12.7 becomes 12.
        mText.fontSize = (int)textSetting.Size;

        SetTextStyle( mText, textSetting.Bold, textSetting.Underline );

        FunctionDelayer.Instance.DelayFunction( () =>
        {
            mText.color = ColorUtil.ColorFromHex( textSetting.strColor );
        }, 0f );

        // Outline and background share one flag, so they are always shown or hidden together.
        outline.gameObject.SetActive( textSetting.Background );
        background.gameObject.SetActive( textSetting.Background );
        if ( textSetting.Background )
        {
            Color backgroundColor = ColorUtil.ColorFromHex( textSetting.BackgroundColor );
            Color outlineColor = ColorUtil.ColorFromHex( textSetting.OutlineColor );
            background.GetComponent<MeshRenderer>().material.color = backgroundColor;
            outline.GetComponent<MeshRenderer>().material.color = outlineColor;
            outlineThickness = textSetting.OutlineThickness;

            // Sizing reads the preferred text size, so it depends on the text and font size set
            // above.
            FunctionDelayer.Instance.DelayFunction( () =>
            {
                SetBackgroundSize();
            }, 0f );
        }

        // Collider sizing is scheduled whether or not a background is shown.
        FunctionDelayer.Instance.DelayFunction( () =>
         {
             SetColliderSize();
         }, 0f );

    }

    public override void ObjectDestroyed()
    {
        base.ObjectDestroyed();

        // Destroys only the TextMeshPro component, not its GameObject.
        Destroy( mText );
    }

    void SetBackgroundSize()
    {
        TextSettingsParameter textSetting = mObjectSettings as TextSettingsParameter;
        // Preferred width and height map to the X and Z scale, with Y fixed at 1. For example, 20
        // by 5 with padding 1.05 and thickness 0.15 gives a background of (2.1, 0.105, 0.525) and
        // an outline of (2.115, 0.105, 0.54) after the division by 10.
        Vector3 boundsX = mText.GetPreferredValues();
        outline.transform.localScale = new Vector3( boundsX.x, 1, boundsX.y ) * padding + new Vector3( outlineThickness, 0, outlineThickness );
        outline.localScale /= 10.0f;
        background.localScale = new Vector3( boundsX.x, 1, boundsX.y ) * padding;
        background.localScale /= 10.0f;
    }

    /// <summary>
    /// Renderer bounds are axis-aligned in world space. The object is therefore moved to the origin
    /// with no rotation so the extents match the unrotated text, and then restored. Extents times 2
    /// gives the full size, which is then padded.
    /// </summary>
    void SetColliderSize()
    {
        //Grab current position of an object
        Vector3 objectPos = transform.position;
        Quaternion objectRot = transform.rotation;
        //move the origin to 0
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;
        //Get reference to box collider of theparent object
        if (boxCollider == null)
            boxCollider = gameObject.GetComponent<BoxCollider>(); ;
        
        //set the box collider size a little larger than the text mesh
        boxCollider.size = mText.GetComponent<MeshRenderer>().bounds.extents * 2 * padding;
        //Restore the original position of the object
        transform.position = objectPos;
        transform.rotation = objectRot;
    }

    /// <summary>
    /// Covers all four flag combinations, so any earlier style on the text is replaced.
    /// </summary>
    private void SetTextStyle( TextMeshPro text, bool bold, bool underline )
    {
        if ( bold && underline )
            text.fontStyle = FontStyles.Bold | FontStyles.Underline;
        else if ( bold && !underline )
            text.fontStyle = FontStyles.Bold;
        else if ( !bold && underline )
            text.fontStyle = FontStyles.Underline;
        else
            text.fontStyle = FontStyles.Normal;
    }

    /// <summary>
    /// Cleared first, so repeated calls never leave duplicate entries.
    /// </summary>
    public override void RefreshEditorList()
    {
        MyVisibleEditors.Clear();
        MyVisibleEditors.Add( EditObjectPanelEditors.DescriptionContainer );
        MyVisibleEditors.Add( EditObjectPanelEditors.PositionContainer );
        MyVisibleEditors.Add( EditObjectPanelEditors.DimensionsContainer );
        MyVisibleEditors.Add( EditObjectPanelEditors.CustomizationsContainer );
        MyVisibleEditors.Add( EditObjectPanelEditors.m_ObjectCenterX );
        MyVisibleEditors.Add( EditObjectPanelEditors.m_ObjectCenterY );
        MyVisibleEditors.Add( EditObjectPanelEditors.m_ObjectCenterZ );
        MyVisibleEditors.Add( EditObjectPanelEditors.TextPropertiesContainer );
        MyVisibleEditors.Add( EditObjectPanelEditors.m_TextToDisplay );
        MyVisibleEditors.Add( EditObjectPanelEditors.m_FontSize );
        MyVisibleEditors.Add( EditObjectPanelEditors.m_BackgroundText );
        MyVisibleEditors.Add( EditObjectPanelEditors.m_BoldText );
        MyVisibleEditors.Add( EditObjectPanelEditors.m_UnderlineText );
    }

    /// <summary>
    /// Text objects hide the X, Y and Z editors by returning false in all three.
    /// </summary>
    public override bool ShowX()
    {
        return false;
    }

    public override bool ShowY()
    {
        return false;
    }

    public override bool ShowZ()
    {
        return false;
    }

    /// <summary>
    /// Returns the raw stored text, not the HTML-decoded form that ApplySettings displays.
    /// </summary>
    public override string Text()
    {
        return ( Settings as TextSettingsParameter ).TextToDisplay;
    }

    public override float Size()
    {
        return ( Settings as TextSettingsParameter ).Size;
    }

    public override bool Background()
    {
        return ( Settings as TextSettingsParameter ).Background;
    }

    /// <summary>
    /// Converts the stored hex string again on each call.
    /// </summary>
    public override Color BackgroundColor()
    {
        return ColorUtil.ColorFromHex( ( Settings as TextSettingsParameter ).BackgroundColor );
    }

    public override float OutlineThickness()
    {
        return ( Settings as TextSettingsParameter ).OutlineThickness;
    }

    public override Color OutlineColor()
    {
        return ColorUtil.ColorFromHex( ( Settings as TextSettingsParameter ).OutlineColor );
    }

    public override bool Bold()
    {
        return ( Settings as TextSettingsParameter ).Bold;
    }

    public override bool Underline()
    {
        return ( Settings as TextSettingsParameter ).Underline;
    }

    public override void AddExposeToEditorAndLockAxes()
    {
        // Objects on any other layer return before the base call, so they get neither the base
        // behaviour nor the rotation locks.
        if ( ObjectLayer != ObjectLayer.OBSTRUCTION )
            return;

        base.AddExposeToEditorAndLockAxes();
        lockAxes.RotationX = true;
        lockAxes.RotationY = true;
        lockAxes.RotationZ = true;
    }
}
