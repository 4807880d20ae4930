using System.Linq;
using System.Reflection;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTHandles;
using Battlehub.RTMeasurement;
using Battlehub.RTMeasurement.ViewModels;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests.SmallParts
{
    public class MeasurementTests
    {
        // The runtime editor opens with its scene window; then the scene's measurement objects wake on another root.
        static IRTE OpenEditor(System.Action<GameObject> addMeasurement)
        {
            new GameObject("RuntimeEditor").AddComponent<RuntimeEditor>();
            EngineHost.Frame();
            GameObject root = new GameObject("Measurement");
            root.SetActive(false);
            addMeasurement(root);
            root.SetActive(true);
            EngineHost.Frame();
            return IOC.Resolve<IRTE>();
        }

        // A 2 x 1 x 3 m box turned 30 degrees about y, editable by the handles.
        static GameObject Box()
        {
            GameObject box = GameObject.CreatePrimitive(PrimitiveType.Cube);
            box.transform.position = new Vector3(1f, 0.5f, 4f);
            box.transform.rotation = Quaternion.Euler(0f, 30f, 0f);
            box.transform.localScale = new Vector3(2f, 1f, 3f);
            box.AddComponent<ExposeToEditor>();
            return box;
        }

        // The selection's size is measured in the scale handle's frame (the box's own rotation), so the turned box
        // reads as its own 2 x 1 x 3, in metres or, with imperial settings, in feet and inches.
        [Fact]
        public void DimensionsViewModel_gives_the_selected_box_in_metres_and_feet_inches()
        {
            EngineHost.Reset();
            DimensionsViewModel model = null;
            IRTE editor = OpenEditor(root => model = root.AddComponent<DimensionsViewModel>());
            GameObject box = Box();
            editor.Tools.Current = RuntimeTool.Scale;

            editor.Selection.Select(box, new Object[] { box });

            Assert.Equal("Cube", model.GameObjectName);
            Assert.Equal(2f, model.Width, 3);
            Assert.Equal(1f, model.Height, 3);
            Assert.Equal(3f, model.Length, 3);
            Assert.Equal("W: 2.00 H: 1.00 L: 3.00", model.Dimensions);
            IOC.Resolve<ISettingsComponent>().SystemOfMeasurement = SystemOfMeasurement.Imperial;
            Assert.Equal("W: 6' 7\" H: 3' 3\" L: 9' 10\"", model.Dimensions);

            editor.Selection.Select(null, null);
            Assert.Equal("", model.GameObjectName);
            Assert.Equal("", model.Dimensions);
        }

        // The manager extends the scene window: with the scale tool and a selection it gives that window a dimensions
        // gizmo, which a scale drag shows with the size labels; the move tool swaps it for a translation gizmo,
        // whose label gives the distance dragged.
        [Fact]
        public void TransformInfoGizmoManager_shows_sizes_on_scale_drag_and_distance_on_move_drag()
        {
            EngineHost.Reset();
            GameObject label = EngineHost.CreatePrefab("MeasureText");
            label.AddComponent<MeshRenderer>();
            TextMeshPro labelText = label.AddComponent<TextMeshPro>();
            IRTE editor = OpenEditor(root =>
            {
                TransformInfoGizmoManager manager = root.AddComponent<TransformInfoGizmoManager>();
                typeof(TransformInfoGizmoManager).GetField("m_textPrefab", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, labelText);
            });
            RuntimeWindow scene = editor.GetWindow(RuntimeWindowType.Scene);
            scene.Camera.transform.position = new Vector3(-6f, 5f, -8f);
            scene.Camera.transform.LookAt(new Vector3(1f, 0.5f, 4f));
            IRuntimeSceneComponent sceneComponent = scene.IOCContainer.Resolve<IRuntimeSceneComponent>();
            GameObject box = Box();

            editor.Tools.Current = RuntimeTool.Scale;
            editor.Selection.Select(box, new Object[] { box });
            DimensionsInfoGizmo dimensions = sceneComponent.GameObject.GetComponentInChildren<DimensionsInfoGizmo>(true);
            Assert.NotNull(dimensions);
            Assert.False(dimensions.gameObject.activeSelf);
            ScaleHandle scale = sceneComponent.ScaleHandle;
            scale.BeforeDrag.Invoke(scale);
            EngineHost.Frame();
            scale.Drag.Invoke(scale);

            string[] sizes = dimensions.GetComponentsInChildren<TextMeshPro>().Select(t => t.text).ToArray();
            Assert.Equal(new[] { "2.00", "1.00", "3.00" }, sizes);
            scale.Drop.Invoke(scale);
            Assert.False(dimensions.gameObject.activeSelf);

            editor.Tools.Current = RuntimeTool.Move;
            EngineHost.Frame();
            Assert.True(dimensions == null);
            TranslationInfoGizmo translation = sceneComponent.GameObject.GetComponentInChildren<TranslationInfoGizmo>(true);
            PositionHandle move = sceneComponent.PositionHandle;
            move.BeforeDrag.Invoke(move);
            EngineHost.Frame();
            box.transform.position += new Vector3(0f, 0f, 2.5f);
            move.Drag.Invoke(move);

            Assert.Equal("2.50", translation.GetComponentInChildren<TextMeshPro>().text.Trim());
        }

        // A new layout makes the scene window anew: the manager lets go of the closed one, so a tool change gives the
        // new window its gizmo and none to the closed one.
        [Fact]
        public void TransformInfoGizmoManager_follows_a_scene_window_made_anew_by_a_layout()
        {
            EngineHost.Reset();
            IRTE editor = OpenEditor(root => root.AddComponent<TransformInfoGizmoManager>());
            GameObject box = Box();
            editor.Selection.Select(box, new Object[] { box });
            IOC.Resolve<IWindowManager>().SetLayout(wm =>
            {
                wm.CreateWindow("Scene", out WindowDescriptor wd, out GameObject content, out bool isDialog);
                return wm.CreateLayoutInfo(content.transform, wd.Header, wd.Icon);
            });

            editor.Tools.Current = RuntimeTool.Scale;

            RuntimeWindow scene = editor.GetWindow(RuntimeWindowType.Scene);
            Assert.NotNull(scene.IOCContainer.Resolve<IRuntimeSceneComponent>().GameObject.GetComponentInChildren<DimensionsInfoGizmo>(true));
            Assert.Single(Object.FindObjectsByType<DimensionsInfoGizmo>(FindObjectsInactive.Include, FindObjectsSortMode.None));
        }

        // Bounds in a given frame: a child turned inside a turned parent measures its own scaled mesh when the frame
        // takes its world rotation, and the world-aligned box otherwise; a target without a mesh adds nothing (it
        // does not pull the box to the origin), and no target at all gives a zero box.
        [Fact]
        public void GetLocalSpaceBounds_measures_targets_in_the_given_frame()
        {
            EngineHost.Reset();
            GameObject parent = new GameObject("Parent");
            parent.transform.position = new Vector3(10f, 0f, 0f);
            parent.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
            GameObject child = GameObject.CreatePrimitive(PrimitiveType.Cube);
            child.transform.SetParent(parent.transform, false);
            child.transform.localPosition = new Vector3(0f, 2f, 0f);
            child.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
            child.transform.localScale = new Vector3(4f, 1f, 2f);
            GameObject empty = new GameObject("Empty");
            empty.transform.position = new Vector3(-50f, -50f, -50f);
            Transform[] targets = { empty.transform, child.transform };

            Bounds own = DimensionsHelper.GetLocalSpaceBounds(targets, child.transform.position, child.transform.rotation);
            Assert.Equal(0f, (own.center - Vector3.zero).magnitude, 3);
            Assert.Equal(0f, (own.size - new Vector3(4f, 1f, 2f)).magnitude, 3);

            Bounds inParent = DimensionsHelper.GetLocalSpaceBounds(targets, parent.transform.position, parent.transform.rotation);
            Assert.Equal(0f, (inParent.center - new Vector3(0f, 2f, 0f)).magnitude, 3);
            Assert.Equal(0f, (inParent.size - new Vector3(1f, 4f, 2f)).magnitude, 3);

            // 45 degrees about y: x and z each take (1 + 2) / sqrt(2) of the 1 x 2 footprint.
            Bounds world = DimensionsHelper.GetLocalSpaceBounds(targets, Vector3.zero, Quaternion.identity);
            float across = 3f / Mathf.Sqrt(2f);
            Assert.Equal(0f, (world.center - new Vector3(10f, 2f, 0f)).magnitude, 3);
            Assert.Equal(0f, (world.size - new Vector3(across, 4f, across)).magnitude, 3);

            Bounds none = DimensionsHelper.GetLocalSpaceBounds(new Transform[] { empty.transform }, Vector3.zero, Quaternion.identity);
            Assert.Equal(Vector3.zero, none.size);
        }

        // The crane data's unit helpers turn metric lengths back into feet and inches: 3.048 m is 10 ft, 25.4 cm is 10 in.
        [Fact]
        public void CRPPUnits_converts_metres_to_feet_and_centimetres_to_inches()
        {
            Assert.Equal(10f, CRPPUnits.ConvertToFeet(CRPPUnits.Unit.Metric, 3.048f), 3);
            Assert.Equal(10f, CRPPUnits.ConvertToInches(CRPPUnits.Unit.Metric, 25.4f), 3);
        }

        // The crane colours' near black is a dark grey, each channel 50 of 255.
        [Fact]
        public void CRPP_CraneColors_NearBlack_is_a_dark_grey()
        {
            Assert.Equal(new Color(50 / 255f, 50 / 255f, 50 / 255f, 1f), CRPP_CraneColors.NearBlack);
        }

        // Setting a crane colour by its saved name ("UserColors_Upperworks") stores it; AllowEmpty only lets a clear colour through.
        [Fact]
        public void CRPP_CraneColors_SetColor_stores_the_colour()
        {
            var colors = new CRPP_CraneColors();
            colors.SetColor("UserColors_Upperworks", Color.red);
            Assert.Equal(Color.red, colors.Upperworks);
        }
    }
}
