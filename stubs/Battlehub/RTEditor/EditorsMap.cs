// Stand-in for the runtime-editor asset's editors map (Battlehub.RTEditor): the inspector prefabs come with the scenes, which are not written, so no type has one.
using System;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class EditorsMap : IEditorsMap
    {
        public bool IsObjectEditorEnabled(Type type)
        {
            return false;
        }

        public GameObject GetObjectEditor(Type type, bool strict = false)
        {
            return null;
        }

        public GameObject GetMaterialEditor(Shader shader, bool strict = false)
        {
            return null;
        }
    }
}
