/*
 * Each frame, casts a ray from the mouse into the scene and shows the hit position as X, Y and Z
 * labels, turning the X and Z labels red while the shown value is negative.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MouseCoordinateTracker : MonoBehaviour
{
    public Camera cam;
    private Vector3 gameMousePosition;
    public TextMeshProUGUI coordTextX;
    public TextMeshProUGUI coordTextY;
    public TextMeshProUGUI coordTextZ;

    private Color defaultColorX;
    private Color defaultColorY;
    private Color defaultColorZ;

    #region unity_base
    // Update is called once per frame
    void Update()
    {

        // Fetches the scene camera and skips this frame, so the labels start updating on the frame
        // after a camera is found.
        if (cam == null)
        {
            cam = IXTELIXSceneManager.Instance.SceneCamera;
            return;
        }

        FindWorldPosition();

        // The "0.#" format keeps at most one decimal: 12.34 shows "12.3" and 5.0 shows "5".
        coordTextX.text = "X: " + gameMousePosition.x.ToString("0.#");
        coordTextY.text = "Y: " + gameMousePosition.y.ToString("0.#");
        // Z is shown negated, and SetZColor tests the same negated value.
        coordTextZ.text = "Z: " + (-gameMousePosition.z).ToString("0.#");

        SetXColor();
        SetZColor();
    }
    #endregion
    #region BaseTerrain_Coord_Met
    private void SetXColor()
    {
        // On turning red, the label's previous color is saved for restoring later. At exactly 0
        // neither branch runs, so the color stays as it is: for example, -2.3 turns red, 0 stays
        // red and 1.0 restores the saved color.
        if (gameMousePosition.x < 0)
        {
            if (coordTextX.color != Color.red)
            {
                defaultColorX = coordTextX.color;
                coordTextX.color = Color.red;
                return;
            }
            return;
        }
        if (gameMousePosition.x > 0)
        {
            if (coordTextX.color == Color.red)
            {
                coordTextX.color = defaultColorX;
                return;
            }
            return;
        }
    }
    private void SetYColor()
    {
        if (coordTextY.color != defaultColorY)
        {
            coordTextX.color = defaultColorY;
        }
        return;
    }
    private void SetZColor()
    {
        if (-gameMousePosition.z < 0)
        {
            if (coordTextZ.color != Color.red)
            {
                defaultColorZ = coordTextZ.color;
                coordTextZ.color = Color.red;
                return;
            }
            return;
        }
        if (-gameMousePosition.z > 0)
        {
            if (coordTextZ.color == Color.red)
            {
                coordTextZ.color = defaultColorZ;
                return;
            }
            return;
        }
    }
    public void FindWorldPosition()
    {
        // Collects every hit within 5000 units along the mouse ray.
        RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(Input.mousePosition), 5000f);
        Vector3 highestHitPoint = Vector3.zero;

        for (int i = 0; i < hits.Length; i++)
        {
            // Height comes from colliders on layers 17 or 18; when several match, the last one in
            // array order wins.
            if (hits[i].collider.gameObject.layer == 17 || hits[i].collider.gameObject.layer == 18)
            {
                highestHitPoint.y = hits[i].point.y;
            }
        }
        for (int i = 0; i < hits.Length; i++)
        {
            // X and Z come only from hits on an object named BaseTerrain. If no hit matches, those
            // components stay 0.
            if (hits[i].collider.gameObject.name == "BaseTerrain")
            {
                highestHitPoint.x = hits[i].point.x; // get x and z when hitting the terrain
                highestHitPoint.z = hits[i].point.z;
            }
        }
        // With no hits at all, the position is set to (999, 0, 999) instead of the accumulated
        // point.
        if (hits.Length == 0)
        {
            gameMousePosition = new Vector3(999, 0, 999);
            return;
        }
        gameMousePosition = highestHitPoint.ConvertMetrics(true);
    }
    #endregion
}
