/*
 * Keeps the window it finds by title at the top-left of the screen through Win32 SetWindowPos, on
 * Awake and again every frame.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class PCBuildManager : MonoBehaviour
{
    //position management
    [DllImport("user32.dll")] static extern bool SetWindowPos(nint hwnd, int hWndInsertAfter, int x, int Y, int cx, int cy, int wFlags);

    //build window finder        [name of your build window]
    [DllImport("user32.dll")] public static extern nint FindWindow(string className, string windowName);

    public static void SetPosition(int x, int y, int resX = 0, int resY = 0)
    {
        // A null class name lets FindWindow match by title alone; the flag argument is 1 when both
        // sizes are 0 and 0 when either size is given.
        SetWindowPos(FindWindow(null, "3DLP"), -1, x, y, resX, resY, resX == 0 && resY == 0 ? 1 : 0);
    }

    private void Awake()
    {
        SetPosition(0, 0);
    }

    private void Update()
    {
        // Repeats every frame, so the window is moved back to (0,0) whenever it is moved.
        SetPosition(0, 0);
    }
}
