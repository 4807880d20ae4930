// Stand-in for Battlehub.RTCommon.IInput (runtime-editor asset): the editor's input source; headless, nothing reads it.
namespace Battlehub.RTCommon
{
    public interface IInput
    {
    }
}
