// Stand-in for Battlehub.RTCommon.ExposeToEditor (runtime-editor asset): marks an object as editable, with the editing flags and the transform/deletion events.
using System;
using UnityEngine;

namespace Battlehub.RTCommon
{
    public class ExposeToEditor : MonoBehaviour
    {
        public static event Action<ExposeToEditor> _TransformChanged;
        public static event Action<ExposeToEditor> _MarkAsDestroyedChanged;

        public bool AddColliders = true;
        public bool CanTransform = true;
        public bool CanInspect = true;
        public bool CanDuplicate = true;
        public bool CanDelete = true;
        public bool CanRename = true;
        public bool CanCreatePrefab = true;
        public bool ShowSelectionGizmo = true;

        private bool m_markAsDestroyed;
        // The editor's delete marks the object instead of destroying it, so the deletion can be undone.
        public bool MarkAsDestroyed
        {
            get { return m_markAsDestroyed; }
            set
            {
                if (m_markAsDestroyed != value)
                {
                    m_markAsDestroyed = value;
                    if (_MarkAsDestroyedChanged != null)
                    {
                        _MarkAsDestroyedChanged(this);
                    }
                }
            }
        }

        private Vector3 m_position;
        private Quaternion m_rotation;
        private Vector3 m_scale;

        private void Awake()
        {
            Remember();
        }

        // A change of the transform since the last frame, by a handle or by code, is reported once.
        private void Update()
        {
            Transform t = transform;
            if (t.position != m_position || t.rotation != m_rotation || t.localScale != m_scale)
            {
                Remember();
                if (_TransformChanged != null)
                {
                    _TransformChanged(this);
                }
            }
        }

        private void Remember()
        {
            m_position = transform.position;
            m_rotation = transform.rotation;
            m_scale = transform.localScale;
        }
    }
}
