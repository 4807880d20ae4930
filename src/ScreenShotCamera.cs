/*
 * Marks a camera to be rendered when ScreenShot builds its capture.
 */
using UnityEngine;

public class ScreenShotCamera : MonoBehaviour
{
    public bool useForScreenshot;
}
