// Stand-in for the runtime-editor asset's input service (Battlehub.RTCommon): the program only holds it.
namespace Battlehub.RTCommon
{
    public class RuntimeInput : IInput
    {
    }
}
