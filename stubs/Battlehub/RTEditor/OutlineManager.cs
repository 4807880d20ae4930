// Stand-in for Battlehub.RTEditor.OutlineManager (runtime-editor asset): the set of renderers drawn with a selection outline; headless the outline is not drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class OutlineManager : MonoBehaviour
    {
        private readonly List<Renderer> m_renderers = new List<Renderer>();

        public void AddRenderers(Renderer[] renderers)
        {
            foreach (Renderer renderer in renderers)
            {
                if (renderer != null && !m_renderers.Contains(renderer))
                {
                    m_renderers.Add(renderer);
                }
            }
        }

        public void RemoveRenderers(Renderer[] renderers)
        {
            foreach (Renderer renderer in renderers)
            {
                m_renderers.Remove(renderer);
            }
        }

        public void ClearSelections()
        {
            m_renderers.Clear();
        }

        // The renderers of the objects and their children, inactive ones included.
        public List<Renderer> GetRenderers(GameObject[] gameObjects)
        {
            return gameObjects.Where(go => go != null).SelectMany(go => go.GetComponentsInChildren<Renderer>(true)).ToList();
        }
    }
}
