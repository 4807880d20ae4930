/*
 * Sets up a box-shaped scene object from a BoxSettingsParameter: it sizes and rotates the
 * transform from those settings and can bend the mesh by moving groups of vertices by per-edge
 * offsets. ApplySettings casts the shared Settings into boxSettings, which SetSize and SetAngle
 * then read, so that cast must happen before either runs. SetAngle ends by calling
 * ApplyBoxOffsets, so each angle update also reapplies the offsets to the mesh. RefreshEditorList
 * picks which edit panel controls are shown for the box.
 */
using UnityEngine;

public class BoxObjectLogic : BasicObjectLogic
{
    protected Vector3 mOriginalSize;

    protected BoxSettingsParameter boxSettings;

    protected override void ApplySettings ( )
    {
        // Settings must hold a BoxSettingsParameter, because a direct cast throws on any other
        // type.
        boxSettings = ( BoxSettingsParameter ) Settings;
        if ( boxSettings.ID == 74 )
        {
            Debug.Log ( "74" );
        }

        base.ApplySettings ( );

        ApplyImage ( boxSettings.ImageURL , boxSettings.ImageOnSides );
        
        // This runs after the base settings and the image, so a glass box ends with the
        // see-through shader and white at 0.4 alpha, replacing whatever color was set earlier.
        if ( boxSettings.IsGlass )
        {
            Color t_NewColor = new Color(1f,1f,1f,0.4f);
            GetComponent<Renderer>().material.shader = Shader.Find ( "TDLP/LitAlpha" );
            GetComponent<Renderer>().material.color = t_NewColor;
        }
    }

