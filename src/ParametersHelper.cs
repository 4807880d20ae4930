/*
 * Turns raw JSON object parameters into the matching settings subclass with LitJson. The
 * one-argument ParseObjectParams first calls GetObjectType, which streams the JSON for the value
 * after a "Type" token and parses it as an EObjectType. It then deserializes the whole string
 * again into the class chosen for that type. The two-argument overload skips the scan and picks
 * the class from a PossibleShapes value the caller supplies. A type that is unrecognised or
 * missing falls back to CustomSettingsParameter.
 */
using UnityEngine;
using LitJson;

public static class ParametersHelper {
	/// <summary>
	/// Compared with the text of every token the reader yields, so a property name equal to "Type"
	/// and a string value equal to "Type" both match.
	/// </summary>
	private const string TYPE_TOKEN = "Type";

	/// <summary>
	/// The JSON is read twice, once in GetObjectType and once in JsonMapper.ToObject. The result's
	/// runtime type is the subclass chosen below, but it is returned as the base settings class, so
	/// callers must cast it to reach subclass fields.
	/// </summary>
	public static BaseObjectSettingsParameter ParseObjectParams(string aRawParams) {
		BaseObjectSettingsParameter result = null;
		switch (ParametersHelper.GetObjectType(aRawParams)) {
		case EObjectType.Box:
			result = JsonMapper.ToObject<BoxSettingsParameter>(aRawParams);
			break;
		case EObjectType.Cylinder:
			result = JsonMapper.ToObject<CylinderSettingsParameter>(aRawParams);
			break;
		case EObjectType.ZCylinder:
			result = JsonMapper.ToObject<ZCylinderSettingsParameter>(aRawParams);
			break;
		case EObjectType.Text:
			result = JsonMapper.ToObject<TextSettingsParameter>(aRawParams);
			break;
		case EObjectType.Sphere:
			result = JsonMapper.ToObject<SphereSettingsParameter>(aRawParams);
			break;
		case EObjectType.Crane:
			result = JsonMapper.ToObject<CraneSettingParameter>(aRawParams);
			break;
                    // Complex objects are built as a plain WidthHeightLengthSettingsParameter,
                    // with no box-specific fields.
                    case EObjectType.Complex:
                        result = JsonMapper.ToObject<WidthHeightLengthSettingsParameter>(aRawParams);
                        break;
                    case EObjectType.SupportLine:
                        result = JsonMapper.ToObject<SupportLinesParameter>(aRawParams);
		break;
		case EObjectType.Dimension:
			result = JsonMapper.ToObject<DimensionsSettingsParameter>(aRawParams);
			break;
		case EObjectType.Ground:
			result = JsonMapper.ToObject<GroundSettingsParameter>(aRawParams);
			break;
		case EObjectType.Map:
			result = JsonMapper.ToObject<MapObjectSettingsParameter>(aRawParams);
			break;
                    case EObjectType.Pen:
                        result = JsonMapper.ToObject<PenObjectSettingsParameter>(aRawParams);
                        break;
                    case EObjectType.Verts:
                        result = JsonMapper.ToObject<VertObjectSettingsParameter>(aRawParams);
                        break;
                    // EObjectType.Custom ends up here. GetObjectType returns it when the type is
                    // missing or cannot be parsed, and any other member without its own case also
                    // lands here.
                    default:
			result = JsonMapper.ToObject<CustomSettingsParameter>(aRawParams);
			break;
		}

		return result;
	}

