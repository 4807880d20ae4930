using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Text and background references for one load-chart result row, filled in by other code.
/// </summary>
public class _LCVLoadChartResultItemData : MonoBehaviour
{
    public TextMeshProUGUI BoomLength;
    public TextMeshProUGUI BoomConfiguration;
    public TextMeshProUGUI BoomAngle;
    public TextMeshProUGUI JibLength;
    public TextMeshProUGUI JibOffset;
    public TextMeshProUGUI TipHeight;
    public TextMeshProUGUI LiftRadius;
    public TextMeshProUGUI Capacity;
    public Image bgImage;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