    protected void ApplyBoxOffsets ( BoxSettingsParameter aBoxParam )
    {
        // Offsets are divided by the current scale so that they keep their size once the scaled
        // mesh is drawn. For example, with an x scale of 2, an x offset of 0.5 becomes 0.25 before
        // ToMeters. Zero axes become a tiny value to avoid dividing by zero.
        Vector3 t_ParentScale = transform.localScale;
        if(t_ParentScale.x == 0) { t_ParentScale.x = 0.0000001f; }
        if(t_ParentScale.y == 0) { t_ParentScale.y = 0.0000001f; }
        if(t_ParentScale.z == 0) { t_ParentScale.z = 0.0000001f; }
        // In Unity, reading .mesh gives this renderer its own mesh instance, so these edits leave
        // the shared mesh asset untouched.
        Mesh t_Mesh = GetComponent<MeshFilter> ( ).mesh;
        VertexList t_VertexList = new VertexList ( t_Mesh.vertices );
        // Each MoveAllBy result is ORed in, so the flag turns true if any of the thirteen vertex
        // groups reports a move. Because |= does not short-circuit, all thirteen moves still run.
        bool t_ValuesAreInserted = false;

        //Get all of the positions and move them
        t_ValuesAreInserted |= t_VertexList.GetTop ( ).MoveAllBy ( aBoxParam.TopOffset.ToRawVector3 ( true ).DivideValuesBy ( t_ParentScale ).ToMeters ( ) );
        t_ValuesAreInserted |= t_VertexList.GetTopFront ( ).MoveAllBy ( aBoxParam.FrontTopOffset.ToRawVector3 ( true ).DivideValuesBy ( t_ParentScale ).ToMeters ( ) );
        t_ValuesAreInserted |= t_VertexList.GetTopBack ( ).MoveAllBy ( aBoxParam.BackTopOffset.ToRawVector3 ( true ).DivideValuesBy ( t_ParentScale ).ToMeters ( ) );
        t_ValuesAreInserted |= t_VertexList.GetTopLeft ( ).MoveAllBy ( aBoxParam.TopLeftOffset.ToRawVector3 ( true ).DivideValuesBy ( t_ParentScale ).ToMeters ( ) );
        t_ValuesAreInserted |= t_VertexList.GetTopRight ( ).MoveAllBy ( aBoxParam.TopRightOffset.ToRawVector3 ( true ).DivideValuesBy ( t_ParentScale ).ToMeters ( ) );
        t_ValuesAreInserted |= t_VertexList.GetBottomBack ( ).MoveAllBy ( aBoxParam.BackBottomOffset.ToRawVector3 ( true ).DivideValuesBy ( t_ParentScale ).ToMeters ( ) );
        t_ValuesAreInserted |= t_VertexList.GetBottomFront ( ).MoveAllBy ( aBoxParam.FrontBottomOffset.ToRawVector3 ( true ).DivideValuesBy ( t_ParentScale ).ToMeters ( ) );
        t_ValuesAreInserted |= t_VertexList.GetBottomLeft ( ).MoveAllBy ( aBoxParam.BottomLeftOffset.ToRawVector3 ( true ).DivideValuesBy ( t_ParentScale ).ToMeters ( ) );
        t_ValuesAreInserted |= t_VertexList.GetBottomRight ( ).MoveAllBy ( aBoxParam.BottomRightOffset.ToRawVector3 ( true ).DivideValuesBy ( t_ParentScale ).ToMeters ( ) );
        t_ValuesAreInserted |= t_VertexList.GetFrontLeft ( ).MoveAllBy ( aBoxParam.FrontLeftOffset.ToRawVector3 ( true ).DivideValuesBy ( t_ParentScale ).ToMeters ( ) );
        t_ValuesAreInserted |= t_VertexList.GetFrontRight ( ).MoveAllBy ( aBoxParam.FrontRightOffset.ToRawVector3 ( true ).DivideValuesBy ( t_ParentScale ).ToMeters ( ) );
        t_ValuesAreInserted |= t_VertexList.GetBackLeft ( ).MoveAllBy ( aBoxParam.BackLeftOffset.ToRawVector3 ( true ).DivideValuesBy ( t_ParentScale ).ToMeters ( ) );
        t_ValuesAreInserted |= t_VertexList.GetBackRight ( ).MoveAllBy ( aBoxParam.BackRightOffset.ToRawVector3 ( true ).DivideValuesBy ( t_ParentScale ).ToMeters ( ) );

        // The mesh is written back only when some move was reported. Bounds and normals are then
        // rebuilt, the scale with any zero axes replaced is stored, and the collider gets the new
        // mesh so collisions match the new shape.
        if ( t_ValuesAreInserted )
        {
            t_Mesh.vertices = t_VertexList.BackToMeshVertices ( );
            t_Mesh.RecalculateBounds ( );
            t_Mesh.RecalculateNormals ( );
            transform.localScale = t_ParentScale;
            ( GetComponent<Collider> ( ) as MeshCollider ).sharedMesh = t_Mesh;
        }
    }

	protected override void SetSize ( )
	{
		// Length maps to x, Depth to y and Width to z, then ToMeters converts the result.
		transform.localScale = new Vector3(boxSettings.Length,boxSettings.Depth,boxSettings.Width).ToMeters();
	}

	protected override void SetAngle ( )
	{
        // RotationX maps to x, Rotation to y and Angle to z.
        transform.localEulerAngles = new Vector3(boxSettings.RotationX, boxSettings.Rotation,boxSettings.Angle);
        ApplyBoxOffsets ( boxSettings );
	}

    public override void RefreshEditorList()
    {
        // The list is cleared first so that repeated refreshes don't add the same entries twice.
        MyVisibleEditors.Clear();
        MyVisibleEditors.Add(EditObjectPanelEditors.DescriptionContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.PositionContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.DimensionsContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.CustomizationsContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.DuplicateContainer);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterX);
        // With a nonzero z rotation the box is tilted, so the center Y control is shown in place
        // of the bottom control.
        if (transform.localEulerAngles.z != 0)
        {
            MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterY);
        }
        else
        {
            MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectBottom);
        }
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterZ);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowX);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowY);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowZ);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectLength);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectWidth);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectHeight);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectRotation);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectAngle);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectColor);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectTransparent);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_Image);
        MyVisibleEditors.Add(EditObjectPanelEditors.uploadImageButton);
    }
}
