using GalraTix;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.GalraTix
{
    // The load control panel (the tag-line aid): with control on, the crane's load turns toward the target rotation,
    // its rotation held while it turns and freed when there; the lock freezes it.
    public class LoadRotationTests : SimulatorTest
    {
        [Fact]
        public void The_load_control_panel_turns_the_load_to_the_target_rotation_and_locks_it()
        {
            GameObject load = null;
            OpenSimulator(() =>
            {
                SimulatorCrane.Build();
                // The crane's load as its rigging leaves it: a body with the rotation control.
                load = GameObject.CreatePrimitive(PrimitiveType.Cube);
                load.AddComponent<Rigidbody>();
                load.AddComponent<LoadRotationControl>().craneID = 0;
            });
            Rigidbody body = load.GetComponent<Rigidbody>();
            // The menu opens the panel.
            GalraTixLoadControlPanel panel = Object.FindObjectOfType<GalraTixLoadControlPanel>();
            panel.Init();

            TMP_InputField target = GameObject.Find("TargetRotation").GetComponentInChildren<TMP_InputField>();
            target.text = "30";
            target.onEndEdit.Invoke("30");
            GameObject.Find("EnableLoadControl").GetComponentInChildren<Toggle>().isOn = true;
            EngineHost.RunFrames(5);
            Assert.Equal(RigidbodyConstraints.FreezeRotation, body.constraints);

            LoadRotationControl control = load.GetComponent<LoadRotationControl>();
            Assert.True(EngineHost.RunUntil(() => !control.isMoving, 3000));
            Assert.Equal(30f, load.transform.eulerAngles.y, 2);
            Assert.Equal(RigidbodyConstraints.None, body.constraints);
            EngineHost.RunFrames(1);
            Assert.Equal("Current Load Rotation: 30", GameObject.Find("currentRotation").GetComponent<TextMeshProUGUI>().text);

            GameObject.Find("LockRotation").GetComponentInChildren<Toggle>().isOn = true;
            EngineHost.RunFrames(2);
            Assert.Equal(RigidbodyConstraints.FreezeRotation, body.constraints);
        }
    }
}
