/*
 * A reusable popup holding a number editor that edits another editor's increment step. CreateNew
 * returns an existing instance or instantiates one under the canvas and caches its components;
 * callers then chain SetPosition and SetNumberField. While enabled it closes itself on any
 * post-click that lands outside it or on nothing, ignoring right-button releases. Showing it fades
 * the clip mask tint alpha in.
 */
using NovaEditors;
using Nova;
using NovaSamples.UIControls;
using UnityEngine;
using UnityEngine.InputSystem;
using UIBlock = Nova.UIBlock;
using Button = NovaSamples.UIControls.Button;

public class IncrementPopup : PopUpBase
{
    private UIBlock2D toolTipBlock;
    ClipMask clipMask;
    private AnimationHandle toolTipFadeIn;
    private AnimationHandle toolTipFadeOut;
    
    private Camera novaCamera;
    /// <summary>
    /// Resolved lazily from the screen space found in CreateNew, so it is only usable after
    /// CreateNew has set it.
    /// </summary>
    private Camera NovaCamera => novaCamera ?? (novaCamera = screenSpace.TargetCamera);
    private ScreenSpace screenSpace;
    
    private NumberEditor incrementEditor;
    private NumberEditor currentEditor;

    private void OnEnable()
    {
        InputManager.OnPostClick += CheckMouseClick;
    }

    private void OnDisable()
    {
        InputManager.OnPostClick -= CheckMouseClick;
    }

    void CheckMouseClick(UIBlock block)
    {
        // A click that hit no UI block closes the popup, even a right-click, since this check
        // comes first.
        if (block == null)
        {
            Close();
            return;
        }

        if (Mouse.current.rightButton.wasReleasedThisFrame)
        {
            return;
        }
        
        
        // Clicks on the popup itself or any of its children keep it open.
        var result = block.GetComponentInParent<IncrementPopup>();
        if (result)
        {
            return;
        }
        Close();
    }
    
    public static IncrementPopup CreateNew()
    {
        // An existing popup is returned as is, without re-caching its components.
        var existingIncrementPopup = FindFirstObjectByType<IncrementPopup>();
        if (existingIncrementPopup != null)
        {
            return existingIncrementPopup;
        }
        
        
        var popup = Instantiate(Resources.Load<IncrementPopup>("Dialog/IncrementPopup"),
            GetCanvas());

        popup.toolTipBlock = popup.GetComponent<UIBlock2D>();
        popup.screenSpace = FindFirstObjectByType<ScreenSpace>();
        popup.incrementEditor = popup.GetComponentInChildren<NumberEditor>();
        popup.clipMask = popup.GetComponent<ClipMask>();

        return popup;
    }
    
    

    public IncrementPopup SetPosition(Transform parent, Vector2 offset)
    {
        var rectTransform = parent.GetComponent<UIBlock>();
        var parentLocation = NovaCamera.WorldToScreenPoint(parent.position);
        // The parent's screen Y plus the offset is divided by the canvas scale to get canvas
        // units: with a 1920 wide screen and a 960 reference width, screen Y 400 and offset 0 give
        // 400 / 2 = 200. X is fixed.
        toolTipBlock.Position.Y = (parentLocation.y + offset.y) / canvasScale;
        toolTipBlock.Position.X = 355f;
        
        FadeInToolTip();
        return this;
    }

    public IncrementPopup SetNumberField(NumberEditor numberEditor)
    {
        incrementEditor.SetUnitType(numberEditor.Units);
        incrementEditor.SetValue(numberEditor.IncrementValue);
        // Cleared before subscribing, so repeated calls on the reused popup don't leave earlier
        // editors subscribed alongside the new one.
        incrementEditor.RemoveAllListeners(); 
        
        incrementEditor.OnValueChanged += numberEditor.SetIncrement;
        
        return this;
    }

    private struct ToolTipFadeIn: IAnimation
    {
        public ClipMask clipMask;

        public ToolTipFadeIn (ClipMask clipMask)
        {
            this.clipMask = clipMask;
            var startColor = clipMask.Tint;
            startColor.a = 0;
        }
        public void Update(float percentDone)
        {
            var newColor = clipMask.Tint;
            newColor.a = percentDone;
            clipMask.Tint = newColor;
        }
    }
    
    private struct ToolTipFadeOut: IAnimation
    {
        public ClipMask clipMask;

        public ToolTipFadeOut (ClipMask clipMask)
        {
            this.clipMask = clipMask;
            var startColor = clipMask.Tint;
            startColor.a = 1;
        }
        public void Update(float percentDone)
        {
            var newColor = clipMask.Tint;
            newColor.a = 1 - percentDone;
            clipMask.Tint = newColor;
        }
    }
    
    /// <summary>
    /// Completing a running fade-in first keeps the two animations from writing the tint at the
    /// same time.
    /// </summary>
    private void FadeOutToolTip()
    {
        if (toolTipFadeIn != null)
        {
            toolTipFadeIn.Complete();
        }
        
        toolTipFadeOut = new ToolTipFadeOut(clipMask).Run(.1f);
    }

    private void FadeInToolTip()
    {
        if (toolTipFadeOut != null)
        {
            toolTipFadeOut.Complete();
        }
        
        toolTipFadeIn = new ToolTipFadeIn(clipMask).Run(.1f);
    }

    /// <summary>
    /// Ratio of the actual screen width to the reference width, used to convert screen Y into
    /// canvas units.
    /// </summary>
    private float canvasScale => Screen.width / screenSpace.ReferenceResolution.x;

}
