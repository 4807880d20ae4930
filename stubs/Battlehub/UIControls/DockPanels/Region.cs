// Stand-in for Battlehub.UIControls.DockPanels.Region (runtime-editor asset): a dock area holding window tabs.
using System.Linq;
using UnityEngine;

namespace Battlehub.UIControls.DockPanels
{
    public class Region : MonoBehaviour
    {
        public bool CanResize = true;

        // The tab showing that window content, or null.
        public static Tab FindTab(Transform content)
        {
            return FindObjectsOfType<Tab>(true).FirstOrDefault(t => t.Content == content);
        }
    }
}
