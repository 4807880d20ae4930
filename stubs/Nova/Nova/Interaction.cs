// Stand-in for Nova.Interaction (Nova UI asset): raycasts against the UI; headless nothing is drawn, so no ray hits a block.
using UnityEngine;

namespace Nova
{
    public static class Interaction
    {
        public static bool Raycast(Ray ray, out UIBlockHit hit, float maxDistance, int layerMask)
        {
            hit = default(UIBlockHit);
            return false;
        }
    }
}
