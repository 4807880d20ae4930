// Stand-in for Battlehub.RTEditor.IRuntimEditorExt (runtime-editor asset): helpers on the editor: its scene window's selection component, and adding an object to the edited scene.
using Battlehub.RTCommon;
using Battlehub.RTHandles;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public static class IRuntimEditorExt
    {
        public static IRuntimeSelectionComponent GetScenePivot(this IRTE editor)
        {
            RuntimeWindow scene = editor.GetWindow(RuntimeWindowType.Scene);
            return scene != null ? scene.IOCContainer.Resolve<IRuntimeSelectionComponent>() : null;
        }

        // The object becomes editable and active; it is not selected.
        public static void AddGameObjectToScene(this IRTE editor, GameObject go)
        {
            if (go.GetComponent<ExposeToEditor>() == null)
            {
                go.AddComponent<ExposeToEditor>();
            }
            go.SetActive(true);
        }
    }
}
