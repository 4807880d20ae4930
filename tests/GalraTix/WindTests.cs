using System.Reflection;
using GalraTix;
using UnityEngine;
using Xunit;

namespace Tests.GalraTix
{
    // Wind on a hanging load: the weather's wind (mph, from a bearing) is cast at the load as a grid of rays, each ray
    // that meets it pushing it downwind at the pressure of the wind speed.
    public class WindTests : SimulatorTest
    {
        [Fact]
        public void Wind_pushes_the_load_downwind_at_the_pressure_of_its_speed()
        {
            GameObject load = null;
            OpenSimulator(() =>
            {
                load = GameObject.CreatePrimitive(PrimitiveType.Cube);
                load.transform.position = new Vector3(0f, 5f, 0f);
                load.transform.localScale = new Vector3(2f, 2f, 2f);
                load.AddComponent<Rigidbody>();
                load.AddComponent<WindTarget>();
            });
            // 20 mph from the weather panel, blowing along +x (a bearing of 90 degrees).
            load.GetComponent<WindTarget>().SetWind(20f, 90f);
            EngineHost.RunFrames(1);

            // The force the body has taken from the wind (the engine's accumulated force).
            Vector3 force = (Vector3)typeof(Rigidbody).GetField("m_Force", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(load.GetComponent<Rigidbody>());
            float speed = load.GetComponent<WindTarget>().WindSpeed;
            Assert.InRange(speed, 20f * 0.44704f * 0.9f, 20f * 0.44704f * 1.1f);
            // About the wind's pressure (0.5 x air density x speed squared) on the load's 2 m x 2 m face.
            float pressureOnFace = 0.5f * 1.225f * speed * speed * 4f;
            Assert.InRange(force.x, 0.75f * pressureOnFace, 1.5f * pressureOnFace);
            Assert.Equal(0f, force.y, 3);
            Assert.Equal(0f, force.z, 3);
        }
    }
}
