/*
 * Gathers types that are shared across the app: shape, object, crane and rigging enums, small data
 * structs, two string constants, interfaces for settings, user-mode and action components, and the
 * asset bundle callback delegate. None of it holds state or runs logic. Several enums pin explicit
 * numbers, so code that stores or compares them as integers depends on those values as well as on
 * the names.
 */
#region

using System;
using UnityEngine;

#endregion

/// <summary>
/// As a struct it is copied on assignment, and a default instance has both flags false and every
/// measurement at 0.
/// </summary>
public struct CustomObjectDimensions
{
	public bool   setRotation, setSize;
	public float  rotation, length, width, height, bottom;
}

//------------------------------------------------------------
//		GENERAL OBJECT
//------------------------------------------------------------

public enum PossibleShapes
{
	/// <summary>
	/// Values run from Custom 0 through Map 13, skip 14, and pin Verts at 15. Complex restarts at
	/// 100, so LOAD is 101, CUSTOM_BY_NAME 102 and CUSTOM_BY_NAME_DRAWABLE 103; Image restarts at
	/// 110, which makes Crane 113.
	/// </summary>
	NONE = -1,
	Custom,
	Box,
	Cylinder,
	Sphere,
	ConstrBuilding,
	Rope,
	LatticeSection, // This is for a Boom Attachment
	Text,
	Ground,
	ZCylinder,
	Beam,
	TiltUpPanel,
	Pen,
	Map,
	Verts = 15,
	Complex = 100,
	LOAD,
	// this is used in a limited manner
	// (info came from sketch, used for hitch specific data)
	CUSTOM_BY_NAME,
	// this is the load block (also refers to Hitch block)
	CUSTOM_BY_NAME_DRAWABLE,
	Image = 110,
	SupportLine,
	Dimension,
	Crane
}

public enum PossibleShapesForJobsiteMenu
{
	/// <summary>
	/// _3D shares 0 with PossibleShapes.Custom, and Box through Map keep the same numbers they have
	/// there (Box 1 to Map 13). Arrow takes 14, which PossibleShapes leaves unused, and Verts is 15
	/// in both enums.
	/// </summary>
	_3D,
	Box,
	Cylinder,
	Sphere,
	ConstrBuilding,
	Rope,
	LatticeSection,
	Text,
	Ground,
	ZCylinder,
	Beam,
	TiltUpPanel,
	Pen,
	Map,
	Arrow,
	Verts
}

public enum EObjectType
{
	/// <summary>
	/// Numbered implicitly from 0 in a different order, so the values differ from PossibleShapes
	/// (Cylinder is 1 here and 2 there) and an integer cast between the two changes the meaning.
	/// </summary>
	Box,
	Cylinder,
	ZCylinder,
	Sphere,
	Text,
	Custom,
	Crane,
	Complex,
	SupportLine,
	Dimension,
	Ground,
	Pen,
	Map,
	Verts
}

public enum DuplicateDir
{
	X_FORWARD,
	X_BACKWARD,
	Z_LEFT,
	Z_RIGHT
}

public enum Face
{
	TOP = 0,
	BOTTOM = 1,
	FRONT = 2,
	BACK = 3,
	LEFT = 4,
	RIGHT = 5
}

// Complex shape Subtype
public enum ComplexShapeSubTypes
{
	/// <summary>
	/// No member has the value 0, which is what default(ComplexShapeSubTypes) holds; the members
	/// run from ConstrBuilding 1 up to Rope 5.
	/// </summary>
	NONE = -1,
	ConstrBuilding = 1,
	Beam,
	LatticeSection,
	TiltUpPanel,
	Rope
}

public static class GlobalConsts
{
	//------------------------------------------------------------
	//		Constants used in Complex Shape	types
	//------------------------------------------------------------
	public const string MASTER_DESTROYED = "MasterDestroyed";

	public const string JOB_SITE_OBJECT_NAME = "Jobsite";
}

// Different text strings (like screenName for userPrefs DB entry)

public enum Scenes
{
	_ProductLauncherNova, // doesnt need to exist anymore--doesnt hurt
	_3DLiftPlanNova,
	_RiggingDesigner,
	_JobsiteDesigner,
	_GalraTix,
	_GalraTixLoaderRoom,
	_GalraTixWeather,
	_Sketchpad,
	_RiggingDesigner2,
	IXTELIXAssetViewer,
	LiftPlanScene,
	_3DLiftPlan
}

