/*
 * Switches between five tab panels, each with its own button. Awake wires every button to OpenTab
 * and opens the 3DLP tab first, and OnDestroy clears those listeners. OpenTab records the chosen
 * tab, and SetTabActive hides every panel and resets every button shadow to the unselected color.
 * It then shows the chosen panel and highlights its button. All ten panel and button references
 * must be assigned, since every call touches all of them.
 */
using NovaSamples.UIControls;
using UnityEngine;



public class LiftPlanningAppLayout : MonoBehaviour
{
    public enum Tabs
    {
        _3DLP,
        SKETCHPAD,
        JOBSITE_DESIGNER,
        RIGGING_DESIGNER,
        GALRATIX
    }

    /// <summary>
    /// Serialized, so its Inspector value is visible, but Awake overwrites it with _3DLP.
    /// </summary>
    [SerializeField] Tabs ActiveTab;

    [Header("Tab Objects")]
    [SerializeField] GameObject _3DLP;
    [SerializeField] GameObject Sketchpad;
    [SerializeField] GameObject JobsiteDesigner;
    [SerializeField] GameObject RiggingDesigner;
    [SerializeField] GameObject GalraTix;

    [Header("Tab Buttons")]
    [SerializeField] Button _3DLPButton;
    [SerializeField] Button SketchpadButton;
    [SerializeField] Button JobsiteDesignerButton;
    [SerializeField] Button RiggingDesignerButton;
    [SerializeField] Button GalraTixButton;

    [Header("Colors")]
    [SerializeField] Color selectedColor;
    [SerializeField] Color unselectedColor;

    void Awake()
    {
        _3DLPButton.OnClicked.AddListener(delegate { OpenTab(Tabs._3DLP); });
        SketchpadButton.OnClicked.AddListener(delegate { OpenTab(Tabs.SKETCHPAD); });
        JobsiteDesignerButton.OnClicked.AddListener(delegate { OpenTab(Tabs.JOBSITE_DESIGNER); });
        RiggingDesignerButton.OnClicked.AddListener(delegate { OpenTab(Tabs.RIGGING_DESIGNER); });
        GalraTixButton.OnClicked.AddListener(delegate { OpenTab(Tabs.GALRATIX); });

        // Runs after the listeners are added, so the layout starts on a known tab whatever
        // ActiveTab was serialized as.
        OpenTab(Tabs._3DLP);
    }

    void Start()
    {

    }

    void OnDestroy()
    {
        // RemoveAllListeners also drops any listeners other code added to these buttons.
        _3DLPButton.OnClicked.RemoveAllListeners();
        SketchpadButton.OnClicked.RemoveAllListeners();
        JobsiteDesignerButton.OnClicked.RemoveAllListeners();
        RiggingDesignerButton.OnClicked.RemoveAllListeners();
        GalraTixButton.OnClicked.RemoveAllListeners();
    }

    public void OpenTab(Tabs tab)
    {
        // ActiveTab has to be assigned before SetTabActive, because that method picks which button
        // to highlight from ActiveTab rather than from its argument.
        ActiveTab = tab;
        switch (ActiveTab)
        {
            case Tabs._3DLP:
                SetTabActive(_3DLP);
                break;
            case Tabs.SKETCHPAD:
                SetTabActive(Sketchpad);
                break;
            case Tabs.JOBSITE_DESIGNER:
                SetTabActive(JobsiteDesigner);
                break;
            case Tabs.RIGGING_DESIGNER:
                SetTabActive(RiggingDesigner);
                break;
            case Tabs.GALRATIX:
                SetTabActive(GalraTix);
                break;
        }
    }

    void SetTabActive(GameObject tab)
    {
        // Everything is turned off first, so only one panel and one highlighted button remain
        // after the call, even when the same tab is reopened.
        _3DLP.SetActive(false);
        _3DLPButton.GetComponent<Nova.UIBlock2D>().Shadow.Color = unselectedColor;
        Sketchpad.SetActive(false);
        SketchpadButton.GetComponent<Nova.UIBlock2D>().Shadow.Color = unselectedColor;
        JobsiteDesigner.SetActive(false);
        JobsiteDesignerButton.GetComponent<Nova.UIBlock2D>().Shadow.Color = unselectedColor;
        RiggingDesigner.SetActive(false);
        RiggingDesignerButton.GetComponent<Nova.UIBlock2D>().Shadow.Color = unselectedColor;
        GalraTix.SetActive(false);
        GalraTixButton.GetComponent<Nova.UIBlock2D>().Shadow.Color = unselectedColor;

        tab.SetActive(true);

        switch (ActiveTab)
        {
            case Tabs._3DLP:
                _3DLPButton.GetComponent<Nova.UIBlock2D>().Shadow.Color = selectedColor;
                break;
            case Tabs.SKETCHPAD:
                SketchpadButton.GetComponent<Nova.UIBlock2D>().Shadow.Color = selectedColor;
                break;
            case Tabs.JOBSITE_DESIGNER:
                JobsiteDesignerButton.GetComponent<Nova.UIBlock2D>().Shadow.Color = selectedColor;
                break;
            case Tabs.RIGGING_DESIGNER:
                RiggingDesignerButton.GetComponent<Nova.UIBlock2D>().Shadow.Color = selectedColor;
                break;
            case Tabs.GALRATIX:
                GalraTixButton.GetComponent<Nova.UIBlock2D>().Shadow.Color = selectedColor;
                break;
        }
    }

    void SelectActiveTab()
    {
        // Brings the homepage to its lift-planning tab, then reapplies the stored ActiveTab so its
        // panel and button highlight are restored.
        FindObjectOfType<HomepageLayout>().OpenTab(HomepageLayout.Tabs.LIFT_PLANNING);
        OpenTab(ActiveTab);
    }
}
