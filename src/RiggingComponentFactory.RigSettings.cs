using System;
using TalraRix.Console;
using TalraRix.Realism.Shared.Support;
using TalraRix.Scripts.Audio;
using TalraRix.Scripts.Building;
using TalraRix.Scripts.Cranes.Parts;
using TalraRix.Scripts.Crt;
using TalraRix.Scripts.Hook;
using TalraRix.Scripts.Interactables;
using TalraRix.Scripts.Physics.Objects;
using TalraRix.Scripts.Savegames.Scenes;
using TalraRix.Scripts.Singletons;
using TalraRix.Scripts.Support;
using TalraRix.Scripts.UI;
using TalraRix.Scripts.UI.Constructor;
using TalraRix.Scripts.Unity.Physics.Nodes;
using TalraRix.Settings;
using UnityEngine;
using System.Collections.Generic;
using Battlehub.RTCommon;
using Plugins.Outline;
using Object = UnityEngine.Object;
using Quaternion = UnityEngine.Quaternion;
using Random = UnityEngine.Random;
using Transform = UnityEngine.Transform;
using Vector3 = UnityEngine.Vector3;
using Sirenix.OdinInspector;

public partial class RiggingComponentFactory : IXTELIXSingleton<RiggingComponentFactory>
{
    
    /// <summary>
    /// Measured vertically from the headline down to the leg attachment, not along the leg itself.
    /// </summary>
    public float HookHeight { get; set; } = 8f; // Y-DISTANCE OF LEGS FROM HEADLINE
    public float Length { get; set; } = 15f; // LEGS TOTAL LENGTH
    public float Height { get; set; } = 1f; // HEADLINE
    public float Width { get; set; } = 0.5f; // HEADLINE
    
    /// <summary>
    /// Counts are per leg, so the total lug count grows with the number of legs.
    /// </summary>
    public int UpperLiftingLugCount { get; set; } = 1; // NUMBER OF UPPER LIFTING POINTS OF ONE LEG
    public int LowerLiftingLugCount { get; set; } = 1; // NUMBER OF LOWER LIFTING POINTS OF ONE LEG
    
    public float DistanceBetweenUpperHoles { get; set; } = 5f; // Width of the UPPER Rigging Lug
    public float DistanceBetweenLowerHoles { get; set; } = 5f; // Width of the LOWER Rigging Lug
    
    /// <summary>
    /// Offsets are measured from the middle of the legs, so upper and lower lugs are placed
    /// independently.
    /// </summary>
    public float YUpperDistance { get; set; } = 0.25f; // Y-Distance of UPPER Rigging Lug to the middle of the legs
    public float YLowerDistance { get; set; } = 0.25f; // Y-Distance of LOWER Rigging Lug to the middle of the legs

    /// <summary>
    /// Kept serialized but hidden, so the default shackle size survives saves without showing in
    /// the inspector.
    /// </summary>
    [HideInInspector] [SerializeField] private float m_size = 0.457f; // SIZE OF THE DEFAULT SHACKLE
    /// <summary>
    /// Slot diameter of the lug, paired with the shackle size above when fitting a shackle into a
    /// lug.
    /// </summary>
    [HideInInspector] [SerializeField] private float m_diameter = 0.305f; // DIAMETER OF THE RIGGING LUG SLOT
    
    public List<GameObject> RiggingLegs = new List<GameObject>();
    
    public int PartsOfLine = 1;
    public float LegLength = 15;
    public PossibleShapes LoadType = PossibleShapes.Box;
    

    public List<CRPP_RiggingLeg> customRiggingLegsForHardware = new List<CRPP_RiggingLeg>();
    public List<CRPP_RiggingLeg> riggingLegsForHardware = new List<CRPP_RiggingLeg>();

    /// <summary>
    /// Corners named by the sign of X and Z, listed in order around the load.
    /// </summary>
    public enum FourPickPoints
    {
        PosX_PosZ,
        PosX_NegZ,
        NegX_NegZ,
        NegX_PosZ,
    }

    public enum QuickRigSetups
    {
        ONE_SLING,
        TWO_SLINGS,
        THREE_SLINGS,
        FOUR_SLINGS,
        BRIDLE_HITCH,
    }
    
    /// <summary>
    /// Which side of the spreader a lug sits on.
    /// </summary>
    public enum SpreaderLugPositions
    {
        NEGATIVE,
        POSITIVE
    }
}
