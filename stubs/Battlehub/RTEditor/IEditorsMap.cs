// Stand-in for Battlehub.RTEditor.IEditorsMap (runtime-editor asset): which inspector prefab edits which type.
using System;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public interface IEditorsMap
    {
        bool IsObjectEditorEnabled(Type type);
        GameObject GetObjectEditor(Type type, bool strict = false);
        GameObject GetMaterialEditor(Shader shader, bool strict = false);
    }
}
