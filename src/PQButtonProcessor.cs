/*
 * Input processor that passes a button value through only from the joystick that matches
 * joystickID and gives 0 for every other device.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Events;
using System;

public class PQButtonProcessor : InputProcessor<float>
{
    public int joystickID;

    [RuntimeInitializeOnLoadMethod]
    static void Initialize()
    {
        // Register processor at runtime.
        // You don't have to do this statically like this.
        InputSystem.RegisterProcessor<PQButtonProcessor>();
    }

    /// <summary>
    /// The device name with PQCJoystick removed must equal the suffix: for joystickID 1 that is the
    /// empty string, and for 3 it is 2. A null control also gives 0.
    /// </summary>
    public override float Process(float value, InputControl control)
    {
        float deviceNumber = (float)this.joystickID - 1;
        string nameSuffix = deviceNumber == 0 ? "" : deviceNumber.ToString();
        string partialName = "PQCJoystick";

        if (control != null)
        {
            if (control.device.name.Replace(partialName, "") != nameSuffix)
            {
                return 0f;
            }
        }
        else
        {
            return 0f;
        }
        return value;
    }
}
