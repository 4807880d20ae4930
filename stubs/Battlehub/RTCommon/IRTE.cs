// Stand-in for Battlehub.RTCommon.IRTE (runtime-editor asset): the runtime editor's services as the program reaches them.
namespace Battlehub.RTCommon
{
    public interface IRTE
    {
        bool IsOpened { get; }
        bool IsDirty { get; set; }

        IRuntimeSelection Selection { get; }
        IRuntimeUndo Undo { get; }
        RuntimeTools Tools { get; }
        IRuntimeObjects Object { get; }
        IInput Input { get; }
        IDragDrop DragDrop { get; }

        RuntimeWindow GetWindow(RuntimeWindowType windowType);
    }
}
