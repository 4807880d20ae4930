// The GalraTix simulator's scenes: the loader room (_GalraTixLoaderRoom), where the jobsite waits while the lift plan
// scene goes, and the simulator (_GalraTix) with the root objects its classes find (FindObjectOfType, Instance,
// GameObject.Find, inspector fields), built inactive, given their inspector fields, then set going. The cabs, the
// operator and the crane models are art the server streams; they are not here.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using GalraTix;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        public const string GalraTix = "_GalraTix";
        public const string GalraTixLoaderRoom = "_GalraTixLoaderRoom";

        /// <summary>The hand signals the signals panel offers (their pictures and calls are art: blank here).</summary>
        public static readonly string[] HandSignalNames = { "Hoist_Up", "Lower_the_Boom", "End_Signal" };

        /// <summary>What the 3DLP scene holds for entering the simulator: its loader (LoadVR) and the loading screen prefab.</summary>
        static void GalraTixEntry()
        {
            Root("LoadGalraTix").AddComponent<LoadGalraTix>().gameObject.SetActive(true);
            if (Resources.Load("LV_LoadingScreen") != null) return;
            GameObject screen = EngineHost.CreatePrefab("LV_LoadingScreen");
            LV_LoadingScreen loading = screen.AddComponent<LV_LoadingScreen>();
            Fill(loading);
            Child(screen, "Loader").AddComponent<IXTELIXLoadingEffect>();
            EngineHost.RegisterResource("LV_LoadingScreen", screen);
        }

        // The loader room: the place the jobsite is parked, and the loader that carries on once the room is in.
        static void BuildGalraTixLoaderRoom()
        {
            GameObject site = Root("TempSite");
            GameObject loader = Root("LoadGalraTix");
            loader.AddComponent<LoadGalraTix>().loadOnAwake = true;
            Activate(site, loader);
        }

        static void BuildGalraTix()
        {
            GalraTixResources();

            GameObject events = Root("EventSystem");
            events.AddComponent<EventSystem>();

            GameObject editor = Root("RuntimeEditor");
            editor.AddComponent<RuntimeEditor>();
            GameObject mainCamera = Root("BHMainCamera");
            mainCamera.AddComponent<Camera>();

            // Where the jobsite is put as it arrives from the loader room.
            GameObject target = Root("Target");

            GameObject manager = Root("IXTELIXSceneManager");
            IXTELIXSceneManager sceneManager = manager.AddComponent<IXTELIXSceneManager>();
            sceneManager.coporateAccountBlockers = new List<GameObject>();
            sceneManager.coporateAccountBlockerMessages = new List<GameObject>();

            GameObject commands = Root("Commands");
            Child(commands, "CommLineIn").AddComponent<CommLineIn>();
            Child(commands, "CommLineOut").AddComponent<CommLineOut>();
            Child(commands, "Commander").AddComponent<Commander>();
            Child(commands, "AssetLoader").AddComponent<AssetLoader>();

            GameObject sky = Root("SkyboxHandler");
            SkyboxHandler skybox = sky.AddComponent<SkyboxHandler>();
            Own.Set(skybox, "skyRenderer", Child(sky, "SkyDome").AddComponent<MeshRenderer>());
            Own.Set(skybox, "skyboxMaterials", Materials("Sky", System.Enum.GetValues(typeof(SkyboxHandler.Skyboxes)).Length));
            GameObject ground = Root("BaseTerrain");
            TerrainHandler terrain = ground.AddComponent<TerrainHandler>();
            Own.Set(terrain, "groundRenderer", ground.AddComponent<MeshRenderer>());
            Own.Set(terrain, "groundMaterials", Materials("Ground", System.Enum.GetValues(typeof(TerrainHandler.TerrainTypes)).Length));

            GameObject selection = Root("SelectionManager");
            selection.AddComponent<SelectionManager>();
            selection.AddComponent<A1ABHEventController>();
            // The camera views, placed as the 3DLP scene's: the simulator's scene camera starts at the first iso view.
            GameObject views = Root("ViewManager");
            CameraViews(views);

            // The simulator's managers; the audio manager sits on LVManager's object (LVManager.LVAudioManager).
            GameObject lv = Root("LVManager");
            lv.AddComponent<LVManager>();
            LVAudioManager audio = lv.AddComponent<LVAudioManager>();
            Own.Set(audio, "winchAudio", new SFXTransitional());
            // The sound list as the editor makes it (an entry for each stick and button action), each with its clip.
            const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(LVAudioManager).GetMethod("Reset", Private).Invoke(audio, null);
            foreach (object sfx in (IList)typeof(LVAudioManager).GetField("sfxClips", Private).GetValue(audio))
            {
                FieldInfo clip = sfx.GetType().GetField("clip");
                clip.SetValue(sfx, Blank<AudioClip>(sfx.GetType().GetField("joystickControl").GetValue(sfx) + "_" + sfx.GetType().GetField("buttonControl").GetValue(sfx)));
            }
            GameObject cranes = Root("LVCranesManager");
            LVCranesManager cranesManager = cranes.AddComponent<LVCranesManager>();
            cranesManager.cranes = new List<GameObject>();
            cranesManager.craneDatas = new List<LVCraneData>();
            GameObject controls = Root("LVCraneControlManager");
            controls.AddComponent<LVCraneControlManager>();
            GameObject rodeo = Root("LVRodeoObjectManager");
            rodeo.AddComponent<LVRodeoObjectManager>();
            GameObject liftables = Root("LVObjectManager");
            liftables.AddComponent<LVObjectManager>();

            // The VR rig: the camera offset and the headset under it.
            GameObject rig = Root("VRCameraController");
            VRCameraController vr = rig.AddComponent<VRCameraController>();
            vr.cameraOffset = Child(rig, "CameraOffset").transform;
            vr.myHMD = Child(vr.cameraOffset.gameObject, "HMD").transform;
            vr.realWorld = Child(rig, "RealWorld").transform;

            // The VR HUD the active cab's seat takes: a display of each joystick slot's controls, shown and hidden by the menu key.
            GameObject hud = Root("VRHUD");
            hud.AddComponent<Canvas>();
            hud.AddComponent<VRHUD>();
            foreach (VRJoystickSlot slot in System.Enum.GetValues(typeof(VRJoystickSlot)))
            {
                if (slot == VRJoystickSlot.NONE) continue;
                GameObject display = Child(hud, "CabControls" + slot);
                display.AddComponent<LayoutElement>();
                CabControlsDisplay slotControls = display.AddComponent<CabControlsDisplay>();
                Fill(slotControls);
                Own.Set(slotControls, "slot", slot);
            }

            // The hand signal shown in the world.
            GameObject signal = Root("HandSignals");
            HandSignals handSignals = signal.AddComponent<HandSignals>();
            Fill(handSignals);
            handSignals.gameObject.GetComponentInChildren<Image>(true).gameObject.SetActive(false);

            GameObject canvas = Root("Canvas");
            canvas.AddComponent<Canvas>();
            // The handle tools' toggles (the active crane's base takes the move handle).
            GameObject tools = Child(canvas, "Tools");
            foreach (string tool in new[] { "Move", "Rotate", "Scale" }) Child(tools, tool).AddComponent<Toggle>();
            GameObject dropdown = Child(canvas, "LVActiveCraneDropdown");
            dropdown.AddComponent<LVActiveCraneDropdown>().activeCranesDropdown = Child(dropdown, "Dropdown").AddComponent<TMP_Dropdown>();
            GameObject view = Child(canvas, "ViewSceneMenu");
            Fill(view.AddComponent<ViewSceneMenu>());
            GameObject rodeoPanel = Child(canvas, "RodeoPanel");
            Fill(rodeoPanel.AddComponent<RodeoPanel>());
            // The courses, in the order of RodeoPanel.Levels after NONE.
            rodeoPanel.GetComponentInChildren<TMP_Dropdown>(true).AddOptions(new List<string> { "Cone Maze", "Barrel Slalom", "Pipe Challenge", "City Scape" });
            GameObject signals = Child(canvas, "LVHandSignalsManager");
            LVHandSignalsManager signalsPanel = signals.AddComponent<LVHandSignalsManager>();
            Fill(signalsPanel);
            signalsPanel.handSignalSprites = new List<Sprite>();
            foreach (string name in HandSignalNames) signalsPanel.handSignalSprites.Add(Blank<Sprite>(name));
            GameObject loadControl = Child(canvas, "GalraTixLoadControlPanel");
            Fill(loadControl.AddComponent<GalraTixLoadControlPanel>());
            GameObject boomConfigs = Child(canvas, "BoomConfigPanel");
            Fill(boomConfigs.AddComponent<BoomConfigPanel>());
            GameObject weather = Child(canvas, "WeatherPanel");
            Fill(weather.AddComponent<WeatherPanel>());
            // The joystick configuration panel, closed (open, it holds the cranes' controls back while sticks are assigned).
            GameObject joysticks = Child(canvas, "JoystickConfigPanel");
            joysticks.SetActive(false);
            JoystickConfigPanel joystickConfig = joysticks.AddComponent<JoystickConfigPanel>();
            Fill(joystickConfig);
            foreach (string array in new[] { "assignButtons", "helperText", "joyLabels" })
            {
                System.Array parts = (System.Array)typeof(JoystickConfigPanel).GetField(array, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(joystickConfig);
                System.Type part = parts.GetType().GetElementType();
                for (int i = 0; i < parts.Length; i++)
                {
                    GameObject slot = Child(joysticks, array + i);
                    parts.SetValue(slot.AddComponent(part), i);
                    if (part == typeof(Button)) Child(slot, "Text").AddComponent<TextMeshProUGUI>();
                }
            }

            Activate(events, editor, mainCamera, target, manager, commands, sky, ground, selection, views, lv, cranes,
                controls, rodeo, liftables, rig, hud, signal, canvas);

            IOC.Resolve<IWindowManager>().WindowCreated += window =>
            {
                Transform camera = window.Find("SceneCamera");
                if (camera != null) camera.gameObject.AddComponent<FaceCameraHelper>();
            };
        }

        // The prefabs the simulator loads by name: the hand signal buttons (a press sends the signal to the panel), the
        // signals' calls (blank clips), the tip camera and the hoist line's cable solver.
        static void GalraTixResources()
        {
            if (Resources.Load("HandSignalsButton") != null) return;
            GameObject button = EngineHost.CreatePrefab("HandSignalsButton");
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            IXTELIXButtonMessenger messenger = button.AddComponent<IXTELIXButtonMessenger>();
            messenger.targetName = "LVHandSignalsManager";
            messenger.functionName = "SendHandSignal";
            Child(button, "Label").AddComponent<TextMeshProUGUI>();
            EngineHost.RegisterResource("HandSignalsButton", button);
            foreach (string name in HandSignalNames) EngineHost.RegisterResource("Audio/" + name, Blank<AudioClip>(name));

            // A boom configuration's button: pressed, it sends its index to the boom configuration panel.
            GameObject boomConfig = EngineHost.CreatePrefab("BoomConfigButton");
            boomConfig.AddComponent<Button>();
            BoomConfigSelection selection = boomConfig.AddComponent<BoomConfigSelection>();
            Own.Set(selection, "selectBoomConfigBtn", boomConfig.AddComponent<IXTELIXButtonMessenger>());
            Fill(selection);
            EngineHost.RegisterResource("BoomConfigButton", boomConfig);

            // The cab's LMI display: its camera, and the labels with the crane pictures (blank) and alarm sounds.
            GameObject lmi = EngineHost.CreatePrefab("LV_LMI");
            Child(lmi, "LMICamera").AddComponent<Camera>();
            ixtelixLMILabels labels = Child(lmi, "Labels").AddComponent<ixtelixLMILabels>();
            Fill(labels);
            foreach (Image picture in new[] { labels.lattice_Crawlers, labels.lattice_Outriggers, labels.lattice_Wheels, labels.telescoping_Crawlers, labels.telescoping_Outriggers, labels.telescoping_Wheels, labels.tower })
                picture.sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), Vector2.zero);
            Own.Set(labels, "alarm", Child(lmi, "Alarm").AddComponent<AudioSource>());
            Own.Set(labels, "encouragingSFX", Child(lmi, "Encouragement").AddComponent<AudioSource>());
            EngineHost.RegisterResource("IXTELIX_LMI/LV_LMI", lmi);

            // The pick point's marker over a liftable load (a blank model): the renderer the load shows it by.
            GameObject pickPoint = EngineHost.CreatePrefab("SimplifiedHook");
            pickPoint.AddComponent<MeshRenderer>();
            EngineHost.RegisterResource("SimplifiedHook", pickPoint);

            GameObject tipCam = EngineHost.CreatePrefab("TipCam");
            TipCamController tip = tipCam.AddComponent<TipCamController>();
            Own.Set(tip, "_camera", tipCam.AddComponent<Camera>());
            Own.Set(tip, "positionOffset", new Vector3(0f, -1f, 1f));
            EngineHost.RegisterResource("TipCam", tipCam);

            // The operator seated in the active cab (a blank model): his hands follow the cab's joysticks, his grip its input.
            GameObject operatorModel = EngineHost.CreatePrefab("GalraTix_Operator");
            operatorModel.AddComponent<Animator>();
            operatorModel.AddComponent<OperatorAnimationController>();
            Fill(operatorModel.AddComponent<OperatorHandPositioning>());
            EngineHost.RegisterResource("GalraTix_Operator", operatorModel);

            // A hoist line's cable solver: the rigging builder gives it the line's two ends as links.
            GameObject hoistSolver = EngineHost.CreatePrefab("A1AhoistPullSolver");
            hoistSolver.AddComponent<Filo.Cable>();
            EngineHost.RegisterResource("A1AhoistPullSolver", hoistSolver);
        }

        // A blank asset of art (a picture, a sound) under its name.
        static T Blank<T>(string name) where T : Object
        {
            T asset = (T)System.Activator.CreateInstance(typeof(T), true);
            asset.name = name;
            return asset;
        }
    }
}