	/// <summary>
	/// Picks the class from the caller's shape without reading the JSON first. ConstrBuilding,
	/// Beam, LatticeSection, TiltUpPanel, Complex and Rope all map to
	/// WidthHeightLengthSettingsParameter.
	/// </summary>
	public static BaseObjectSettingsParameter ParseObjectParams(string aRawParams, PossibleShapes type) {
		BaseObjectSettingsParameter result = null;
		switch (type) {
		case PossibleShapes.Box:
			result = JsonMapper.ToObject<BoxSettingsParameter>(aRawParams);
			break;
		case PossibleShapes.ZCylinder:
			result = JsonMapper.ToObject<ZCylinderSettingsParameter>(aRawParams);
			break;
		case PossibleShapes.Cylinder:
			result = JsonMapper.ToObject<CylinderSettingsParameter>(aRawParams);
			break;
		case PossibleShapes.Text:
			result = JsonMapper.ToObject<TextSettingsParameter>(aRawParams);
			break;
		case PossibleShapes.Sphere:
			result = JsonMapper.ToObject<SphereSettingsParameter>(aRawParams);
			break;
		case PossibleShapes.ConstrBuilding:
			result = JsonMapper.ToObject<WidthHeightLengthSettingsParameter>(aRawParams);
			break;
		case PossibleShapes.Beam:
			result = JsonMapper.ToObject<WidthHeightLengthSettingsParameter>(aRawParams);
			break;
		case PossibleShapes.LatticeSection:
			result = JsonMapper.ToObject<WidthHeightLengthSettingsParameter>(aRawParams);
			break;
		case PossibleShapes.TiltUpPanel:
			result = JsonMapper.ToObject<WidthHeightLengthSettingsParameter>(aRawParams);
			break;
		case PossibleShapes.Ground:
			result = JsonMapper.ToObject<GroundSettingsParameter>(aRawParams);
			break;
		case PossibleShapes.Complex:
			result = JsonMapper.ToObject<WidthHeightLengthSettingsParameter>(aRawParams);
			break;
		case PossibleShapes.Custom:
			result = JsonMapper.ToObject<CustomSettingsParameter>(aRawParams);
			break;
		case PossibleShapes.Rope:
			result = JsonMapper.ToObject<WidthHeightLengthSettingsParameter>(aRawParams);
			break;
		case PossibleShapes.Map:
			result = JsonMapper.ToObject<MapObjectSettingsParameter>(aRawParams);
			break;
                   case PossibleShapes.Pen:
                        result = JsonMapper.ToObject<PenObjectSettingsParameter>(aRawParams);
                        break;
                   case PossibleShapes.Verts:
                        result = JsonMapper.ToObject<VertObjectSettingsParameter>(aRawParams);
                        break;
                   // NONE deserializes nothing and returns null, so callers must check the result.
                   case PossibleShapes.NONE:
                        break;
                   default:
			// Any shape member without its own case is read as custom settings.
			result = JsonMapper.ToObject<CustomSettingsParameter>(aRawParams);
			break;
		}

		return result;
	}

	/// <summary>
	/// Returns the value of the first token that follows a "Type" token. For {"ID":3,"Type":"Box"}
	/// the reader yields the object start, "ID", 3 and "Type", which sets the flag, then "Box",
	/// which Enum.Parse turns into EObjectType.Box.
	/// </summary>
	public static EObjectType GetObjectType(string aRawParams) {
		JsonReader reader = new JsonReader(aRawParams);
		bool typeTokenSeen = false;

		while (reader.Read()) {
			if (typeTokenSeen) {
				EObjectType result = EObjectType.Custom;
				try {
					// Enum.Parse is case-sensitive here, so "box" throws, and so does a name that
					// is not a member. A non-string or null next token, such as a number or an
					// object start, also fails at the cast or the parse. Each failure is logged
					// and Custom is returned.
					result = (EObjectType)System.Enum.Parse(typeof(EObjectType), (string)reader.Value);
				}
				catch (System.Exception ex) {
					Debug.Log(ex.Message);
				}

				return result;
			}

			// Only the first match counts, even inside a nested object or where "Type" appears as
			// a value, because the loop returns on the very next token.
			if (reader.Value != null && reader.Value.ToString() == ParametersHelper.TYPE_TOKEN) {
				typeTokenSeen = true;
			}
		}
		// JSON without any "Type" token is treated as custom.
		return EObjectType.Custom;
	}
}
