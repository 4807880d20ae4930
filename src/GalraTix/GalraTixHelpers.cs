using TMPro;
using UnityEngine;

namespace GalraTix
{
    public static class GalraTixHelpers
    {
        public static Vector3 RemoveY(this Vector3 vector, bool normalized = true)
        {
            vector.y = 0;
            // Normalising by default returns a direction; a vector that was purely along the
            // removed axis becomes zero.
            return normalized == true ? vector.normalized : vector;
        } //RemoveY

        public static Vector3 RemoveX(this Vector3 vector, bool normalized = true)
        {
            vector.x = 0;
            return normalized == true ? vector.normalized : vector;
        } //RemoveX

        public static Vector3 RemoveZ(this Vector3 vector, bool normalized = true)
        {
            vector.z = 0;
            return normalized == true ? vector.normalized : vector;
        } //RemoveZ

        /// <summary>
        /// Sets joystick labels with associated jX where X is the number on the controller.
        /// </summary>
        /// <param name="slot">The slot number (1-6), 0 if left empty. Left side of the controller 1-3 from bttom left to top left. Right side 4, 5, and 6 from top right to bottom right.</param>
        /// <param name="countOnLeft">The number of joyticks on the left. Will either be 1, 2, or 3. Variations will change the labels.</param>
        /// <param name="countOnRight">The number of joysticks on the right. Will either be 1, 2, or 3. Variations will change the labels.</param>
        /// <param name="joystick">The joystick number of the VR controller. 0 for unassigned and 1 or 2 where 2 is outside of 1 when there are two joysticks on the side.</param>
        /// <returns>The text ebfore ':' is the positional description; to add the joystick number on the VR controller, the text concatenated after ':' does that.</returns>
        public static string SetJoystickLabel(VRJoystickSlot slot, int countOnLeft, int countOnRight, VRJoystick joystick = VRJoystick.NONE)
        {
            if (slot == VRJoystickSlot.NONE)
            {
                return string.Empty;
            }

            // Relies on the left slots being ordered before Right1 in VRJoystickSlot.
            bool isLeft = slot < VRJoystickSlot.Right1;
            // Maps slots to 1–3 per side: remainder 0 stands for the third slot, so a slot value
            // of 6 gives 3.
            int number = ((int)slot % 3);
            number = number == 0 ? 3 : number;
            int maxOnSide = isLeft ? countOnLeft : countOnRight;

            string result = GetJoystickDescriptionText(isLeft, number, maxOnSide);

            if (joystick != VRJoystick.NONE)
            {
                // The description ends with ':', so the joystick tag follows directly, e.g. "Left
                // Inside:J1".
                result += $"J{(int)joystick}";
            }

            return result;
        } //SetJoystickLabel

        static string GetJoystickDescriptionText(bool isLeft, int number, int maxOnSide)
        {
            string result = isLeft ? "Left" : "Right";

            if (maxOnSide == 1)
            {
                result += ":";
            }
            else if (maxOnSide == 2 && number == 1)
            {
                result += " Inside:";
            }
            else if (maxOnSide == 2 && number == 2)
            {
                result += " Outside:";
            }
            else if (maxOnSide == 3 && number == 1)
            {
                result += " Inside:";
            }
            else if (maxOnSide == 3 && number == 2)
            {
                result += " Middle:";
            }
            else if (maxOnSide == 3 && number == 3)
            {
                result += " Outside:";
            }
            else
            {
                // Counts or positions outside the expected combinations fall back to a plain side
                // name.
                result += ": ";
            }

            return result;
        } //GetJoystickDescriptionText
    } //GalraTixHelpers
} //GalraTix
