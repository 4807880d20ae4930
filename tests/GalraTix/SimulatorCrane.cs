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
        public static GameObject Build(float boomAngle = 45f)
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
    }
}
