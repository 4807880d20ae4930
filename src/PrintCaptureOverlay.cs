using Nova;
using NovaSamples.UIControls;
using System;
using UnityEngine;

public class PrintCaptureOverlay : MonoBehaviour
{
    [SerializeField] private UIBlock2D overlayBorder = default;
    [SerializeField] private Button takeShotButton = default;
    [SerializeField] private Button cancelButton = default;
    ScreenSpace ScreenSpace;
    float screenRatio;
    float previewAspectRatio;

    [Header("Message Boxes")]
    [SerializeField] UIBlock craneInfo = default;
    [SerializeField] UIBlock preplanningDisclaimer = default;
    [SerializeField] UIBlock gridSize = default;
    [SerializeField] TextBlock gridSizeText = default;

    private void Awake()
    {
        ScreenSpace = GetComponentInParent<ScreenSpace>();

        // Converts screen pixels to Nova reference units; it is set once in Awake, so a later
        // window resize leaves it out of date.
        screenRatio = ScreenSpace.ReferenceResolution.x / Screen.width;

        // Hidden at start; SetSize is what shows it.
        gameObject.SetActive(false);
    }

    public void SetSize(Vector3 size)
    {
        gameObject.SetActive(true);

        // Stored for the caption rules below, so SetSize must run before SetUpMessages.
        previewAspectRatio = size.x / size.y;

        overlayBorder.Size.Value = size * screenRatio;
    }

    public void SetShotButtonAction(Action action)
    {
        // Handlers add up on each call; call RemoveAllButtonListeners between captures to avoid
        // duplicate shots.
        takeShotButton.Clicked += action;
    }

    public void RemoveAllButtonListeners()
    {
        takeShotButton.RemoveAllClickListeners();
        cancelButton.RemoveAllClickListeners();
    }

    public void SetCancelButtonAction(Action action)
    {
        cancelButton.Clicked += action;
    }

    internal void SetUpMessages(PrintCaptureParameter captureParameter)
    {
        //First show the crane information
        craneInfo.gameObject.SetActive(ShowCraneInfo(captureParameter));
        // The width is set even when the box is hidden, so it is already right if a later capture
        // shows it.
        craneInfo.Size.X.Percent = SetCraneInfoWidth(captureParameter);

        //Show preplanning disclaimer
        preplanningDisclaimer.gameObject.SetActive(ShowPreplanningDisclaimer(captureParameter));

        //Show grid size
        gridSize.gameObject.SetActive(ShowGridSize(captureParameter));
        gridSizeText.Text = GetGridText();
    }

    private bool ShowCraneInfo(PrintCaptureParameter parameter)
    {
        // Only one capture out of a multi-capture set shows crane info: the first for one or two
        // captures, the second for three, the third for four.
        if (parameter.currentImageNumber == 1 && parameter.maxImageNumber != 3 && parameter.maxImageNumber != 4)
        {
            return true;
        }
        if (parameter.currentImageNumber == 2 && parameter.maxImageNumber == 3)
        {
            return true;
        }
        if (parameter.currentImageNumber == 3 && parameter.maxImageNumber == 4)
        {
            return true;
        }

        return false;
    }

    private float SetCraneInfoWidth(PrintCaptureParameter parameter)
    {
        // These are fractions of the parent width, doubled when the cell spans two columns; for
        // example 2 * 0.32 gives 0.64.
        float normal = 0.23f;
        float small = 0.32f;

        //Can't know which one will be the widest cell because they depend on aspect ratios.
        //Methods get a bit confuse of central one but it all makes sense anyways.
        if (parameter.maxImageNumber == 1)
        {
            if (previewAspectRatio > 1)
            {
                return normal;
            }
            else
            {
                return small;
            }
        }
        else if (parameter.maxImageNumber == 2)
        {
            // Thresholds are tested from widest down, so their order matters; an aspect ratio of
            // exactly 3 falls to the next check.
            if (previewAspectRatio > 3)
            {
                return normal;
            }
            if (previewAspectRatio > 1.5f)
            {
                return small;
            }
            else if (previewAspectRatio > 0.7f)
            {
                //Two things can be true here
                return 2 * normal;
            }
            else
            {
                return 2 * small;
            }
        }
        else
        {
            if (previewAspectRatio > 1)
            {
                return 2 * small;
            }
            else
            {
                return 2 * normal;
            }
        }
    }

    private bool ShowPreplanningDisclaimer(PrintCaptureParameter parameter)
    {
        //On 1 capture we always show the disclaimer
        if (parameter.maxImageNumber == 1)
        {
            return true;
        }
        //On 2 captures we need to know what order we're taking them so we check the cell's aspect ratio
        else if (parameter.maxImageNumber == 2)
        {
            // An aspect ratio of exactly 1 matches neither test, so a square cell gets no
            // disclaimer.
            if (parameter.currentImageNumber == 2 && previewAspectRatio > 1)
            {
                return true;
            }
            if (parameter.currentImageNumber == 1 && previewAspectRatio < 1)
            {
                return true;
            }
            return false;
        }


        //But if it's 4 captures then in the end we have 4 cells but only the 2 that are wide will have the disclaimer
        if (parameter.maxImageNumber == 4 && parameter.currentImageNumber == 3)
        {
            return true;
        }
        //And if it's 3 it'll be in the second one
        if (parameter.maxImageNumber == 3 && parameter.currentImageNumber == 2)
        {
            return true;
        }

        return false;
    }
    private bool ShowGridSize(PrintCaptureParameter parameter)
    {
        // The grid size appears only on the final capture.
        if (parameter.currentImageNumber == parameter.maxImageNumber)
        {
            return true;
        }

        return false;
    }

    private string GetGridText()
    {
        string s;
        Settings settings = SettingsManager.Instance.CurrentSettings;
        if (settings.Units == (int)Units.METRIC)
        {
            // Uses the raw spacing with a unit label; no conversion happens here.
            s = "Grid Size: " + settings.GridSpacing.ToString("0.00") + " m x " + settings.GridSpacing.ToString("0.00") + " m";
        }
        else
        {
            s = "Grid Size: " + settings.GridSpacing.ToString("0.00") + "' x " + settings.GridSpacing.ToString("0.00") + "'";
        }

        return s;
    }
}
