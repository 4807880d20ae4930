// Stand-in for UnityEngine.SceneManagement.Scene (Unity engine core): a handle to a scene the SceneManager built.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene : IEquatable<Scene>
    {
        int m_Handle;

        internal Scene(int handle) { m_Handle = handle; }

        public int handle { get { return m_Handle; } }

        SceneManager.SceneData Data { get { return SceneManager.FindData(m_Handle); } }

        public bool IsValid() { return Data != null; }
        public string name { get { SceneManager.SceneData d = Data; return d != null ? d.name : null; } }
        public string path { get { SceneManager.SceneData d = Data; return d != null ? d.path : null; } }
        public int buildIndex { get { SceneManager.SceneData d = Data; return d != null ? d.buildIndex : -1; } }
        public bool isLoaded { get { SceneManager.SceneData d = Data; return d != null && d.isLoaded; } }
        public bool isDirty { get { return false; } }
        public int rootCount { get { SceneManager.SceneData d = Data; return d != null ? d.roots.Count : 0; } }

        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            GetRootGameObjects(list);
            return list.ToArray();
        }

        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            SceneManager.SceneData d = Data;
            // An unloaded or invalid scene gives an empty list here; Unity throws an
            // ArgumentException.
            if (d == null || !d.isLoaded) return;
            rootGameObjects.AddRange(d.roots);
        }

        public static bool operator ==(Scene lhs, Scene rhs) { return lhs.m_Handle == rhs.m_Handle; }
        public static bool operator !=(Scene lhs, Scene rhs) { return lhs.m_Handle != rhs.m_Handle; }
        public override bool Equals(object other) { return other is Scene s && s.m_Handle == m_Handle; }
        public bool Equals(Scene other) { return other.m_Handle == m_Handle; }
        public override int GetHashCode() { return m_Handle; }
    }
}
