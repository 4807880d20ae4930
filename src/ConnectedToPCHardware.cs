/*
 * Shows an on-screen list of every input device the Input System currently knows; each frame where
 * Utilities.DebugHardware() returns true toggles it on or off, and OnGUI draws one label per
 * device.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class ConnectedToPCHardware : MonoBehaviour
{
    bool showHardwareList;
   
    void Update()
    {
        //connect PC hardware
       
         if (Utilities.DebugHardware())
        {
            showHardwareList = !showHardwareList;
        }
    }
    GUIStyle myStyle = new GUIStyle();
    void OnGUI()
    {
        
        if (showHardwareList)
        {
            myStyle.fontSize = 25;
            myStyle.normal.textColor = Color.white;
            GUI.Box(new Rect(50, 50, 500, 500), "");
            GUI.Label(new Rect(80, 50, 180, 20), "Hardware Devices", myStyle);
            // Rows start 25 px below the title and step 35 px, so the third device sits at y
            // 65+95=160.
            int ypos = 25;
            foreach (var device in InputSystem.devices)
            { 
                string name = device.shortDisplayName + ": " +device.name;
                GUI.Label(new Rect(60, 65 +ypos, 180, 20), name, myStyle);
                ypos += 35;
            }
        }
    }
}
