// Stand-in for Battlehub.RTEditor.IRuntimeEditor (runtime-editor asset): the editor with its asset saving.
using System;
using Battlehub.RTCommon;

namespace Battlehub.RTEditor
{
    public interface IRuntimeEditor : IRTE
    {
        void SaveAssets(UnityEngine.Object[] assets, Action<bool> callback);
    }
}
