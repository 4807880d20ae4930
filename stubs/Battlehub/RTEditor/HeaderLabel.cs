// Stand-in for Battlehub.RTEditor.HeaderLabel (runtime-editor asset): a row that shows only its label.
namespace Battlehub.RTEditor
{
    public class HeaderLabel : PropertyEditor
    {
    }
}
