// Stand-in for Battlehub.RTEditor.ColorEditor (runtime-editor asset): binds a color member; headless there is no picker, SetValue writes the color.
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class ColorEditor : PropertyEditor<Color>
    {
        protected override void SetInputField(Color value)
        {
        }
    }
}
