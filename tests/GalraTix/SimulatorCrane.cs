using GalraTix;
using UnityEngine;

namespace Tests.GalraTix
{
    /// <summary>
    /// A crane as the lift plan's commands leave it in the jobsite ("C0" tagged Crane, its levels "C0_L1" ...), turned
    /// into a drivable machine as LVCranesManager does: an LVCraneData and an LVCraneController on it.
    /// </summary>
    static class SimulatorCrane
    {
        public static GameObject Build(float boomAngle = 45f, float? jibAngle = null)
        {
            GameObject jobsite = new GameObject(GlobalConsts.JOB_SITE_OBJECT_NAME);
            jobsite.AddComponent<Jobsite>();
            GameObject crane = new GameObject("C0");
            crane.tag = "Crane";
            crane.transform.SetParent(jobsite.transform);
            GameObject baseLevel = Level(crane, crane, CraneLevel.BASE);
            GameObject slewing = Level(crane, baseLevel, CraneLevel.SLEWING);
            Level(crane, slewing, CraneLevel.BOOMCYLINDER);
            GameObject boom = Level(crane, slewing, CraneLevel.BOOM);
            boom.transform.localEulerAngles = new Vector3(0f, 0f, boomAngle);
            Level(crane, boom, CraneLevel.HOISTLINE);
            if (jibAngle != null)
            {
                Level(crane, boom, CraneLevel.JIB).transform.localEulerAngles = new Vector3(0f, 0f, jibAngle.Value);
            }

            LVCraneData data = crane.AddComponent<LVCraneData>();
            data.VRCraneController = crane.AddComponent<LVCraneController>();
            data.VRCraneController.MyCraneData = data;
            return crane;
        }

        static GameObject Level(GameObject crane, GameObject parent, CraneLevel level)
        {
            GameObject go = new GameObject(crane.name + "_L" + (int)level);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        public static GameObject LevelObject(CraneLevel level)
        {
            return Utilities.GetLevelObjOnCrane(0, level);
        }

        /// <summary>The boom model's telescoping sections (each its part and its cap), the sheave at the tip: 10 m in all.</summary>
        public static void HydraulicBoom()
        {
            GameObject boom = LevelObject(CraneLevel.BOOM);
            Described(boom, "Hydraulic Boom");
            GameObject outer = Section(Described(boom, "Boom Section 1"));
            GameObject inner = Section(Described(outer, "Boom Section 2"));
            Described(inner, "Sheave").transform.localPosition = new Vector3(10f, 0f, 0f);
        }

        /// <summary>
        /// The crane model's hoist: a hoist line (its start and end points, its mesh) from the boom's sheave down to the
        /// hook and ball of the rigging; its rigging built as LVCranesManager builds it.
        /// </summary>
        public static void Hoist()
        {
            GameObject boom = LevelObject(CraneLevel.BOOM);
            GameObject sheave = Described(boom, "Sheave");
            sheave.transform.localPosition = new Vector3(10f, 0f, 0f);
            new GameObject("Cylinder").AddComponent<CylinderObjectLogic>().transform.SetParent(sheave.transform, false);
            GameObject line = new GameObject("Line");
            line.transform.SetParent(Described(boom, "Hoist Line").transform, false);
            new GameObject("startPoint").transform.SetParent(line.transform, false);
            new GameObject("endPoint").transform.SetParent(line.transform, false);
            line.AddComponent<MeshRenderer>();
            GameObject crane = LevelObject(CraneLevel.BASE).transform.parent.gameObject;
            GameObject rigging = Level(crane, LevelObject(CraneLevel.HOISTLINE), CraneLevel.RIGGING);
            Level(crane, rigging, CraneLevel.LOAD);
            GameObject parts = new GameObject("Parts");
            parts.transform.SetParent(rigging.transform, false);
            GameObject hook = Described(parts, "Hook");
            hook.transform.localPosition = Vector3.down * 4f;
            // The ball finds the hook below it by a cast against the crane layer.
            hook.AddComponent<SphereCollider>();
            hook.layer = LayerMask.NameToLayer("Crane");
            Described(parts, "Headache Ball").transform.localPosition = Vector3.down * 3f;
            IXTELIXSingleton<LVCranesManager>.Instance.UpdateCraneList();
            rigging.AddComponent<RiggingBuilder>().BuildRigging(0);
        }

        static GameObject Described(GameObject parent, string description)
        {
            GameObject go = new GameObject(description);
            go.transform.SetParent(parent.transform, false);
            go.AddComponent<Description>().description = description;
            return go;
        }

        // A 10 m section: its part, then its cap at the end.
        static GameObject Section(GameObject container)
        {
            new GameObject("Part").transform.SetParent(container.transform, false);
            container.transform.GetChild(0).localScale = new Vector3(10f, 1f, 1f);
            GameObject cap = new GameObject("Cap");
            cap.transform.SetParent(container.transform, false);
            cap.transform.localPosition = new Vector3(10f, 0f, 0f);
            cap.transform.localScale = new Vector3(0.1f, 1f, 1f);
            return container;
        }
    }
}
