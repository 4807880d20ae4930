using GalraTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.GalraTix
{
    // The scene camera at its first iso view, then the view menu's cameras: the cab view's lock, which has the scene camera
    // sit at the operator's head and look at the hook wherever it goes (unlocked, it leaves the hook alone), and the tip
    // camera's picture shown or hidden.
    public class CameraTests : SimulatorTest
    {
        [Fact]
        public void The_locked_cab_view_follows_the_hook_and_the_tip_camera_picture_toggles()
        {
            GameObject hook = null;
            GameObject head = null;
            OpenSimulator(() =>
            {
                GameObject crane = SimulatorCrane.Build();
                hook = new GameObject("hook");
                hook.transform.position = new Vector3(20f, 5f, 0f);
                LVCraneData data = crane.GetComponent<LVCraneData>();
                data.RiggingBuilder = crane.AddComponent<RiggingBuilder>();
                data.RiggingBuilder.hook = hook;
                IXTELIXSingleton<LVCranesManager>.Instance.ActiveCraneInOperationData = data;
                // The operator's head in the cab.
                head = new GameObject("HeadTarget");
                head.transform.SetParent(SimulatorCrane.LevelObject(CraneLevel.SLEWING).transform, false);
                head.transform.localPosition = new Vector3(1f, 3f, 1f);
            });
            Assert.True(EngineHost.RunUntil(() => IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera != null));
            Camera camera = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera;
            // Before the cab, the scene camera takes the first iso view: above the ground, looking down at the origin.
            Assert.True(EngineHost.RunUntil(() => camera.transform.position.y > 1f), "at " + camera.transform.position);
            Assert.True(Vector3.Angle(camera.transform.forward, -camera.transform.position) < 0.1f, "looking " + camera.transform.forward);
            // The cab in, the VR rig is calibrated to the operator's head.
            LVManager.Instance.VrCameraController.CalibrateCamera(head);

            Button cabViewLock = GameObject.Find("cabViewLockButton").GetComponent<Button>();
            cabViewLock.onClick.Invoke();
            EngineHost.RunFrames(2);
            Assert.False(LVManager.Instance.VrCameraController.IsTrackingHook);
            // Unlocked, the camera leaves the hook alone.
            Quaternion unlocked = camera.transform.rotation;
            hook.transform.position += Vector3.up * 10f;
            EngineHost.RunFrames(2);
            Assert.Equal(unlocked, camera.transform.rotation);

            cabViewLock.onClick.Invoke();
            EngineHost.RunFrames(2);
            Assert.True(LookingAt(camera, hook));
            hook.transform.position = new Vector3(0f, 5f, 25f);
            EngineHost.RunFrames(2);
            Assert.True(LookingAt(camera, hook));
            Assert.Equal(head.transform.position, camera.transform.position);

            Object.FindObjectOfType<ViewSceneMenu>().ToggleTipCam();
            GameObject tipCamPicture = GameObject.Find("ViewSceneMenu").transform.Find("tipCamRenderTexture").gameObject;
            Assert.False(tipCamPicture.activeSelf);
            Object.FindObjectOfType<ViewSceneMenu>().ToggleTipCam();
            Assert.True(tipCamPicture.activeSelf);
        }

        // The re-centre key (R) puts the operator's headset back on his head in the cab after he has moved in the room.
        [Fact]
        public void The_recentre_key_puts_the_headset_back_on_the_operators_head()
        {
            GameObject head = null;
            OpenSimulator(() =>
            {
                SimulatorCrane.Build();
                head = new GameObject("HeadTarget");
                head.transform.SetParent(SimulatorCrane.LevelObject(CraneLevel.SLEWING).transform, false);
                head.transform.localPosition = new Vector3(1f, 3f, 1f);
            });
            VRCameraController rig = LVManager.Instance.VrCameraController;
            rig.CalibrateCamera(head);
            rig.myHMD.localPosition += new Vector3(0.5f, 0f, 0.3f);
            Assert.True(Vector3.Distance(head.transform.position, rig.myHMD.position) > 0.5f);

            Input.SetKey(KeyCode.R, true);
            EngineHost.RunFrames(1);
            Input.SetKey(KeyCode.R, false);
            Assert.True(Vector3.Distance(head.transform.position, rig.myHMD.position) < 0.001f);
        }

        // The camera looks at it, tilted down 10 degrees from it.
        static bool LookingAt(Camera camera, GameObject target)
        {
            float angle = Vector3.Angle(camera.transform.forward, target.transform.position - camera.transform.position);
            return Mathf.Abs(angle - 10f) < 0.5f;
        }
    }
}
