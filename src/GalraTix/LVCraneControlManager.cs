/*
 * Loads each crane's control settings from the server once all cabs are added, repairs or
 * overrides them, then pushes the values into the scene's crane components and announces them
 * through two static events. The array from the last load is the shared state: lookups, resets and
 * the save check all read it, so a load must have finished first. Each server entry goes through
 * defaults, then local overrides, then apply, then its event. Saving posts an entry to the server,
 * or writes it to PlayerPrefs instead when the entry is flagged mapError, so that the next load
 * can restore it.
 */
using LitJson;
using System;
using System.Linq;
using UnityEngine;

namespace GalraTix
{
    public class LVCraneControlManager : IXTELIXSingleton<LVCraneControlManager>
    {
        /// <summary>
        /// Replaced as a whole on each server load and null until the first one, so
        /// GetCraneControls and CanSaveControlsToServer must not run before a load has finished.
        /// </summary>
        CraneControlsParameter[] craneControls;

        /// <summary>
        /// Raised once per server entry, in array order, with that entry and the integer ID that
        /// Utilities.GetCraneID derives from its craneID.
        /// </summary>
        public static event Action<CraneControlsParameter, int> craneControlLoaded;
        /// <summary>
        /// Raised once per load, after every entry has been applied and announced.
        /// </summary>
        public static event Action allCraneControlsLoaded;

        /// <summary>
        /// The event is static and outlives this object, so the subscription here is paired with
        /// the removal in OnDisable to stop a disabled instance from starting loads.
        /// </summary>
        private void OnEnable()
        {
            LVCranesManager.allCabsAdded += GetCraneDataFromTheServer;
        }

        private void OnDisable()
        {
            LVCranesManager.allCabsAdded -= GetCraneDataFromTheServer;
        }

        /// <summary>
        /// The response string comes back through LoadCraneControlsFromServer, so every load begins
        /// here.
        /// </summary>
        void GetCraneDataFromTheServer()
        {
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.GetCraneControls(), LoadCraneControlsFromServer);
        }

