// Stand-in for the runtime-editor asset's selection (Battlehub.RTCommon): holds the selected objects and raises SelectionChanged/SelectionMade.
using System.Linq;
using UnityEngine;

namespace Battlehub.RTCommon
{
    public class RuntimeSelection : IRuntimeSelection
    {
        public event RuntimeSelectionChanged SelectionChanged;
        public event RuntimeSelectionChanged SelectionMade;

        private Object m_activeObject;
        private Object[] m_objects;

        public Object activeObject
        {
            get { return m_activeObject; }
        }

        public GameObject activeGameObject
        {
            get { return m_activeObject as GameObject; }
        }

        // Null while nothing is selected.
        public Object[] objects
        {
            get { return m_objects; }
            set { Select(value != null && value.Length > 0 ? value[0] : null, value); }
        }

        public GameObject[] gameObjects
        {
            get { return m_objects == null ? null : m_objects.OfType<GameObject>().ToArray(); }
        }

        // The active object stays when it is part of the new selection, otherwise the first
        // selected object becomes active. SelectionChanged is raised only when the set changes;
        // SelectionMade on every call, so a repeated click on the same object is seen too.
        public void Select(Object activeObject, Object[] selection)
        {
            Object[] newObjects = selection != null && selection.Length > 0 ? selection.Distinct().ToArray() : null;
            Object newActive = newObjects == null ? null : newObjects.Contains(activeObject) ? activeObject : newObjects[0];

            Object[] oldObjects = m_objects;
            Object[] unselected = oldObjects == null ? new Object[0] : oldObjects.Where(o => newObjects == null || !newObjects.Contains(o)).ToArray();
            bool changed = !SameSet(oldObjects, newObjects) || newActive != m_activeObject;

            m_objects = newObjects;
            m_activeObject = newActive;

            if (changed && SelectionChanged != null)
            {
                SelectionChanged(unselected);
            }
            if (SelectionMade != null)
            {
                SelectionMade(unselected);
            }
        }

        private static bool SameSet(Object[] a, Object[] b)
        {
            int countA = a == null ? 0 : a.Length;
            int countB = b == null ? 0 : b.Length;
            if (countA != countB)
            {
                return false;
            }
            return countA == 0 || a.All(o => b.Contains(o));
        }
    }
}
