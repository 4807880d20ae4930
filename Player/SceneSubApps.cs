// The Sketchpad's and the Jobsite Designer's scenes (_Sketchpad, _JobsiteDesigner): loaded beside the 3DLP scene when
// that sub-app is the active one, holding the sub-app's own managers: the scene manager that sets the sub-app's view
// up once its scene is in, and (Sketchpad) the jobsite info side panel and the drawing tool.
using Nova;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        public const string Sketchpad = "_Sketchpad";
        public const string JobsiteDesigner = "_JobsiteDesigner";

        /// <summary>The scene of the active sub-app, loaded beside the 3DLP scene as it starts.</summary>
        static void LoadSubAppScene()
        {
            switch (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp)
            {
                case SubApps.Sketchpad:
                    SceneManager.LoadScene(Sketchpad, LoadSceneMode.Additive);
                    break;
                case SubApps.JobsiteDesigner:
                    SceneManager.LoadScene(JobsiteDesigner, LoadSceneMode.Additive);
                    break;
            }
        }

        static void BuildSketchpad()
        {
            GameObject manager = Root("SketchpadSceneManager");
            Own.Set(manager.AddComponent<Sketchpad.SketchpadSceneManager>(), "SketchPadSectionSideMenuPrefab", SideMenuPrefab("SketchpadSideMenu"));

            GameObject info = Root("SketchpadJobsiteInfo");
            Sketchpad.JobsiteInfoPanel panel = info.AddComponent<Sketchpad.JobsiteInfoPanel>();
            Own.Set(panel, "loadDetails", Child(info, "LoadDetails").AddComponent<Button>());
            Own.Set(panel, "clearDetails", Child(info, "ClearDetails").AddComponent<Button>());
            Own.Set(panel, "loadWeight", Child(info, "LoadWeight").AddComponent<TextMeshProUGUI>());
            Own.Set(panel, "loadY", Child(info, "LoadY").AddComponent<TextMeshProUGUI>());

            GameObject draw = Root("DrawManager");
            draw.AddComponent<NovaEditors.DrawManager>().jobsite = Object.FindObjectOfType<Jobsite>().transform;

            Activate(manager, info, draw);
        }

        static void BuildJobsiteDesigner()
        {
            GameObject manager = Root("JDSceneManager");
            Own.Set(manager.AddComponent<JobsiteDesigner.JDSceneManager>(), "JDSectionSideMenuPrefab", SideMenuPrefab("JobsiteDesignerSideMenu"));
            Activate(manager);
        }

        // A sub-app's section of the side menu (its art is the menu's own): a blank block.
        static GameObject SideMenuPrefab(string name)
        {
            GameObject menu = EngineHost.CreatePrefab(name);
            menu.AddComponent<UIBlock2D>();
            return menu;
        }
    }
}
