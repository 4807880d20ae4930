/*
 * Shows the total length of the slings hanging from the active hook. Init wires the optional
 * refresh button and computes the value once. The text is hidden unless the scene has at least one
 * hook, one load and one sling. The total is the sum of straight-line distances between each
 * sling's start and end snap targets across the hook's SLINGS layers. It is converted to feet when
 * the project is not metric.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Rigging;

public class RiggingInfoPanelManager : MonoBehaviour
{
    public TextMeshProUGUI SlingInfoText;
    public Button RefreshSlingInfoButton;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    

    public void Init()
    {
        if (null != RefreshSlingInfoButton)
        {
            // Each call to Init adds another click listener.
            RefreshSlingInfoButton.onClick.AddListener(OnRefreshClicked);
        }
        GetCurrentHookTotalSlingLength();
    }

    private void OnRefreshClicked()
    {
        GetCurrentHookTotalSlingLength();
    }

    private void GetCurrentHookTotalSlingLength()
    {
        SlingInfoText.enabled = (IXTELIXSingleton<RiggingController>.Instance.HooksInScene.Count > 0) &&
            (IXTELIXSingleton<RiggingController>.Instance.LoadsInScene.Count > 0) &&
            (IXTELIXSingleton<RiggingController>.Instance.SlingsInScene.Count) > 0;
        if (SlingInfoText.enabled)
        {
            // If there is no active hook, or it has no HookLogic, the text stays visible with its
            // previous content.
            if (null != IXTELIXSingleton<RiggingController>.Instance.ActiveHook)
            {
                var hook = IXTELIXSingleton<RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>();
                if (null != hook)
                {
                    float sumSlingLength = 0f;
                    foreach(var rLayer in hook.MyRiggingLayers)
                    {
                        if(rLayer.LayerDescription == BaseLogic.LayerType.SLINGS)
                        {
                            foreach (var sling in rLayer.LayerObjects)
                            {
                                // Each sling adds its straight end-to-end distance to the sum.
                                sumSlingLength += Vector3.Distance((sling as SlingLogic).StartSnapTarget.transform.position, (sling as SlingLogic).EndSnapTarget.transform.position);
                            }
                        }
                    }
                    string distanceUnit = "m";
                    if (!ExtensionMethods.IsMetric)
                    {
                        sumSlingLength = sumSlingLength.ToFeet();
                        distanceUnit = "ft";
                    }
                    // Uses default float formatting, for example "Total Sling Length: 12.5 m".
                    SlingInfoText.text = "Total Sling Length: " + sumSlingLength.ToString() + " " + distanceUnit;
                }
            }
        }
    }
}