        /// <summary>
        /// Entries flagged mapError skip the server and go only to PlayerPrefs. Other entries are
        /// posted with a null callback, so nothing here learns whether the post succeeded.
        /// </summary>
        public void SaveCraneControlsToServer(int craneID, CraneControlsParameter craneControl)
        {
            Debug.Log("Saving Crane Control Data - " + craneControl.model);

            if (craneControl.mapError)
            {
                SaveLocalControlValues(craneControl);
                return;
            }

            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.GetCraneControls(), craneControl, null);
        }

        /// <summary>
        /// The order matters: defaults first make sure the six-slot joystick array exists before
        /// LoadLocalControlValues loops over it. Applying to the scene before the event lets
        /// listeners see configured components.
        /// </summary>
        public void LoadCraneControlsFromServer(string aParams)
        {
            craneControls = JsonMapper.ToObject<CraneControlsParameter[]>(aParams);

            foreach (CraneControlsParameter controlsParameter in craneControls)
            {
                // Example: an entry with four joysticks fails the length check, and all six slots
                // get the default layout, so the server's four mappings are dropped.
                if (controlsParameter.joysticks == null || controlsParameter.joysticks.Length != 6)
                {
                    LoadDefaultControls(controlsParameter);
                }
                // Controls the server can't keep (a mapping error) were saved on this machine: they are loaded back.
                if (controlsParameter.mapError && PlayerPrefs.GetInt("ValuesSaved") == 1) LoadLocalControlValues(controlsParameter);

                // Applying here reaches only components already in the scene, since
                // SetCraneControlValues searches live objects.
                SetCraneControlValues(controlsParameter);
                craneControlLoaded?.Invoke(controlsParameter, Utilities.GetCraneID(controlsParameter.craneID));
            }

            allCraneControlsLoaded?.Invoke();
        }

        /// <summary>
        /// The argument is used as an array position and is never compared with the entries'
        /// craneID field. Example: with three entries, craneID 3 logs an error and returns null,
        /// while 2 returns the third entry.
        /// </summary>
        public CraneControlsParameter GetCraneControls(int craneID)
        {
            if (craneControls.Length <= craneID)
            {
                Debug.LogError(string.Format("Crane Controls miscount with ID: {0}", craneID), gameObject);
                return null;
            }

            return craneControls[craneID];
        }

        /// <summary>
        /// Only the joystick layout is reset; speeds and flags keep their current values. The
        /// change stays in memory and reaches the scene, but it is not saved until
        /// SaveCraneControlsToServer runs.
        /// </summary>
        public void ResetDefaultControls(int craneID)
        {
            CraneControlsParameter craneControls = GetCraneControls(craneID);
            if (craneControls != null)
            {
                LoadDefaultControls(craneControls);
                this.SetCraneControlValues(craneControls);
            }
            else
                Debug.LogError(string.Format("Missing crane controls for crane ID {0}", craneID));
        }

        /// <summary>
        /// Counterpart of ResetDefaultControls: speeds, telescoping type and swing flags are reset,
        /// and the joystick mappings are left alone.
        /// </summary>
        public void ResetDefaultSettings(int craneID)
        {
            CraneControlsParameter craneControls = GetCraneControls(craneID);
            if (craneControls != null)
            {
                LoadDefaultSettings(craneControls);
                SetCraneControlValues(craneControls);
            }
            else
                Debug.LogError(string.Format("Missing crane controls for crane ID {0}", craneID));
        }

        /// <summary>
        /// Needs InitializeJoysticks to leave at least six slots, since indices 0 to 5 are written
        /// directly. Slots 0 and 3 get working joysticks, slot 5 gets JOYSTICK_6 with no actions,
        /// the other slots get NONE, and every deadzone is 0.1.
        /// </summary>
        void LoadDefaultControls(CraneControlsParameter craneControl)
        {
            craneControl.InitializeJoysticks();

            craneControl.numberLeftJoysticks = 1;
            craneControl.numberRightJoysticks = 1;
            craneControl.joysticks[0].joystick = VRJoystick.JOYSTICK_1;
            craneControl.joysticks[0].verticalControl = VRJoystickActions.TELESCOPE;
            craneControl.joysticks[0].horizontalControl = VRJoystickActions.CAB_SWING;
            craneControl.joysticks[0].button2 = VRButtonActions.NONE;
            craneControl.joysticks[0].button2 = VRButtonActions.TELESCOPE_IN;
            craneControl.joysticks[0].button3 = VRButtonActions.TELESCOPE_OUT;
            craneControl.joysticks[0].deadzone = 0.1f;

            craneControl.joysticks[3].joystick = VRJoystick.JOYSTICK_2;
            craneControl.joysticks[3].verticalControl = VRJoystickActions.HOIST;
            craneControl.joysticks[3].horizontalControl = VRJoystickActions.BOOM;
            craneControl.joysticks[3].button1 = VRButtonActions.HORN;
            craneControl.joysticks[3].button2 = VRButtonActions.NONE;
            craneControl.joysticks[3].button3 = VRButtonActions.NONE;
            craneControl.joysticks[3].deadzone = 0.1f;

            craneControl.joysticks[1].joystick = VRJoystick.NONE;
            craneControl.joysticks[1].verticalControl = VRJoystickActions.NONE;
            craneControl.joysticks[1].horizontalControl = VRJoystickActions.NONE;
            craneControl.joysticks[1].button2 = VRButtonActions.NONE;
            craneControl.joysticks[1].button2 = VRButtonActions.NONE;
            craneControl.joysticks[1].button3 = VRButtonActions.NONE;
            craneControl.joysticks[1].deadzone = 0.1f;

            craneControl.joysticks[4].joystick = VRJoystick.NONE;
            craneControl.joysticks[4].verticalControl = VRJoystickActions.NONE;
            craneControl.joysticks[4].horizontalControl = VRJoystickActions.NONE;
            craneControl.joysticks[4].button1 = VRButtonActions.NONE;
            craneControl.joysticks[4].button2 = VRButtonActions.NONE;
            craneControl.joysticks[4].button3 = VRButtonActions.NONE;
            craneControl.joysticks[4].deadzone = 0.1f;

            craneControl.joysticks[2].joystick = VRJoystick.NONE;
            craneControl.joysticks[2].verticalControl = VRJoystickActions.NONE;
            craneControl.joysticks[2].horizontalControl = VRJoystickActions.NONE;
            craneControl.joysticks[2].button2 = VRButtonActions.NONE;
            craneControl.joysticks[2].button2 = VRButtonActions.NONE;
            craneControl.joysticks[2].button3 = VRButtonActions.NONE;
            craneControl.joysticks[2].deadzone = 0.1f;

            craneControl.joysticks[5].joystick = VRJoystick.JOYSTICK_6;
            craneControl.joysticks[5].verticalControl = VRJoystickActions.NONE;
            craneControl.joysticks[5].horizontalControl = VRJoystickActions.NONE;
            craneControl.joysticks[5].button1 = VRButtonActions.NONE;
            craneControl.joysticks[5].button2 = VRButtonActions.NONE;
            craneControl.joysticks[5].button3 = VRButtonActions.NONE;
            craneControl.joysticks[5].deadzone = 0.1f;
        }

        /// <summary>
        /// These values are not all the same as the fallbacks in LoadLocalControlValues, which use
        /// 1.8 for telescope speeds and 5 for cab swing accel. A reset and a local load with
        /// missing keys can therefore give different results.
        /// </summary>
        void LoadDefaultSettings(CraneControlsParameter craneControls)
        {
            craneControls.hoistSpeedUp = 5f;
            craneControls.hoistSpeedDown = 5f;
            craneControls.boomSpeedUp = 1f;
            craneControls.boomSpeedDown = 1f;
            craneControls.telescopeOutSpeed = 1f;
            craneControls.telescopeInSpeed = 1f;
            craneControls.telescopingType = TelescopingType.Type1;
            craneControls.cabSwingSpeed = 5f;
            craneControls.cabSwingAccel = 2f;
            craneControls.cabGlideAngle = 1f;
            craneControls.jibSpeedUp = 0.8f;
            craneControls.jibSpeedDown = 0.67f;
            craneControls.maxDriveSpeed = 3f;
            craneControls.maxRotationSpeed = 1f;
            craneControls.cabFreeSwing = true;
            craneControls.cabSwingAlarm = true;
        }

        /// <summary>
        /// Each lookup may return null, and the ?. skips cranes that lack that component without
        /// any error. Hoist, telescope and drive speeds go through ToMeters; boom, cab swing, jib
        /// and rotation values are passed unchanged. TelescopingBoom takes the in speed before the
        /// out speed.
        /// </summary>
        void SetCraneControlValues(CraneControlsParameter craneControls)
        {
            int id = Utilities.GetCraneID(craneControls.craneID);
            GetCraneControl<HoistControl>(id)?.SetParameters(craneControls.hoistSpeedUp.ToMeters(), craneControls.hoistSpeedDown.ToMeters());
            GetCraneControl<BoomControl>(id)?.SetParameters(craneControls.boomSpeedUp, craneControls.boomSpeedDown);
            GetCraneControl<TelescopingBoom>(id)?.SetParameters(craneControls.telescopeInSpeed.ToMeters(), craneControls.telescopeOutSpeed.ToMeters(), craneControls.telescopingType);
            GetCraneControl<CabSwingControl>(id)?.SetParameters(craneControls.cabSwingSpeed, craneControls.cabSwingAccel, craneControls.cabGlideAngle, craneControls.cabFreeSwing, craneControls.cabSwingAlarm);
            GetCraneControl<JibControl>(id)?.SetParameters(craneControls.jibSpeedUp, craneControls.jibSpeedDown);
            GetCraneControl<CraneDrive>(id)?.SetParameters(craneControls.maxDriveSpeed.ToMeters());
            GetCraneControl<CraneRotate>(id)?.SetParameters(craneControls.maxRotationSpeed);
        }

        T GetCraneControl<T>(int craneID) where T : CraneControl
        {
            // Searches every active object of type T on each call, seven times per apply, and
            // returns the first whose GetCraneID matches, or null if none does.
            return FindObjectsOfType<T>().FirstOrDefault(x => x.GetCraneID() == craneID);
        }

        /// <summary>
        /// The keys hold no crane ID, so saving a second mapError crane overwrites the first. Every
        /// mapError entry then loads back the values of the last crane saved.
        /// </summary>
        void SaveLocalControlValues(CraneControlsParameter CraneControlParameter)
        {
            PlayerPrefs.SetInt("rightJoystickCount", CraneControlParameter.numberRightJoysticks);
            PlayerPrefs.SetInt("leftJoystickCount", CraneControlParameter.numberLeftJoysticks);


            // Per-slot keys use the slot index, e.g. slot 3's first button is stored under
            // "joystick3button1".
            for (int i = 0; i < CraneControlParameter.joysticks.Length; i++)
            {
                PlayerPrefs.SetInt(string.Format("joystick{0}", i), (int)CraneControlParameter.joysticks[i].joystick);
                PlayerPrefs.SetInt(string.Format("joystick{0}vertical", i), (int)CraneControlParameter.joysticks[i].verticalControl);
                PlayerPrefs.SetInt(string.Format("joystick{0}horizontal", i), (int)CraneControlParameter.joysticks[i].horizontalControl);

                PlayerPrefs.SetInt(string.Format("joystick{0}verticalAlt", i), (int)CraneControlParameter.joysticks[i].verticalControlAlt);
                PlayerPrefs.SetInt(string.Format("joystick{0}horizontalAlt", i), (int)CraneControlParameter.joysticks[i].horizontalControlAlt);

                PlayerPrefs.SetInt(string.Format("joystick{0}invertVert", i), CraneControlParameter.joysticks[i].invertVert ? 1 : 0);
                PlayerPrefs.SetInt(string.Format("joystick{0}invertHorz", i), CraneControlParameter.joysticks[i].invertHoriz ? 1 : 0);

                PlayerPrefs.SetInt(string.Format("joystick{0}button1", i), (int)CraneControlParameter.joysticks[i].button1);
                PlayerPrefs.SetInt(string.Format("joystick{0}button2", i), (int)CraneControlParameter.joysticks[i].button2);
                PlayerPrefs.SetInt(string.Format("joystick{0}button3", i), (int)CraneControlParameter.joysticks[i].button3);

                PlayerPrefs.SetFloat(string.Format("joystick{0}deadzone", i), CraneControlParameter.joysticks[i].deadzone);
            }

            PlayerPrefs.SetFloat("hoistSpeedUp", CraneControlParameter.hoistSpeedUp);
            PlayerPrefs.SetFloat("hoistSpeedDown", CraneControlParameter.hoistSpeedDown);

            PlayerPrefs.SetFloat("boomSpeedUp", CraneControlParameter.boomSpeedUp);
            PlayerPrefs.SetFloat("boomSpeedDown", CraneControlParameter.boomSpeedDown);

            PlayerPrefs.SetFloat("telescopeOut", CraneControlParameter.telescopeOutSpeed);
            PlayerPrefs.SetFloat("telescopeIn", CraneControlParameter.telescopeInSpeed);

            PlayerPrefs.SetFloat("cabswingSpeed", CraneControlParameter.cabSwingSpeed);
            PlayerPrefs.SetFloat("cabswingAccel", CraneControlParameter.cabSwingAccel);
            PlayerPrefs.SetFloat("cabGlideAngle", CraneControlParameter.cabGlideAngle);

            PlayerPrefs.SetFloat("jibSpeedUp", CraneControlParameter.jibSpeedUp);
            PlayerPrefs.SetFloat("jibSpeedDown", CraneControlParameter.jibSpeedDown);

            PlayerPrefs.SetFloat("maxDriveSpeed", CraneControlParameter.maxDriveSpeed);
            PlayerPrefs.SetFloat("maxRotationSpeed", CraneControlParameter.maxRotationSpeed);

            PlayerPrefs.SetInt("cabFreeSwing", CraneControlParameter.cabFreeSwing ? 1 : 0);
            PlayerPrefs.SetInt("cabSwingAlarm", CraneControlParameter.cabSwingAlarm ? 1 : 0);

            PlayerPrefs.SetInt("telescopingType", (int)CraneControlParameter.telescopingType);
            // Written last, so the flag that LoadCraneControlsFromServer checks is set only after
            // every value is stored.
            PlayerPrefs.SetInt("ValuesSaved", 1);
        }

        /// <summary>
        /// Missing keys fall back to defaults: ints read with no default give 0, bools read as
        /// false, and deadzone falls back to 0.2. Example: if slot 4 was never saved, its joystick
        /// casts from 0 and its deadzone becomes 0.2.
        /// </summary>
        void LoadLocalControlValues(CraneControlsParameter CraneControlParameter)
        {
            CraneControlParameter.numberRightJoysticks = PlayerPrefs.GetInt("rightJoystickCount", 1);
            CraneControlParameter.numberLeftJoysticks = PlayerPrefs.GetInt("leftJoystickCount", 1);

            // Loops over the current array length, which is at least six after the default step in
            // LoadCraneControlsFromServer. Slots beyond those that were saved fall back to the
            // defaults above.
            for (int i = 0; i < CraneControlParameter.joysticks.Length; i++)
            {
                CraneControlParameter.joysticks[i].joystick = (VRJoystick)PlayerPrefs.GetInt(string.Format("joystick{0}", i));
                CraneControlParameter.joysticks[i].verticalControl = (VRJoystickActions)PlayerPrefs.GetInt(string.Format("joystick{0}vertical", i));
                CraneControlParameter.joysticks[i].horizontalControl = (VRJoystickActions)PlayerPrefs.GetInt(string.Format("joystick{0}horizontal", i));

                CraneControlParameter.joysticks[i].verticalControlAlt = (VRJoystickActions)PlayerPrefs.GetInt(string.Format("joystick{0}verticalAlt", i));
                CraneControlParameter.joysticks[i].horizontalControlAlt = (VRJoystickActions)PlayerPrefs.GetInt(string.Format("joystick{0}horizontalAlt", i));

                CraneControlParameter.joysticks[i].invertVert = PlayerPrefs.GetInt(string.Format("joystick{0}invertVert", i)) == 1 ? true : false;
                CraneControlParameter.joysticks[i].invertHoriz = PlayerPrefs.GetInt(string.Format("joystick{0}invertHorz", i)) == 1 ? true : false;

                CraneControlParameter.joysticks[i].button1 = (VRButtonActions)PlayerPrefs.GetInt(string.Format("joystick{0}button1", i));
                CraneControlParameter.joysticks[i].button2 = (VRButtonActions)PlayerPrefs.GetInt(string.Format("joystick{0}button2", i));
                CraneControlParameter.joysticks[i].button3 = (VRButtonActions)PlayerPrefs.GetInt(string.Format("joystick{0}button3", i));

                CraneControlParameter.joysticks[i].deadzone = PlayerPrefs.GetFloat(string.Format("joystick{0}deadzone", i), 0.2f);
            }

            CraneControlParameter.hoistSpeedUp = PlayerPrefs.GetFloat("hoistSpeedUp", 5f);
            CraneControlParameter.hoistSpeedDown = PlayerPrefs.GetFloat("hoistSpeedDown", 5f);

            CraneControlParameter.boomSpeedUp = PlayerPrefs.GetFloat("boomSpeedUp", 1f);
            CraneControlParameter.boomSpeedDown = PlayerPrefs.GetFloat("boomSpeedDown", 1f);

            CraneControlParameter.telescopeOutSpeed = PlayerPrefs.GetFloat("telescopeOut", 1.8f);
            CraneControlParameter.telescopeInSpeed = PlayerPrefs.GetFloat("telescopeIn", 1.8f);

            CraneControlParameter.cabSwingSpeed = PlayerPrefs.GetFloat("cabswingSpeed", 5f);
            CraneControlParameter.cabSwingAccel = PlayerPrefs.GetFloat("cabswingAccel", 5f);
            CraneControlParameter.cabGlideAngle = PlayerPrefs.GetFloat("cabGlideAngle", 1f);

            CraneControlParameter.jibSpeedUp = PlayerPrefs.GetFloat("jibSpeedUp", 0.8f);
            CraneControlParameter.jibSpeedDown = PlayerPrefs.GetFloat("jibSpeedDown", 0.67f);

            CraneControlParameter.maxDriveSpeed = PlayerPrefs.GetFloat("maxDriveSpeed", 3f);
            CraneControlParameter.maxRotationSpeed = PlayerPrefs.GetFloat("maxRotationSpeed", 1f);

            CraneControlParameter.cabFreeSwing = PlayerPrefs.GetInt("cabFreeSwing") == 1 ? true : false;
            CraneControlParameter.cabSwingAlarm = PlayerPrefs.GetInt("cabSwingAlarm") == 1 ? true : false;

            // The fallback 1 is cast straight to TelescopingType, so its meaning depends on that
            // enum's numbering.
            CraneControlParameter.telescopingType = (TelescopingType)PlayerPrefs.GetInt("telescopingType", 1);
        }

        /// <summary>
        /// Only the flag is cleared and the stored keys remain, so later loads ignore them until
        /// SaveLocalControlValues sets the flag again.
        /// </summary>
        void ClearLocalSavedControls()
        {
            PlayerPrefs.SetInt("ValuesSaved", 0);
        }

        /// <summary>
        /// Unlike GetCraneControls, this matches on the craneID field rather than on array
        /// position. It returns true when the matching loaded entry is not flagged mapError.
        /// </summary>
        public  bool CanSaveControlsToServer(CraneControlsParameter craneControl)
        {
            return !craneControls.FirstOrDefault(x => x.craneID == craneControl.craneID).mapError;
        }
    }
}
