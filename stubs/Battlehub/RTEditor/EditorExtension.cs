// Stand-in for Battlehub.RTEditor.EditorExtension (runtime-editor asset): a script that adds to the editor; told when it starts whether the editor exists, else when one is created, and when it closes.
using Battlehub.RTCommon;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class EditorExtension : MonoBehaviour
    {
        private RuntimeEditor m_editor;

        private void Start()
        {
            RuntimeEditor editor = IOC.Resolve<IRuntimeEditor>() as RuntimeEditor;
            if (editor != null)
            {
                Hook(editor);
                OnEditorExist();
            }
            else
            {
                RuntimeEditor.Created += OnCreated;
            }
        }

        private void OnCreated(RuntimeEditor editor)
        {
            RuntimeEditor.Created -= OnCreated;
            Hook(editor);
            OnEditorCreated(editor);
        }

        private void Hook(RuntimeEditor editor)
        {
            m_editor = editor;
            m_editor.Closed += OnClosed;
        }

        private void OnClosed()
        {
            OnEditorClosed();
        }

        protected virtual void OnEditorExist()
        {
        }

        protected virtual void OnEditorCreated(object obj)
        {
        }

        protected virtual void OnEditorClosed()
        {
        }

        protected virtual void OnDestroy()
        {
            RuntimeEditor.Created -= OnCreated;
            if (m_editor != null)
            {
                m_editor.Closed -= OnClosed;
            }
        }
    }
}
