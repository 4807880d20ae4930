/*
 * Classifies the camera's heading into a facing direction from its local yaw and its up/down tilt
 * from its local pitch, using fixed angle bands.
 */
using UnityEngine;

public class CameraDirection : MonoBehaviour
{
    public enum Direction 
    { 
                                    FACE_FRONT = 0,
                                    FACE_BACK = 1,
                                    FACE_LEFT = 2,
                                    FACE_RIGHT = 3,
                                    FACE_BOTTOM_UP = 4,
                                    FACE_TOP_DOWN = 5,
                                    FACE_NUETRAL = 6,

    }


    public float GetCameraY() { return GetTrueAngle(transform.localEulerAngles.y); }

    public float GetTrueAngle(float angle)
    {
        // Maps a negative angle in (-180, 0) to its positive equivalent, for example -90 becomes
        // 180 + (180 - 90) = 270. Other values pass through unchanged.
        if (angle < 0 && angle > -180)
            angle = 180 + (180 - Mathf.Abs(angle));
        return angle;
    }

    public Direction GetFacing()
    {
        float y = transform.localEulerAngles.y;
        y = GetTrueAngle(y);
        // The bands leave gaps that fall through to neutral: for example, y = 90 is front, y = 145
        // is neutral and y = 10 is right.
        if (y > 55 && y < 135) { return Direction.FACE_FRONT; }
        if (y > 235 && y < 300) { return Direction.FACE_BACK; }
        if (y >= 155 && y <= 200) { return Direction.FACE_LEFT; }
        if (y >= 340 || y <= 35) { return Direction.FACE_RIGHT; }
        return Direction.FACE_NUETRAL;
    }

    public Direction GetUpDownFacing()
    {
        // DeltaAngle brings the pitch into (-180, 180], so 300 becomes -60 (bottom up), 85 stays
        // top down and 350 becomes -10 (neutral).
        float x = Mathf.DeltaAngle(0f, transform.localEulerAngles.x);

        if (x > 80) { return Direction.FACE_TOP_DOWN; }
        if (x < -45) { return Direction.FACE_BOTTOM_UP; }
        return Direction.FACE_NUETRAL;
    }
}