/// <summary>
/// If these values are stored as integers, inserting a member renumbers every member after it.
/// </summary>
[Serializable]
public enum EditObjectPanelEditors
{
	change3DObject,
	scaleImageBtnObj,
	m_ShowX,
	m_ShowY,
	m_ShowZ,
	m_ObjectCenterX,
	m_ObjectCenterY,
	m_ObjectCenterZ,
	m_ObjectBottom,
	m_X1,
	m_Y1,
	m_Z1,
	m_X2,
	m_Y2,
	m_Z2,
	m_ObjectLength,
	m_ObjectWidth,
	m_ObjectHeight,
	m_ObjectDepth,
	m_ObjectSize,
	m_ObjectDiameter,
	m_Radius,
	m_Sag,
	m_ObjectRotation,
	m_ObjectAngle,
	m_ObjectColor,
	m_ObjectTransparent,
	TextPropertiesContainer,
	m_TextToDisplay,
	m_FontSize,
	m_Image,
	uploadImageButton,
	TiltUpPanelContainer,
	m_Hollow,
	m_Floors,
	m_BackgroundText,
	m_BoldText,
	m_UnderlineText,
	m_ArrowStyle,
	m_BackgrounColor,
	m_OutlineThickness,
	m_OutlineColor,
	m_Address,
	m_Latitude,
	m_Longitude,
	MapDetailsSection,
	m_Thickness,
	DescriptionContainer,
	PositionContainer,
	DimensionsContainer,
	CustomizationsContainer,
	DuplicateContainer,
	BuildingDetailsSection
}

public enum CraneParts
{
	/// <summary>
	/// Matches CraneLevel's numbers from Base 1 to Boom 9, then diverges: JibGantry is 10 here but
	/// 11 in CraneLevel, where BOOMATTACHMENT takes 10.
	/// </summary>
	NotSet,
	Base,
	Carrier,
	Tower,
	Slewing,
	CounterJib,
	Gantry,
	GantrySupport,
	BoomCylinder,
	Boom,
	JibGantry,
	JibGantry2,
	JibInsert,
	Jib,
	Jib2,
	RiggingBase,
	Rigging,
	Load
}

public enum RiggingType
{
	none,
	headacheBall,
	hook,
	spreaderBar,
	snatchBlock,
	sling,
	liftingLug,
	link,
	shackle,
	load,
	slingJoint,
	chain
}

// keep track of layers
public enum ObjectLayer
{
	// unity used layers
	DEFAULT = 0,
	/// <summary>
	/// Values are Unity layer indexes, not masks; the mask for CRANE is 1 &lt;&lt; 17 = 131072.
	/// </summary>
	TERRAIN = 13,
	CRANE = 17,
	OBSTRUCTION = 18,

	// new layers
	HIDE_FROM_VRCAMERA = 19
}

public enum EDimensionModes
{
	None = 0,
	Obscurable = 1
}

public struct CutoutType
{
	public string name;
	public float x;
	public float y;
	public float w;
	public float h;
	public int index;
}

public enum EWorldUnit
{
	Foot = 0,
	Meter = 1
}

//------------------------------------------------------------
//		Subapps
//------------------------------------------------------------
public enum SubApps
{
	None,
	Sketchpad,
	JobsiteDesigner,
	_RiggingDesigner,
	_GalraTix,
	_RiggingDesigner2
}

//------------------------------------------------------------
//		UserModes
//------------------------------------------------------------
public enum EUserModes
{
	View,
	Edit,
	Print,
	ImageScale,
	EditJobsite,
	SearchSetup,
	CustomRigging
}

public enum CraneLevel
{
	BASE = 1,
	CARRIER,
	TOWER,
	SLEWING,
	COUNTERJIB,
	GANTRY,
	GANTRYSUPPORT,
	BOOMCYLINDER,
	BOOM,
	BOOMATTACHMENT,
	JIBGANTRY,
	JIBGANTRY2,
	JIBINSERT,
	JIB,
	JIB2,
	RIGGINGBASE,
	HOISTLINE,
	RIGGING,
	LOAD,
	/// <summary>
	/// Counting up from BASE = 1 puts MAX at 20, and VPC is pinned to the same 20, so the two
	/// compare equal; VPCBEAM and VPCSTRAP follow as 21 and 22.
	/// </summary>
	MAX,
	VPC = 20,
	VPCBEAM,
	VPCSTRAP
}

public enum RiggingJoint
{
	fixedJoint,
	configurableJoint
}

public enum FloatType
{
	feetMeters = 0,
	inchesCentimeters = 10,
	lbsTons = 20,
	angle = 30,
	noUnits = 200,
	percent = 300,
	psi = 400,
	psf = 500,
	lb_ft = 600,
	ImperialTons = 800
}

public interface ISettingHolder
{
	void ChangeSettings(Settings aAppSettings);
	/// <summary>
	/// The ref parameter lets an implementer write into, or replace, the caller's Settings
	/// variable.
	/// </summary>
	void FetchSettings(ref Settings aAppSettings);
}

/// <summary>
/// Used to change the outlook of the application based on the current user mode
/// </summary>
public interface IUserModeAffected
{
	void ChangeUserMode(EUserModes aMode);
}

public interface ICompleteAction
{
	Action ActionComplete { get; set; }
}

public interface IHaveActionButton : ICompleteAction
{
	void ToggleAction();
	void StartAction();
	void CancelAction();
}

public interface IHaveLabel
{
	void SetLabel(string label);
}

/// <summary>
/// Callback for the asset bundles load
/// </summary>
/// <param name="aUrl"></param>
/// <param name="aBundle"></param>
public delegate void AssetLoaderEvent(string aUrl, AssetBundle aBundle);

public struct UnitSystem
{
	public string Imperial;
	public string Metric;
}

public enum Units
{
	IMPERIAL_DECIMAL,
	METRIC,
	IMPERIAL_FEET_INCHES
}
