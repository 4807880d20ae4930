// Stand-in for the runtime-editor asset's undo (Battlehub.RTCommon): records transform values and added components in groups, and undoes/redoes them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battlehub.RTCommon
{
    public class RuntimeUndo : IRuntimeUndo
    {
        public event Action UndoCompleted;
        public event Action RedoCompleted;

        private struct TransformState
        {
            public Transform Parent;
            public Vector3 LocalPosition;
            public Quaternion LocalRotation;
            public Vector3 LocalScale;

            public TransformState(Transform t, Transform parent)
            {
                Parent = parent;
                LocalPosition = t.localPosition;
                LocalRotation = t.localRotation;
                LocalScale = t.localScale;
            }

            public void Apply(Transform t)
            {
                if (t == null)
                {
                    return;
                }
                if (t.parent != Parent)
                {
                    t.SetParent(Parent, false);
                }
                t.localPosition = LocalPosition;
                t.localRotation = LocalRotation;
                t.localScale = LocalScale;
            }
        }

        private class Record
        {
            public readonly List<Action> Undo = new List<Action>();
            public readonly List<Action> Redo = new List<Action>();
        }

        private readonly Stack<Record> m_undoStack = new Stack<Record>();
        private readonly Stack<Record> m_redoStack = new Stack<Record>();
        private readonly Dictionary<Transform, TransformState> m_pending = new Dictionary<Transform, TransformState>();
        private Record m_current;
        private int m_depth;

        // Set when a record holding changes is closed; the editor reads it as its dirty flag.
        public bool HasChanges { get; set; }

        public void BeginRecord()
        {
            if (m_depth == 0)
            {
                m_current = new Record();
            }
            m_depth++;
        }

        public void EndRecord()
        {
            if (m_depth == 0)
            {
                return;
            }
            m_depth--;
            if (m_depth == 0)
            {
                if (m_current.Undo.Count > 0)
                {
                    m_undoStack.Push(m_current);
                    m_redoStack.Clear();
                    HasChanges = true;
                }
                m_current = null;
            }
        }

        public void BeginRecordTransform(Transform target, Transform parent)
        {
            if (target != null)
            {
                m_pending[target] = new TransformState(target, parent);
            }
        }

        // Pairs with the BeginRecordTransform of the same target; a target that was not begun is ignored.
        public void EndRecordTransform(Transform target, Transform parent)
        {
            TransformState before;
            if (target == null || !m_pending.TryGetValue(target, out before))
            {
                return;
            }
            m_pending.Remove(target);
            TransformState after = new TransformState(target, parent);
            AddToRecord(() => before.Apply(target), () => after.Apply(target));
        }

        public void AddComponent(ExposeToEditor obj, Type type)
        {
            if (obj == null || type == null)
            {
                return;
            }
            GameObject go = obj.gameObject;
            Component component = go.AddComponent(type);
            AddToRecord(
                () => { if (component != null) UnityEngine.Object.Destroy(component); },
                () => { component = go.AddComponent(type); });
        }

        public void Undo()
        {
            if (m_undoStack.Count == 0)
            {
                return;
            }
            Record record = m_undoStack.Pop();
            for (int i = record.Undo.Count - 1; i >= 0; i--)
            {
                record.Undo[i]();
            }
            m_redoStack.Push(record);
            if (UndoCompleted != null)
            {
                UndoCompleted();
            }
        }

        public void Redo()
        {
            if (m_redoStack.Count == 0)
            {
                return;
            }
            Record record = m_redoStack.Pop();
            for (int i = 0; i < record.Redo.Count; i++)
            {
                record.Redo[i]();
            }
            m_undoStack.Push(record);
            if (RedoCompleted != null)
            {
                RedoCompleted();
            }
        }

        // A change made outside BeginRecord/EndRecord is a record of its own.
        private void AddToRecord(Action undo, Action redo)
        {
            bool own = m_current == null;
            if (own)
            {
                BeginRecord();
            }
            m_current.Undo.Add(undo);
            m_current.Redo.Add(redo);
            if (own)
            {
                EndRecord();
            }
        }
    }
}
