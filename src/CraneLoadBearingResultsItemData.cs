/*
 * Holds seven TextMeshPro text references for crane load-bearing result values as public fields
 * for other code or the Inspector to fill. Start and Update are empty.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CraneLoadBearingResultsItemData : MonoBehaviour
{
    public TextMeshProUGUI Bearing1;
    public TextMeshProUGUI SwingAngleData;
    public TextMeshProUGUI Bearing2;
    public TextMeshProUGUI TrackBearingLengthTop;
    public TextMeshProUGUI TrackBearingLengthBottom;
    public TextMeshProUGUI Bearing3;
    public TextMeshProUGUI Bearing4;
    // Start is called before the first frame update
    void Start()
    {

    }

    private void Update()
    {

    }

}
