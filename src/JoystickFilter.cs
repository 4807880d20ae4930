/*
 * Input interaction that reacts only to one numbered joystick device, reporting the stick as
 * performed while it moves and canceled once it comes back to rest.
 */
using UnityEngine;
using UnityEngine.InputSystem;


public class JoystickFilter : IInputInteraction
{
    public int joystickID;
    bool lastFrameMoving;
    [RuntimeInitializeOnLoadMethod]
    static void Initialize()
    {
        // Register an interaction at runtime
        // You don't have to do this statically like this.
        InputSystem.RegisterInteraction<JoystickFilter>();
    }
    /// <summary>
    /// A joystickID of 1 expects the device PQCJoystick, 2 expects PQCJoystick1, and so on.
    /// Movement counts above a squared magnitude of 0.0009, which is a length of 0.03, and Canceled
    /// is sent only on the first still frame after movement.
    /// </summary>
    public void Process(ref InputInteractionContext context)
    {
        float deviceNumber = (float)this.joystickID - 1;
        string nameSuffix = deviceNumber == 0 ? "" : deviceNumber.ToString();
        string partialName = "PQCJoystick";
        if (!string.Equals(context.control.device.name, partialName + nameSuffix))
        {
            return;
        }
        if (context.ReadValue<Vector2>().sqrMagnitude > 0.0009f)
        {
            context.PerformedAndStayPerformed();
            lastFrameMoving = true;
        }
        else if (lastFrameMoving)
        {
            context.Canceled();
            lastFrameMoving = false;
        }
    }
    public void Reset()
    {
    }
}
