/*
 * Shares materials between untextured single-material renderers under a GameObject, including
 * inactive ones, by matching colour. The first renderer seen with a given colour keeps its
 * material. Later renderers with an equal colour are switched to that material.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GalraTix
{
    public static class MaterialOptimization
    {
        public static void OptimizeMatierals(GameObject gameObject)
        {
            Dictionary<Color, Material> optimizedMaterials = new Dictionary<Color, Material>();

            foreach (var renderer in gameObject.GetComponentsInChildren<MeshRenderer>(true))
            {
                // Only renderers with exactly one material and no main texture are handled, since
                // colour is the only key.
                bool invalidShare = renderer.sharedMaterial == null;
                bool invalidTexture = !invalidShare && renderer.sharedMaterial.mainTexture != null;

                if (renderer.sharedMaterials.Length > 1 || invalidShare || invalidTexture) { continue; }

                Material material;

                // The key is the exact colour value. Shader and other material properties are not
                // compared.
                if (optimizedMaterials.TryGetValue(renderer.sharedMaterial.color, out material))
                {
                    renderer.sharedMaterial = material;
                }
                else
                {
                    optimizedMaterials.Add(renderer.sharedMaterial.color, renderer.sharedMaterial);
                }
            }
        }
    }
}
