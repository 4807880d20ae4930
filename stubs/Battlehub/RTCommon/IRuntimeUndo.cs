// Stand-in for Battlehub.RTCommon.IRuntimeUndo (runtime-editor asset): the editor's undo records.
using System;
using UnityEngine;

namespace Battlehub.RTCommon
{
    public interface IRuntimeUndo
    {
        event Action UndoCompleted;
        event Action RedoCompleted;

        void BeginRecord();
        void EndRecord();
        void BeginRecordTransform(Transform target, Transform parent);
        void EndRecordTransform(Transform target, Transform parent);
        void AddComponent(ExposeToEditor obj, Type type);
    }
}
