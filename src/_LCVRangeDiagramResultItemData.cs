/*
 * Holds the caption text fields and the background image for one range-diagram result item, along
 * with boom length, boom configuration, jib length and jib offset values. Start calls Init, which
 * stores the colour and builds a caption such as "20 ft Boom (A),10 ft Jib at 15°" from the stored
 * fields.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class _LCVRangeDiagramResultItemData : MonoBehaviour
{
    public enum BoomConfigs
    {
        A,
        B
    }

    [Header("Captions")]
    public TextMeshProUGUI BoomLength;
    public TextMeshProUGUI BoomConfig;

    public TextMeshProUGUI JibLength;
    public TextMeshProUGUI JibOffset;

    [Header("Background")]
    public Image bgImage;

    float boomLength = 20.0f;

    BoomConfigs boomConfigs = BoomConfigs.A;

    float jibLength = 10.0f;

    float jibOffset = 15.0f;

    Color btnColor = Color.blue;

    private void Start()
    {
        Init(Color.red, 5.0f);
    }

    public void Init(Color _btnColor, float _boomLength)
    {
        btnColor = _btnColor;

        string buttonCaption = boomLength.ToString() + " ft Boom (" + boomConfigs.ToString() +
            ")," + jibLength.ToString() + " ft Jib at " + jibOffset.ToString() + "°";
    }

    private void Update()
    {

    }
}
