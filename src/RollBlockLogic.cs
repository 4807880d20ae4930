/*
 * Builds an assembly from a parts-of-line count: for more than one part it creates pulley blocks
 * between two side plates, and otherwise it shows the headacheBallContainer instead. Each sling
 * guide is drawn as a cable with a LineRenderer. ChangePartsOfLineCount and Init run one fixed
 * sequence: zero the parent's rotation, move the plates and stretch the pins, instantiate the
 * block prefabs, collect each block's guide points into SlingGuideList, then turn the parent 90
 * degrees and redraw. RollBlockSlingGuides and SlingGuideList are shared state that creation
 * appends to and UpdatePartsOfLine reads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RollBlockLogic : MonoBehaviour
{
    /// <summary>
    /// Number of block prefabs to create; ChangePartsOfLineCount sets it to half the parts count,
    /// rounded up, when the count is above 1.
    /// </summary>
    public int RollBlockCount = 1;
    public int PartsOfLine = 1;
    public GameObject rollblockContainer;
    public GameObject headacheBallContainer;
    public GameObject SnapSphere;
    public Transform[] PinTransforms;
    public GameObject PositivePlate;
    public GameObject NegativePlate;
    public GameObject RollBlockPrefab;

    public List<GameObject> RollBlockSlingGuides = new List<GameObject>();

    Vector3 CurrHookAngle;

    /// <summary>
    /// One entry per sling guide, kept so UpdatePartsOfLine can redraw without searching the
    /// hierarchy again.
    /// </summary>
    private readonly List<SlingAroundBlockInfo> SlingGuideList = new List<SlingAroundBlockInfo>();
    struct SlingAroundBlockInfo
    {
        /// <summary>
        /// Child transforms of the guide, without the guide itself, in hierarchy order; each index
        /// is also the LineRenderer point index.
        /// </summary>
        public List<Transform> LRTs;
        public LineRenderer LRC;
    }

    public bool isRollBlock;
    /// <summary>
    /// Only assigned when the parts count is above 1, so it keeps its previous value otherwise.
    /// </summary>
    public bool isOdd;

    private void SetPinSizes(float scaleIn)
    {
        if(PinTransforms == default || PinTransforms.Length == 0)
        {
            return;
        }

        foreach(var pin in PinTransforms)
        {
            // Keeps x and z and changes only the Y scale of each pin.
            var scale = new Vector3(pin.localScale.x, scaleIn, pin.localScale.z);
            pin.localScale = scale;
        }
    }

    private void SetPlatePositions(Vector3 positivePos, Vector3 negativePos)
    {
		if (null == NegativePlate || null == PositivePlate)
		{
			return;
        }

		PositivePlate.transform.localPosition = new Vector3(positivePos.x, positivePos.y, positivePos.z);
        NegativePlate.transform.localPosition = new Vector3(negativePos.x, negativePos.y, negativePos.z);

	}

    /// <summary>
    /// With no argument this zeroes the parent's rotation so the layout is built unrotated. With
    /// true it turns the parent 90 degrees about Y and redraws, because the guide points have
    /// moved. It needs transform.parent to be set.
    /// </summary>
    private void SetHookAngle(bool toDefault = false)
    {
        if (!toDefault)
        {
            transform.parent.localEulerAngles = Vector3.zero;
        }
        else
        {
            transform.parent.localEulerAngles = new Vector3(0, 90, 0);
            UpdatePartsOfLine();
        }
    }

    private void CreatePartsOfLine(int partsOfLineCount)
    {
        // Reads the plate positions that AdjustPlatesAndPins has just set, so it must run after
        // that method.
        var plateDistance = Vector3.Distance(PositivePlate.transform.localPosition, NegativePlate.transform.localPosition);

        // Both branches give the same value: the plate gap minus 0.1, split evenly by the block
        // count.
        var pulleyOffset = partsOfLineCount % 2 == 0 ? ((plateDistance - 0.1f) / partsOfLineCount) : ((plateDistance-0.1f) / partsOfLineCount);
        var newpos = 0f;

        for(var i = 0; i < partsOfLineCount; i++)
        {
            var go = Instantiate(RollBlockPrefab);
            go.transform.parent = gameObject.transform;
            // Blocks spread out from the centre in turn. Trace: i=0 gives 0, i=1 gives -offset,
            // i=2 gives +offset, i=3 gives -2×offset, i=4 gives +2×offset.
            var dretval = i % 2 == 0 ? pulleyOffset * newpos : pulleyOffset * -newpos;

            // newpos rises only after even indices, so each pair of blocks shares one distance
            // from the centre.
            if(i % 2  == 0 || i == 0)
            {
                newpos++;
            }

            go.transform.localPosition = new Vector3(dretval, 0, 0);
            // The first child of each prefab instance is its sling guide, added in creation order.
            RollBlockSlingGuides.Add(go.transform.GetChild(0).gameObject);
        }

        rollblockContainer.SetActive(isRollBlock);
        headacheBallContainer.SetActive(!isRollBlock);
    }

    private void AdjustPlatesAndPins(int partsOfLineCount)
    {
        var norm = PositivePlate.transform.localPosition;
        var norm2 = NegativePlate.transform.localPosition;

        var init_pin_scale = 0.04304673f;
		
		// Pin height grows with the block count. Example: 3 blocks gives 0.04304673 × 5 ≈ 0.215.
		SetPinSizes(init_pin_scale * (partsOfLineCount + 2));

        // Each plate moves 0.044 outward for every block after the first. Example: 3 blocks gives
        // plates at 0.219 and -0.164.
        var plateOffset = 0.044f * (partsOfLineCount - 1);
        SetPlatePositions(new Vector3(0.131f + plateOffset, norm.y, norm.z), new Vector3(-0.076f - plateOffset, norm2.y, norm2.z));
    }

    private void GenerateSlings()
    {
        if (RollBlockSlingGuides!= default && RollBlockSlingGuides.Count > 0)
        {
            var count = 0;
            foreach (var slingGuide in RollBlockSlingGuides)
            {
                var slingAroundBlockInfo = new SlingAroundBlockInfo();
                slingAroundBlockInfo.LRC = slingGuide.GetComponent<LineRenderer>();

                var TempLRTs = slingGuide.transform.GetComponentsInChildren<Transform>().ToList();
                // GetComponentsInChildren returns the guide's own transform first, so removing
                // index 0 leaves only its children.
                TempLRTs.Remove(TempLRTs[0]);

                slingAroundBlockInfo.LRTs = TempLRTs.ToList(); 

                SlingGuideList.Add(slingAroundBlockInfo);

                count++;
            }

            if (SlingGuideList.Count > 0)
            {
                for (int i = 0; i < SlingGuideList.Count; i++)
                {
                    SlingGuideList[i].LRC.positionCount = SlingGuideList[i].LRTs.Count;
                    new LineRendererUtil().SetWidth(SlingGuideList[i].LRC, 0.05f);
                    new LineRendererUtil().SetColor(SlingGuideList[i].LRC, Color.black);

                    // The material array is replaced with "CableMat" from Resources only when the
                    // renderer has exactly one material.
                    if (SlingGuideList[i].LRC.materials.Length == 1)
                    {
                        Material[] Mats = new Material[SlingGuideList[i].LRC.materials.Length];
                        Material rMat = Resources.Load("CableMat", typeof(Material)) as Material;
                        for(int j = 0; j < Mats.Length; j++)
                        {
                            Mats[j] = rMat;
                        }

                        SlingGuideList[i].LRC.materials = Mats;
                    }

                   
                        // All points are first collapsed onto the container, then point 1 is
                        // raised 2 units, which draws a vertical line. This needs at least two
                        // child points.
                        if (!isRollBlock)
                        {
                            for(int j = 0; j < SlingGuideList[i].LRTs.Count; j++) {
                                SlingGuideList[i].LRTs[j].GetComponent<MeshRenderer>().enabled = false;
                                SlingGuideList[i].LRTs[j].GetComponent<SphereCollider>().enabled = false;
                                SlingGuideList[i].LRC.SetPosition(j,headacheBallContainer.transform.position);
                            }

                            var pos = headacheBallContainer.transform.position;
                            SlingGuideList[i].LRC.SetPosition(1, new Vector3(pos.x,pos.y + 2,pos.z));
                            new LineRendererUtil().SetWidth(SlingGuideList[i].LRC, 0.1f);
                        }
                        else
                        {
                        for (int j = 0; j < SlingGuideList[i].LRTs.Count; j++)
                            {
                                SlingGuideList[i].LRTs[j].GetComponent<MeshRenderer>().enabled = false;
                                SlingGuideList[i].LRTs[j].GetComponent<SphereCollider>().enabled = false;
                                SlingGuideList[i].LRC.SetPosition(j, SlingGuideList[i].LRTs[j].position);
                            }

                            new LineRendererUtil().SetWidth(SlingGuideList[i].LRC, 0.05f);
                        }

                }
            }
        }
    }

    public void UpdatePartsOfLine()
    {
        // Does nothing until GenerateSlings has filled the list.
        if(SlingGuideList.Count > 0)
        {
            if (isRollBlock)
            {
                for (int i = 0; i < SlingGuideList.Count; i++)
                {
                    for (int j = 0; j < SlingGuideList[i].LRTs.Count; j++)
                    {
                        SlingGuideList[i].LRC.SetPosition(j, SlingGuideList[i].LRTs[j].position);
                    }
                }

                // With an odd count, points 8 and above on the last guide are moved onto point 7.
                // This folds away the rest of that cable. Example: 5 parts gives 3 blocks, and
                // only the third block is folded.
                if (isOdd)
                {
                    for (int i = 8; i < SlingGuideList[SlingGuideList.Count - 1].LRTs.Count; i++)
                    {
                        SlingGuideList[SlingGuideList.Count - 1].LRC.SetPosition(i, SlingGuideList[SlingGuideList.Count - 1].LRTs[7].position);
                    }
                }
            }
            else
            {
                for (int i = 0; i < SlingGuideList.Count; i++)
                {
                    for (int j = 0; j < SlingGuideList[i].LRTs.Count; j++)
                    {
                        SlingGuideList[i].LRTs[j].GetComponent<MeshRenderer>().enabled = false;
                        SlingGuideList[i].LRTs[j].GetComponent<SphereCollider>().enabled = false;
                        SlingGuideList[i].LRC.SetPosition(j, headacheBallContainer.transform.position);
                    }

                    var pos = headacheBallContainer.transform.position;
                    SlingGuideList[i].LRC.SetPosition(1, new Vector3(pos.x, pos.y + 2, pos.z));
                }
            }
        }
    }

    /// <summary>
    /// Logs the object's name and does nothing else.
    /// </summary>
    void OnTransformChanged()
    {
        Debug.Log("OnTransformChanged " + name);
    }

    public void ChangePartsOfLineCount(int count)
    {
        // Clears the old blocks and both lists, because creation only appends.
        Utilities.DestroyChildren(gameObject);
        RollBlockSlingGuides.Clear();
        SlingGuideList.Clear();
        PartsOfLine = count;

        if (count > 1)
        {
            isOdd = count % 2 != 0;
            // Examples: 4 gives 2 blocks with isOdd false; 5 gives 3 blocks with isOdd true; 1
            // keeps count 1 and selects the container path.
            count = (count / 2) + (isOdd ? 1 : 0);
            isRollBlock = true;
        }
        else
        {
            isRollBlock = false;
        }

        RollBlockCount = count;

        // Layout happens with the parent unrotated, and the final rotation comes last so that its
        // redraw reads the settled world positions.
        SetHookAngle();
        AdjustPlatesAndPins(RollBlockCount);
        CreatePartsOfLine(RollBlockCount);
        GenerateSlings();
        SetHookAngle(true);
    }

    /// <summary>
    /// Uses RollBlockCount, isRollBlock and isOdd as they stand, and does not clear either list
    /// before appending.
    /// </summary>
    public void Init()
    {
        SetHookAngle();
        AdjustPlatesAndPins(RollBlockCount);
        CreatePartsOfLine(RollBlockCount);
        GenerateSlings();
        SetHookAngle(true);
    }
}
