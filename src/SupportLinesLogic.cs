/*
 * Builds rope lines between two sheave points whose positions are local to two level objects,
 * found in the jobsite by the parent name plus "_L" plus the level. ApplySettings destroys any
 * existing lines, resolves both level transforms, converts the sheave coordinates to meters, then
 * CreateWires makes one or more SupportLine instances according to PartsOfLine. Each SupportLine
 * turns its local ends into world points, shifts them to the top or bottom edge of each sheave if
 * asked, and stretches a cylinder prefab between them. The component registers with the jobsite
 * while enabled and recomputes all line ends on Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SupportLinesLogic : BasicObjectLogic
{
    private static GameObject mSupportLinePrefab;
    private SupportLinesParameter mSupportParam;
    private Transform mLevel1;
    private Transform mLevel2;
    private Vector3 mSheave1VecPos;
    private Vector3 mSheave2VecPos;
    private Material mLineMaterial;
    public List<SupportLine> mLines;

    /// <summary>
    /// One rope segment: its end points, its tangent mode, the cylinder that draws it, and empty
    /// marker objects at both ends.
    /// </summary>
    [Serializable]
    public class SupportLine
    {
        private GameObject mParent;
        private GameObject mCylinderLine;
        public GameObject startPointObj;
        public GameObject endPointObj;
        private float mLineSize;
        private Vector3 mStartPos;
        private Vector3 mEndPos;
        /// <summary>
        /// 1 puts both ends on the top of the sheaves, -1 on the bottom, and 0 leaves them at the
        /// sheave centers.
        /// </summary>
        private int mSheaveTangent;
        private Vector3 mTransformedStartPos;
        private Vector3 mTransformedEndPos;
        private bool mStart;
        private Color mLineColor;
        private Transform mStartParent;
        private Transform mEndParent;
        private SupportLinesParameter mParameters;
        private GameObject ropeParent;

        /// <summary>
        /// Builds no geometry; UpdateEnds must be called to create and place the cylinder.
        /// </summary>
        public SupportLine(GameObject parent, Vector3 aStartPos, Vector3 aEndPos, int aSheaveTangent, Transform aStartParent, Transform aEndParent, SupportLinesParameter aParams)
        {
            mParent = parent;
            mStartPos = aStartPos;
            mEndPos = aEndPos;
            mSheaveTangent = aSheaveTangent;
            mStartParent = aStartParent;
            mEndParent = aEndParent;
            mParameters = aParams;
            mLineColor = ColorUtil.ColorFromHex(mParameters.strColor);
        }

        public void UpdateEnds()
        {
            PositionSupportLine();
        }

        public void Destroy()
        {
            UnityEngine.Object.Destroy(mCylinderLine);
            mParameters = null;
            mStartParent = null;
            mEndParent = null;
            mCylinderLine = null;
        }

        private void PositionSupportLine()
        {
            Vector3 startPos = mStartPos;
            Vector3 endPos = mEndPos;
            Vector3 startTangentOffset;
            startTangentOffset = new Vector3();
            Vector3 endTangentOffset;
            endTangentOffset = new Vector3();
            if (mSheaveTangent != 0)
                MoveToTangent(ref startTangentOffset, ref endTangentOffset, mSheaveTangent == 1, mSheaveTangent == 1);
            // The start point is local to the first level and the end point to the second, so each
            // end follows its own level.
            Vector3 position1 = mStartParent.TransformPoint(startPos);
            Vector3 position2 = mEndParent.TransformPoint(endPos);
            mTransformedStartPos = position1 + startTangentOffset;
            mTransformedEndPos = position2 + endTangentOffset;
            // The diameter is twice the line radius in meters, but never less than 0.09; a radius
            // of 0.02 m gives 0.04, which is raised to 0.09.
            mLineSize = mParameters.LineRadius.ToMeters() * 2f;
            mLineSize = mLineSize < 0.09f ? 0.09f : mLineSize;
            UpdateCylinderBetweenPoints();
            mCylinderLine.GetComponent<Renderer>().material.color = mLineColor;
            mCylinderLine.GetComponent<Renderer>().material.SetColor("_ReflectColor", mLineColor);
        }

        /// <summary>
        /// Places the cylinder at the midpoint, with Y scale at half the length; ends 4 m apart
        /// give a Y scale of 2. The cylinder is created on first use, and later calls only move it
        /// and the end markers.
        /// </summary>
        public void UpdateCylinderBetweenPoints(bool bFromLoad = false, float amount = 0.0f)
        {
            Vector3 vector3 = mTransformedStartPos - mTransformedEndPos;
            Vector3 local_scale = new Vector3(mLineSize, vector3.magnitude / 2.0f, mLineSize);
            Vector3 position = mTransformedEndPos + vector3 / 2.0f;
            if (mCylinderLine == null)
                NormalSetup(position);
            else
            {
                mCylinderLine.transform.position = position;
                mCylinderLine.transform.rotation = Quaternion.identity;
                startPointObj.transform.position = mTransformedStartPos;
                endPointObj.transform.position = mTransformedEndPos;
            }
            // Aligns the cylinder's length axis with the end-to-start direction, after the
            // rotation reset above.
            mCylinderLine.transform.up = vector3;
            mCylinderLine.transform.localScale = local_scale;
        }

        private void NormalSetup(Vector3 position)
        {
            mCylinderLine = UnityEngine.Object.Instantiate(Resources.Load("CylinderLine"), position, Quaternion.identity, mParent.transform) as GameObject;
            mCylinderLine.name = mParent.name + "_line";
            startPointObj = new GameObject("startPoint");
            startPointObj.transform.parent = mParent.transform;
            startPointObj.transform.position = mTransformedStartPos;
            endPointObj = new GameObject("endPoint");
            endPointObj.transform.parent = mParent.transform;
            endPointObj.transform.position = mTransformedEndPos;
        }

        /// <summary>
        /// Finds the line's pitch, its elevation above the XZ plane, and its heading in the XZ
        /// plane from the two sheave centers. The tangent point lies at pitch ±90 degrees, at a
        /// distance of sheave radius minus line radius from the center. For a level line along +X,
        /// pitch is 0 and a top offset is straight up by that distance. Only the start heading adds
        /// the Rotation setting.
        /// </summary>
        private void MoveToTangent(ref Vector3 aStartPos, ref Vector3 aEndPos, bool aTop1, bool aTop2)
        {
            Vector3 from = mStartParent.TransformPoint(mParameters.X1.ToMeters(), mParameters.Y1.ToMeters(), -mParameters.Z1.ToMeters());
            Vector3 to = mEndParent.TransformPoint(mParameters.X2.ToMeters(), mParameters.Y2.ToMeters(), -mParameters.Z2.ToMeters());
            float angle1 = 57.29578f * Mathf.Atan2(to.y - from.y, Mathf.Sqrt(Mathf.Pow(to.x - from.x, 2f) + Mathf.Pow(to.z - from.z, 2f)));
            float angle2 = 57.29578f * Mathf.Atan2(to.z - from.z, to.x - from.x);
            float pitchDegrees = Mathf.Repeat(angle1, 360f);
            float headingRadians = Mathf.Repeat(angle2, 360f) * ((float)Math.PI / 180f);
            float startTangentAngle = 0.01745329f * Mathf.Repeat(aTop1 ? pitchDegrees + 90f : pitchDegrees - 90f, 360f);
            float endTangentAngle = 0.01745329f * Mathf.Repeat(aTop2 ? pitchDegrees + 90f : pitchDegrees - 90f, 360f);
            float startHeadingRadians = 0.01745329f * Mathf.Repeat(headingRadians * 57.29578f + mParameters.Rotation, 360f);
            if (!mStart)
                mStart = true;
            // A sheave radius of zero leaves that end's offset at zero.
            if (mParameters.Sheave1Radius != 0.0)
            {
                aStartPos.x = ((mParameters.Sheave1Radius - mParameters.LineRadius) * Mathf.Cos(startTangentAngle) * Mathf.Cos(startHeadingRadians)).ToMeters();
                aStartPos.y = ((mParameters.Sheave1Radius - mParameters.LineRadius) * Mathf.Sin(startTangentAngle)).ToMeters();
                aStartPos.z = ((mParameters.Sheave1Radius - mParameters.LineRadius) * Mathf.Cos(startTangentAngle) * Mathf.Sin(startHeadingRadians)).ToMeters();
            }
            if (mParameters.Sheave2Radius == 0.0)
                return;
            aEndPos.x = ((mParameters.Sheave2Radius - mParameters.LineRadius) * Mathf.Cos(endTangentAngle) * Mathf.Cos(headingRadians)).ToMeters();
            aEndPos.y = ((mParameters.Sheave2Radius - mParameters.LineRadius) * Mathf.Sin(endTangentAngle)).ToMeters();
            aEndPos.z = ((mParameters.Sheave2Radius - mParameters.LineRadius) * Mathf.Cos(endTangentAngle) * Mathf.Sin(headingRadians)).ToMeters();
        }

        public Vector3 StartPosition
        {
            get => mTransformedStartPos;
        }

        public Vector3 EndPosition
        {
            get => mTransformedEndPos;
        }

        public Color LineColor
        {
            get => mLineColor;
        }

        public Vector3 GetPosition0()
        {
            return mTransformedStartPos;
        }

        public Vector3 GetPosition1()
        {
            return mTransformedEndPos;
        }

        public void SetPosition1(Vector3 newPos)
        {
            mTransformedEndPos = newPos;
        }

        public Collider GetCollider()
        {
            return mCylinderLine.GetComponent<Collider>();
        }
    }

    /// <summary>
    /// Parses the Level2 string; int.Parse throws on text that is not a number.
    /// </summary>
    public int GetLevel()
    {
        return int.Parse(mSupportParam.Level2);
    }

    protected override void ApplySettings()
    {
        base.ApplySettings();
        // Old cylinders are destroyed before the list is rebuilt, so reapplying settings does not
        // pile up lines.
        if (mLines != null && mLines.Count > 0)
        {
            mLines.ForEach((Action<SupportLine>)(line => line.Destroy()));
            mLines.Clear();
        }
        mLines = new List<SupportLine>();
        mSupportParam = mParam as SupportLinesParameter;
        mLevel1 = Jobsite.Instance.FindGameObjectInJobSite(mSupportParam.Parent + "_L" + mSupportParam.Level1).transform;
        mLevel2 = Jobsite.Instance.FindGameObjectInJobSite(mSupportParam.Parent + "_L" + mSupportParam.Level2).transform;
        // The Z sign is flipped and values are turned into meters; these stay local to the level
        // transforms.
        mSheave1VecPos = new Vector3(mSupportParam.X1, mSupportParam.Y1, -mSupportParam.Z1).ToMeters();
        mSheave2VecPos = new Vector3(mSupportParam.X2, mSupportParam.Y2, -mSupportParam.Z2).ToMeters();
        CreateWires();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Jobsite.Instance.RegisterSupportLine(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Jobsite.Instance.UnregisterSupportLine(this);
    }

    private void CreateWires()
    {
        Vector3 aStartPos1 = mSheave1VecPos;
        Vector3 aEndPos1 = mSheave2VecPos;
        int num1 = 1;
        // 1 gives one top line; 2 gives a top line and a bottom line on the same centers; -2 gives
        // two lines with no tangent offset, at minus and plus half the sheave width in Z; above 2
        // spreads lines across the width; any other value makes nothing.
        if (mSupportParam.PartsOfLine == 1)
        {
            CreateSupportLine(aStartPos1, aEndPos1, mSupportParam.ID.ToString() + "_" + num1.ToString(), true, true);
        }
        else if (mSupportParam.PartsOfLine == 2)
        {
            CreateSupportLine(aStartPos1, aEndPos1, mSupportParam.ID.ToString() + "_" + num1.ToString(), true, true);
            CreateSupportLine(aStartPos1, aEndPos1, mSupportParam.ID.ToString() + "_" + num1.ToString(), false, true);
        }
        else if (mSupportParam.PartsOfLine == -2)
        {
            Vector3 aEndPos2 = aEndPos1;
            Vector3 aStartPos2 = aStartPos1;
            // The lines start half a width to one side, then move a full width, which puts them
            // half a width to the other side.
            aStartPos2.z -= mSupportParam.Sheave1Width.ToMeters() / 2f;
            aEndPos2.z -= mSupportParam.Sheave2Width.ToMeters() / 2f;
            CreateSupportLine(aStartPos2, aEndPos2, mSupportParam.ID.ToString() + "_" + num1.ToString(), false, false);
            aStartPos2.z += mSupportParam.Sheave1Width.ToMeters();
            aEndPos2.z += mSupportParam.Sheave2Width.ToMeters();
            CreateSupportLine(aStartPos2, aEndPos2, mSupportParam.ID.ToString() + "_" + num1.ToString(), false, false);
        }
        else
        {
            if (mSupportParam.PartsOfLine <= 2)
                return;
            // ceil(n/2) evenly spaced positions, each getting a top line and, while (index+1)*2 <=
            // n, a bottom line; n=5 gives 3 positions and lines top+bottom, top+bottom, top, five
            // in all. Since n>2 gives at least 2 positions, the spacing divisor is never zero.
            int positionCount = Mathf.CeilToInt((float)mSupportParam.PartsOfLine / 2f);
            float meters1 = ((float)((double)mSupportParam.Sheave1Width / (double)(positionCount - 1))).ToMeters();
            float meters2 = ((float)((double)mSupportParam.Sheave2Width / (double)(positionCount - 1))).ToMeters();
            aStartPos1.z -= mSupportParam.Sheave1Width.ToMeters() / 2f;
            aEndPos1.z -= mSupportParam.Sheave2Width.ToMeters() / 2f;
            
            for (int index = 0; index < positionCount; ++index)
            {
                Vector3 aStartPos2 = aStartPos1;
                Vector3 aEndPos2 = aEndPos1;
                aStartPos2.z += (float)index * meters1;
                aEndPos2.z += (float)index * meters2;
                CreateSupportLine(aStartPos2, aEndPos2, mSupportParam.ID.ToString() + "_" + num1.ToString(), true, true);
                if ((index + 1) * 2 <= mSupportParam.PartsOfLine)
                    CreateSupportLine(aStartPos2, aEndPos2, mSupportParam.ID.ToString() + "_" + num1.ToString(), false, true);
            }
        }
    }

    private void CreateSupportLine(
      Vector3 aStartPos,
      Vector3 aEndPos,
      string aID,
      bool aTop,
      bool aTangentOffset)
    {
        GameObject aParent = new GameObject();
        // A tangent offset with top maps to 1, a tangent offset without top to -1, and no tangent
        // offset to 0.
        int sheaveTangent = aTangentOffset & aTop ? 1 : (aTangentOffset && !aTop ? -1 : 0);
        aParent.name = aID;
        aParent.transform.SetParent(this.transform);
        SupportLine supportLine = new SupportLine(aParent, aStartPos, aEndPos, sheaveTangent, mLevel1, mLevel2, mSupportParam);
        supportLine.UpdateEnds();
        mLines.Add(supportLine);
    }

    private GameObject FindObject(string aName)
    {
        // Returns the first active GameObject in the scene with exactly this name, or null when
        // none matches.
        return Array.Find<GameObject>(FindObjectsOfType(typeof(GameObject)) as GameObject[], (Predicate<GameObject>)(obj => obj.name.Equals(aName)));
    }

    protected override void Start()
    {
        base.Start();
        // Support lines cannot be selected; all ends are recomputed from the current level
        // transforms.
        mIsSelectable = false;
        UpdateAllLineEnds();
    }

    public void UpdateAllLineEnds()
    {
        // Does nothing before ApplySettings has created the list.
        if (mLines == null)
            return;
        foreach (SupportLine mLine in mLines)
            mLine.UpdateEnds();
    }

    public List<SupportLine> Lines
    {
        get => mLines;
    }
}
