namespace Battlehub.RTEditor
{
    /// <summary>
    /// The program's text field, bound like the runtime editor's StringEditor.
    /// </summary>
    public class StringCustomEditor : StringEditor
    {
    }
}
