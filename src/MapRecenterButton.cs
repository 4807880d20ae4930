/*
 * Turns a button into an on/off switch for map clicking. Turning it on swaps in the serialized
 * colors, removes the button's click listeners and toggles map clicking on MapObjectLogic. While
 * it is on, Update blocks runtime selection, and the next left mouse press turns the mode off and
 * toggles map clicking back. OnClick is reattached only after that press is released, so the
 * release cannot fire it.
 */
using Battlehub.RTHandles;
using Battlehub.UIControls;
using NovaSamples.UIControls;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using static TalraRix.Utilities.InputUtils;
using Button = NovaSamples.UIControls.Button;

public class MapRecenterButton : MonoBehaviour
{
    [SerializeField] ColorBlock colors;
    ColorBlock defaultColors;
    [SerializeField] bool isOn;
    [SerializeField] Button button;
    RuntimeSelectionComponent runtimeSelectionComponent;

    void Start()
    {
        button = GetComponent<Button>();

        // Start runs after OnEnable, so these defaults are read from the button before any click
        // can swap its colors.
        defaultColors = new ColorBlock
        {
            normalColor = button.BackgroundColor,
            highlightedColor = button.HoveredColor,
            pressedColor = button.PressedColor,
        };

        if(TryGetComponent(out UIMenuStyle menuStyle))
        {
            Destroy(menuStyle);
        }
    }

    void OnEnable()
    {
        runtimeSelectionComponent = FindFirstObjectByType<RuntimeSelectionComponent>();
        button = GetComponent<Button>();
        button.Clicked += OnClick;
    }

    private void OnDisable()
    {
        // Removes every click listener on the button, not only OnClick.
        button.RemoveAllClickListeners();
    }

    void OnClick()
    {
        if (isOn)
        {
            button.BackgroundColor = defaultColors.normalColor;
            button.HoveredColor = defaultColors.highlightedColor;
            button.PressedColor = defaultColors.pressedColor;
            
            isOn = false;
        }
        else
        {
            button.BackgroundColor = colors.normalColor;
            button.HoveredColor = colors.highlightedColor;
            button.PressedColor = colors.pressedColor;
            isOn = true;
            // With the listeners gone, the press that later turns the mode off in Update is not
            // also handled as a button click.
            button.RemoveAllClickListeners();
            FindObjectOfType<MapObjectLogic>()?.ToggleMapClicking();
        }
    }

    void Update()
    {
        // Written every frame, so selection stays blocked for exactly as long as the mode is on.
        runtimeSelectionComponent.CanSelect = !isOn;

        if (!isOn)
        {
            return;
        }
        else if(GetMouseButtonDown(0))
        {
            button.BackgroundColor = defaultColors.normalColor;
            button.HoveredColor = defaultColors.highlightedColor;
            button.PressedColor = defaultColors.pressedColor;
            isOn = false;

            StartCoroutine(DelayAddListener());

            FindObjectOfType<MapObjectLogic>()?.ToggleMapClicking();
            return;
        }
    }

    IEnumerator DelayAddListener()
    {
        yield return new WaitUntil(() =>
        {
            return Input.GetMouseButtonUp(0);
        });

        button.Clicked += OnClick;
    }
}
