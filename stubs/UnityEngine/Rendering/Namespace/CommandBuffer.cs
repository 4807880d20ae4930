// Stand-in for UnityEngine.Rendering.CommandBuffer (Unity engine): draw commands a camera would run; headless
// nothing is drawn, the calls only check their arguments as the engine does.
using System;

namespace UnityEngine.Rendering
{
    public class CommandBuffer
    {
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex, int shaderPass, MaterialPropertyBlock properties)
        {
            if (mesh == null) throw new ArgumentNullException("mesh");
        }

        public void DrawRenderer(Renderer renderer, Material material)
        {
            if (renderer == null) throw new ArgumentNullException("renderer");
        }
    }
}
