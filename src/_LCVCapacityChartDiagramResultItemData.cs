/*
 * Holds TextMeshPro references for one capacity chart row plus boom and jib values. Start calls
 * Init with red and 5, and Init composes a description string.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;


public class _LCVCapacityChartDiagramResultItemData : MonoBehaviour
{
    public TextMeshProUGUI BoomLength;
    public TextMeshProUGUI BoomConfig;
    public TextMeshProUGUI JibLength;
    public TextMeshProUGUI JibOffset;
    public enum BoomConfigs
    { 
        A,
        B
    }
    BoomConfigs boomConfigs;

  
    float boomLength = 20;
    float jibLength = 10;
    float jibOffset = 15;
    private Color btnColor = new Color(0, 0, 1);
    public Image bgImage;


    void Start()
    {
        Init(Color.red, 5f);
    }

    public void Init(Color _btnColor, float _boomLength) 
    {
        btnColor = _btnColor;

        // With the defaults and boomConfigs at its first value A, this gives "20 ft Boom (A),10 ft
        // Jib at 15°".
        string boomText = boomLength + " ft Boom (" + boomConfigs.ToString() + ")," + jibLength + " ft Jib at " + jibOffset +"°";
    }

    void Update()
    {
      
    }

}
