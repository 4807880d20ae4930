using System.Linq;
using GalraTix;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Tests.GalraTix
{
    // Hooking and releasing a load: the hook entering a liftable load's pick point slings it to the hook; the joystick
    // button mapped to "release load" lets it go.
    public class LoadTests : SimulatorTest
    {
        [Fact]
        public void The_hook_picks_up_a_load_and_the_release_button_lets_it_go()
        {
            GameObject crane = null;
            GameObject load = null;
            OpenSimulator(() =>
            {
                crane = SimulatorCrane.Build();
                // The load is hooked to the crane in operation; the Load check below reads it from
                // this crane.
                IXTELIXSingleton<LVCranesManager>.Instance.ActiveCraneInOperationData = crane.GetComponent<LVCraneData>();
                load = GameObject.CreatePrimitive(PrimitiveType.Cube);
                load.name = "Load";
                load.transform.position = new Vector3(10f, 0.5f, 0f);
                load.AddComponent<LiftableLoad>();
            });
            // Button 1 of joystick 2 releases the load.
            IXTELIXSingleton<LVCraneControlManager>.Instance.LoadCraneControlsFromServer(
                "[{\"craneID\":\"C0\",\"joysticks\":[{\"slot\":1},{\"slot\":2},{\"slot\":3},{\"slot\":4,\"joystick\":2,\"button1\":1},{\"slot\":5},{\"slot\":6}]}]");
            LiftableLoad liftable = load.GetComponent<LiftableLoad>();
            // The pick point appears once the load has settled.
            Assert.True(EngineHost.RunUntil(() => load.transform.Find("SimplifiedHook(Clone)") != null));

            GameObject hook = new GameObject("hook");
            hook.AddComponent<RiggingObject>().riggingType = RiggingType.hook;
            Rigidbody hookBody = hook.AddComponent<Rigidbody>();
            Collider hookCollider = hook.AddComponent<SphereCollider>();
            hook.AddComponent<HookRaycast>().craneID = 0;
            hook.transform.position = load.transform.position + Vector3.up * 2f;
            // OnTriggerEnter is called through SendMessage, not by a physics contact, so no
            // overlap or collision layers are needed.
            load.SendMessage("OnTriggerEnter", hookCollider);

            Assert.True(liftable.isAttached);
            Assert.Same(load, crane.GetComponent<LVCraneData>().Load);
            ConfigurableJoint[] slings = load.GetComponentsInChildren<ConfigurableJoint>();
            // Four slings, each joined to the hook's body.
            Assert.Equal(4, slings.Length);
            Assert.All(slings, s => Assert.Same(hookBody, s.connectedBody));

            Joystick pqc = PlugJoystick(2);
            // The trigger is button 1 of joystick 2, which the controls loaded above map to
            // release on slot 4.
            InputHost.Set(pqc.trigger, 1f);
            EngineHost.RunFrames(2);

            Assert.False(liftable.isAttached);
            Assert.Null(crane.GetComponent<LVCraneData>().Load);
            // Letting go removes every sling joint from the load.
            Assert.Empty(load.GetComponentsInChildren<ConfigurableJoint>());
        }
    }
}
