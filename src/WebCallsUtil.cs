/*
 * Builds JSON-style text messages by joining key/value pairs and sends them out or applies them
 * inside the app. ExternalCall turns a function name and arguments into the text "Name(args);" and
 * posts it through CommLineOut. Other methods hand the JSON straight to CommLineIn or the scene
 * manager's CommandLineIn, or call Commander, and nothing goes out. The CreateParam and JsonString
 * helpers make the "key":value pieces that callers join with commas and wrap in braces. Behaviour
 * depends on shared state: URILibrary.RequiresServer, GlobalSettings.currentUserMode and
 * ActiveCraneID, and the active sub-app in DoNotDestroyData.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Has no fields of its own. Every method reads shared state only through singletons, static
/// settings and scene lookups, so each call needs those objects to exist when it runs.
/// </summary>
public static class WebCallsUtil
{
    /// <summary>
    /// Sends one setting as an object with a single pair, and the value is always quoted. For
    /// example, ("Units","Feet") posts SettingEdited({"Units":"Feet"});.
    /// </summary>
    public static void SettingsEdited(string paramName, string paramValue)
    {
        ExternalCall("SettingEdited", CreateParam(paramName, paramValue));
    }

    /// <summary>
    /// Joins every pair into one object, with a comma after each pair but the last and the closing
    /// brace after the last. For example, [("A","1"),("B","2")] builds {"A":"1","B":"2"}, with
    /// every value a quoted string. For an empty list the loop never runs, so only the opening
    /// brace is passed on.
    /// </summary>
    public static void SettingsEdited(List<Tuple<string, string>> paramNameValues)
    {
        string parameters = "{";
        for (int i = 0; i < paramNameValues.Count; i++)
        {
            if (i < paramNameValues.Count - 1)
            {
                parameters += CreateParamNoBrackets(paramNameValues[i].Item1, paramNameValues[i].Item2) + ",";
            }
            else
            {
                parameters += CreateParamNoBrackets(paramNameValues[i].Item1, paramNameValues[i].Item2) + "}";
            }
        }
        ExternalCall("SettingEdited", parameters);
    }

    /// <summary>
    /// The four GenericCall overloads send one pair under a function name the caller chooses. The
    /// C# type of the value picks the CreateParamNoBrackets overload, so it decides whether the
    /// value goes quoted, as a bare number or as a lowercase boolean.
    /// </summary>
    public static void GenericCall(string functionName, string paramName, string paramValue)
    {
        ExternalCall(functionName, "{" + CreateParamNoBrackets(paramName, paramValue) + "}");
    }

    public static void GenericCall(string functionName, string paramName, bool paramValue)
    {
        ExternalCall(functionName, "{" + CreateParamNoBrackets(paramName, paramValue) + "}");
    }

    public static void GenericCall(string functionName, string paramName, int paramValue)
    {
        ExternalCall(functionName, "{" + CreateParamNoBrackets(paramName, paramValue) + "}");
    }

    public static void GenericCall(string functionName, string paramName, float paramValue)
    {
        ExternalCall(functionName, "{" + CreateParamNoBrackets(paramName, paramValue) + "}");
    }

    /// <summary>
    /// Returns a quoted JSON string literal with quotes and backslashes escaped, so odd names or
    /// values stay inside their own quotes. A null is written as the empty string, which gives "".
    /// </summary>
    private static string JsonString(string value)
    {
        // A lone string is no JSON document to JsonMapper.ToJson, so it is written without that check.
        JsonWriter writer = new JsonWriter { Validate = false };
        writer.Write(value ?? string.Empty);
        return writer.ToString();
    }

    /// <summary>
    /// Returns a complete object with one pair and both sides quoted. CreateMultiParam below
    /// returns exactly the same text.
    /// </summary>
    public static string CreateParam(string paramName, string paramValue)
    {
        return "{" + JsonString(paramName) + ":" + JsonString(paramValue) + "}";
    }
    /// <summary>
    /// Returns a pair without braces, for callers that join several pairs with commas and add the
    /// braces themselves.
    /// </summary>
    public static string CreateParamNoBrackets(string paramName, string paramValue)
    {
        return JsonString(paramName) + ":" + JsonString(paramValue);
    }
    /// <summary>
    /// The int is added as plain digits without quotes, so ("ID",7) gives "ID":7, a JSON number.
    /// </summary>
    public static string CreateParamNoBrackets(string paramName, int paramValue)
    {
        return JsonString(paramName) + ":" + paramValue;
    }
    /// <summary>
    /// The invariant culture keeps the decimal point a dot on any locale. For example, 1.5f gives
    /// "X":1.5 and never 1,5, which a parser would read as a second, broken pair.
    /// </summary>
    public static string CreateParamNoBrackets(string paramName, float paramValue)
    {
        return JsonString(paramName) + ":" + paramValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string CreateParamNoBrackets(string paramName, Vector3[] paramValue)
    {
        return JsonString(paramName) + ":" + paramValue;
    }

    /// <summary>
    /// bool.ToString gives True or False, and lowering it gives the JSON literals true and false.
    /// </summary>
    public static string CreateParamNoBrackets(string paramName, bool paramValue)
    {
        return JsonString(paramName) + ":" + paramValue.ToString().ToLower();
    }

    /// <summary>
    /// The value is added raw, so the caller must pass text that is already a valid JSON token,
    /// such as "5", "true" or a string already in quotes. It is used where an ID or enum number
    /// must stay unquoted.
    /// </summary>
    public static string CreateParamNoBracketsNonString(string paramName, string paramValue)
    {
        return JsonString(paramName) + ":" + paramValue;
    }

    /// <summary>
    /// Gives the same result as CreateParam, a one-pair object with both sides quoted.
    /// </summary>
    public static string CreateMultiParam(string paramName, string paramValue)
    {
        return "{" + JsonString(paramName) + ":" + JsonString(paramValue) + "}";
    }

    /// <summary>
    /// Writes the dimension object by hand and passes it straight to the scene manager's
    /// CommandLineIn.AddObject, so nothing is posted out. It takes a fresh ID from
    /// Utilities.AssignNewId, always uses "Jobsite" as Parent, and isZPickPoint only picks the
    /// description text. Both points are sent in full as X1 to Z2, with zero offsets and
    /// IgnoreCollisions set to true.
    /// </summary>
    public static void AddDimension(Vector3 point1, Vector3 point2, bool isZPickPoint)
    {
        string parent = "Jobsite";
        int GUID = Utilities.AssignNewId();
        string description = isZPickPoint ? "Z-Distance between Pick Points" : "X-Distance between Pick Points";
        string command = "{\"Parent\":\"" + parent +
                "\"," + "\"Type\":\"Dimension\"" +
                "," + "\"ID\":" + GUID +
                "," + "\"Description\":\"" + description + "\"" +
                "," + "\"IgnoreCollisions\":true" +
                "," + "\"X1\":" + point1.x +
                "," + "\"Y1\":" + point1.y +
                "," + "\"Z1\":" + point1.z +
                "," + "\"X2\":" + point2.x +
                "," + "\"Y2\":" + point2.y +
                "," + "\"Z2\":" + point2.z +
                "," + "\"Offset\":0.0,"
                + "\"YOffset\":0.0" + "}";
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddObject(command);
    }
    /// <summary>
    /// Builds an object command from the placement arguments and gives it to the scene manager's
    /// CommandLineIn.AddObject. Only the keys written here are sent. RotX goes as RotationX, and
    /// ScaleX, ScaleY and ScaleZ go as Length, Depth and Width, in that order.
    /// </summary>
    public static void AddObject(string Parent, int id, string url, int version, string description, float X, float Y, float Z, float RotX, float RotY, float RotZ, float ScaleX, float ScaleY, float ScaleZ, int addToParentLast = 0)
    {
        string command = "{" + CreateParamNoBrackets("Parent", Parent) +
            "," + CreateParamNoBrackets("ID", id) +
            "," + CreateParamNoBrackets("Version", version) +
            "," + CreateParamNoBrackets("Description", description) +
            "," + CreateParamNoBrackets("X", X) +
            "," + CreateParamNoBrackets("Y", Y) +
            "," + CreateParamNoBrackets("Z", Z) +
            "," + CreateParamNoBrackets("RotationX", RotX) +
            "," + CreateParamNoBrackets("Length", ScaleX) +
            "," + CreateParamNoBrackets("Depth", ScaleY) +
            "," + CreateParamNoBrackets("Width", ScaleZ) + "}";
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.AddObject(command);
    }

    //Default jobsite objects
    public static void CreateDefaultJobsiteObject(PossibleShapes ShapeIn, Vector3 Position)
    {
        // Posts CreateJobsiteObject with the shape's enum integer as Shape. Only the position's x
        // and z are sent, and its y is never read. Sizes start at zero except for Map.
        switch (ShapeIn)
        {
            // Cylinder and ZCylinder send the same pairs. They differ only in Rotation, which is 0
            // here and 90 for ZCylinder.
            case PossibleShapes.Cylinder:
                {
                    ExternalCall("CreateJobsiteObject",
                        "{" + CreateParamNoBrackets("Shape", (int)ShapeIn) +
                        "," + CreateParamNoBrackets("Size", 0) +
                        "," + CreateParamNoBrackets("Diameter", 0) +
                        "," + CreateParamNoBrackets("X", Position.x) +
                        "," + CreateParamNoBrackets("Bottom", 0) +
                        "," + CreateParamNoBrackets("Z", Position.z) +
                        "," + CreateParamNoBrackets("Angle", 0) +
                        "," + CreateParamNoBrackets("Rotation", 0) + ",}");
                }
                break;
            case PossibleShapes.ZCylinder:
                {
                    ExternalCall("CreateJobsiteObject",
                        "{" + CreateParamNoBrackets("Shape", (int)ShapeIn) +
                        "," + CreateParamNoBrackets("Size", 0) +
                        "," + CreateParamNoBrackets("Diameter", 0) +
                        "," + CreateParamNoBrackets("X", Position.x) +
                        "," + CreateParamNoBrackets("Bottom", 0) +
                        "," + CreateParamNoBrackets("Z", Position.z) +
                        "," + CreateParamNoBrackets("Angle", 0) +
                        "," + CreateParamNoBrackets("Rotation", 90) + ",}");
                }
                break;
            case PossibleShapes.Rope:
                {
                    // Rope sends no arguments. ExternalCall finds no brace in the text and turns
                    // it into RopeObjectAdded({});.
                    ExternalCall("RopeObjectAdded");
                    break;
                }
            // Map gets a 256 by 256 footprint and a 0.1 height, each passed through
            // ExtensionMethods.ToFeet. It sits at Bottom -0.05, is turned 180 for both Angle and
            // Rotation, and has Showmap set to true.
            case PossibleShapes.Map:
                {
                    ExternalCall("CreateJobsiteObject",
                        "{" + CreateParamNoBrackets("Shape", (int)ShapeIn) +
                        "," + CreateParamNoBrackets("Length", ExtensionMethods.ToFeet(256, false)) +
                        "," + CreateParamNoBrackets("Width", ExtensionMethods.ToFeet(256, false)) +
                        "," + CreateParamNoBrackets("Height", ExtensionMethods.ToFeet(0.1f, false)) +
                        "," + CreateParamNoBrackets("X", Position.x) +
                        "," + CreateParamNoBrackets("Bottom", -0.05f) +
                        "," + CreateParamNoBrackets("Z", Position.z) +
                        "," + CreateParamNoBrackets("Angle", 180) +
                        "," + CreateParamNoBrackets("Showmap", true) +
                        "," + CreateParamNoBrackets("Rotation", 180) + ",}");
                    break;
                }
            // Any other shape value is sent with zero Length, Width, Height, Bottom, Angle and
            // Rotation, and only its x and z position.
            default:
                {
                    ExternalCall("CreateJobsiteObject",
                        "{" + CreateParamNoBrackets("Shape", (int)ShapeIn) +
                        "," + CreateParamNoBrackets("Length", 0) +
                        "," + CreateParamNoBrackets("Width", 0) +
                        "," + CreateParamNoBrackets("Height", 0) +
                        "," + CreateParamNoBrackets("X", Position.x) +
                        "," + CreateParamNoBrackets("Bottom", 0) +
                        "," + CreateParamNoBrackets("Z", Position.z) +
                        "," + CreateParamNoBrackets("Angle", 0) +
                        "," + CreateParamNoBrackets("Rotation", 0) + ",}");
                }
                break;
        }


    }

    /// <summary>
    /// Reports the final box geometry, colour text and image URL under BoxScalingFinished. The type
    /// of each field picks its CreateParamNoBrackets overload, so floats go with a dot as the
    /// decimal point.
    /// </summary>
    public static void BoxScalingFinished(BoxSettingsParameter BoxSettings)
    {
        ExternalCall("BoxScalingFinished",
                    "{" + CreateParamNoBrackets("ID", BoxSettings.ID) +
                    "," + CreateParamNoBrackets("Length", BoxSettings.Length) +
                    "," + CreateParamNoBrackets("Width", BoxSettings.Width) +
                    "," + CreateParamNoBrackets("Depth", BoxSettings.Depth) +
                    "," + CreateParamNoBrackets("X", BoxSettings.X) +
                    "," + CreateParamNoBrackets("Y", BoxSettings.Y) +
                    "," + CreateParamNoBrackets("Z", BoxSettings.Z) +
                    "," + CreateParamNoBrackets("RotationX", BoxSettings.RotationX) +
                    "," + CreateParamNoBrackets("Rotation", BoxSettings.Rotation) +
                    "," + CreateParamNoBrackets("Angle", BoxSettings.Angle) +
                    "," + CreateParamNoBrackets("Color", BoxSettings.strColor) +
                    "," + CreateParamNoBrackets("ImageURL", BoxSettings.ImageURL) + "}");
    }

    /// <summary>
    /// Sends the same kind of report for a vertical cylinder: Size, Radius, position, Rotation,
    /// colour and image URL.
    /// </summary>
    public static void ZCylinderScalingFinished(ZCylinderSettingsParameter ZCylSettings)
    {
        ExternalCall("ZCylinderScalingFinished",
                    "{" + CreateParamNoBrackets("ID", ZCylSettings.ID) +
                    "," + CreateParamNoBrackets("Size", ZCylSettings.Size) +
                    "," + CreateParamNoBrackets("Radius", ZCylSettings.Radius) +
                    "," + CreateParamNoBrackets("X", ZCylSettings.X) +
                    "," + CreateParamNoBrackets("Y", ZCylSettings.Y) +
                    "," + CreateParamNoBrackets("Z", ZCylSettings.Z) +
                    "," + CreateParamNoBrackets("Rotation", ZCylSettings.Rotation) +
                    "," + CreateParamNoBrackets("Color", ZCylSettings.strColor) +
                    "," + CreateParamNoBrackets("ImageURL", ZCylSettings.ImageURL) + "}");
    }

    /// <summary>
    /// Sends the same as the ZCylinder report but without a Rotation pair.
    /// </summary>
    public static void CylinderScalingFinished(CylinderSettingsParameter CylinderSettings)
    {
        ExternalCall("CylinderScalingFinished",
                    "{" + CreateParamNoBrackets("ID", CylinderSettings.ID) +
                    "," + CreateParamNoBrackets("Size", CylinderSettings.Size) +
                    "," + CreateParamNoBrackets("Radius", CylinderSettings.Radius) +
                    "," + CreateParamNoBrackets("X", CylinderSettings.X) +
                    "," + CreateParamNoBrackets("Y", CylinderSettings.Y) +
                    "," + CreateParamNoBrackets("Z", CylinderSettings.Z) +
                    "," + CreateParamNoBrackets("Color", CylinderSettings.strColor) +
                    "," + CreateParamNoBrackets("ImageURL", CylinderSettings.ImageURL) + "}");
    }

    /// <summary>
    /// A sphere reports only its Radius with position, colour and image URL.
    /// </summary>
    public static void SphereScalingFinished(SphereSettingsParameter SphereSettings)
    {
        ExternalCall("SphereScalingFinished",
                    "{" + CreateParamNoBrackets("ID", SphereSettings.ID) +
                    "," + CreateParamNoBrackets("Radius", SphereSettings.Radius) +
                    "," + CreateParamNoBrackets("X", SphereSettings.X) +
                    "," + CreateParamNoBrackets("Y", SphereSettings.Y) +
                    "," + CreateParamNoBrackets("Z", SphereSettings.Z) +
                    "," + CreateParamNoBrackets("Color", SphereSettings.strColor) +
                    "," + CreateParamNoBrackets("ImageURL", SphereSettings.ImageURL) + "}");
    }

    /// <summary>
    /// A ground report also carries OriginX, OriginY and OriginZ besides its size, position and
    /// rotation.
    /// </summary>
    public static void GroundScalingFinished(GroundSettingsParameter GroundSettings)
    {
        ExternalCall("GroundScalingFinished",
                    "{" + CreateParamNoBrackets("ID", GroundSettings.ID) +
                    "," + CreateParamNoBrackets("Length", GroundSettings.Length) +
                    "," + CreateParamNoBrackets("Width", GroundSettings.Width) +
                    "," + CreateParamNoBrackets("Depth", GroundSettings.Depth) +
                    "," + CreateParamNoBrackets("X", GroundSettings.X) +
                    "," + CreateParamNoBrackets("Y", GroundSettings.Y) +
                    "," + CreateParamNoBrackets("Z", GroundSettings.Z) +
                    "," + CreateParamNoBrackets("OriginX", GroundSettings.OriginX) +
                    "," + CreateParamNoBrackets("OriginY", GroundSettings.OriginY) +
                    "," + CreateParamNoBrackets("OriginZ", GroundSettings.OriginZ) +
                    "," + CreateParamNoBrackets("Rotation", GroundSettings.Rotation) +
                    "," + CreateParamNoBrackets("Color", GroundSettings.strColor) +
                    "," + CreateParamNoBrackets("ImageURL", GroundSettings.ImageURL) + "}");
    }

    /// <summary>
    /// Uses the GroundScalingFinished function name again but sends only ID and ImageURL, so the
    /// receiver gets an update that changes just the image.
    /// </summary>
    public static void SetGroundURL(GroundSettingsParameter GroundSettings)
    {
        ExternalCall("GroundScalingFinished",
                    "{" + CreateParamNoBrackets("ID", GroundSettings.ID) +
                    "," + CreateParamNoBrackets("ImageURL", GroundSettings.ImageURL) + "}");
    }

    /// <summary>
    /// Custom objects send their size, position, Rotation and Angle, but no Color or ImageURL.
    /// </summary>
    public static void CustomScalingFinished(CustomSettingsParameter CustomSettings)
    {
        ExternalCall("CustomScalingFinished",
                    "{" + CreateParamNoBrackets("ID", CustomSettings.ID) +
                    "," + CreateParamNoBrackets("Length", CustomSettings.Length) +
                    "," + CreateParamNoBrackets("Width", CustomSettings.Width) +
                    "," + CreateParamNoBrackets("Depth", CustomSettings.Depth) +
                    "," + CreateParamNoBrackets("X", CustomSettings.X) +
                    "," + CreateParamNoBrackets("Y", CustomSettings.Y) +
                    "," + CreateParamNoBrackets("Z", CustomSettings.Z) +
                    "," + CreateParamNoBrackets("Rotation", CustomSettings.Rotation) +
                    "," + CreateParamNoBrackets("Angle", CustomSettings.Angle) + "}");
    }

    /// <summary>
    /// Sends the same pairs as the overload above, plus CopyObjectID as the last pair.
    /// </summary>
    public static void CustomScalingFinished(CustomSettingsParameter CustomSettings, int CopyObjectID)
    {
        ExternalCall("CustomScalingFinished",
                    "{" + CreateParamNoBrackets("ID", CustomSettings.ID) +
                    "," + CreateParamNoBrackets("Length", CustomSettings.Length) +
                    "," + CreateParamNoBrackets("Width", CustomSettings.Width) +
                    "," + CreateParamNoBrackets("Depth", CustomSettings.Depth) +
                    "," + CreateParamNoBrackets("X", CustomSettings.X) +
                    "," + CreateParamNoBrackets("Y", CustomSettings.Y) +
                    "," + CreateParamNoBrackets("Z", CustomSettings.Z) +
                    "," + CreateParamNoBrackets("Rotation", CustomSettings.Rotation) +
                    "," + CreateParamNoBrackets("Angle", CustomSettings.Angle) +
                    "," + CreateParamNoBrackets("CopyObjectID", CopyObjectID) + "}");
    }

    /// <summary>
    /// Complex objects send size, position, Rotation, Angle and Color, but no ImageURL.
    /// </summary>
    public static void ComplexObjectScalingFinished(WidthHeightLengthSettingsParameter ComplexSettings)
    {
        ExternalCall("ComplexObjectScalingFinished",
                    "{" + CreateParamNoBrackets("ID", ComplexSettings.ID) +
                    "," + CreateParamNoBrackets("Length", ComplexSettings.Length) +
                    "," + CreateParamNoBrackets("Width", ComplexSettings.Width) +
                    "," + CreateParamNoBrackets("Depth", ComplexSettings.Depth) +
                    "," + CreateParamNoBrackets("X", ComplexSettings.X) +
                    "," + CreateParamNoBrackets("Y", ComplexSettings.Y) +
                    "," + CreateParamNoBrackets("Z", ComplexSettings.Z) +
                    "," + CreateParamNoBrackets("Rotation", ComplexSettings.Rotation) +
                    "," + CreateParamNoBrackets("Angle", ComplexSettings.Angle) +
                    "," + CreateParamNoBrackets("Color", ComplexSettings.strColor) + "}");
    }

    /// <summary>
    /// Sends the same pairs as the overload above, plus CopyObjectID at the end.
    /// </summary>
    public static void ComplexObjectScalingFinished(WidthHeightLengthSettingsParameter ComplexSettings, int CopyObjectID)
    {
        ExternalCall("ComplexObjectScalingFinished",
                    "{" + CreateParamNoBrackets("ID", ComplexSettings.ID) +
                    "," + CreateParamNoBrackets("Length", ComplexSettings.Length) +
                    "," + CreateParamNoBrackets("Width", ComplexSettings.Width) +
                    "," + CreateParamNoBrackets("Depth", ComplexSettings.Depth) +
                    "," + CreateParamNoBrackets("X", ComplexSettings.X) +
                    "," + CreateParamNoBrackets("Y", ComplexSettings.Y) +
                    "," + CreateParamNoBrackets("Z", ComplexSettings.Z) +
                    "," + CreateParamNoBrackets("Rotation", ComplexSettings.Rotation) +
                    "," + CreateParamNoBrackets("Angle", ComplexSettings.Angle) +
                    "," + CreateParamNoBrackets("Color", ComplexSettings.strColor) +
                    "," + CreateParamNoBrackets("CopyObjectID", CopyObjectID) + "}");
    }

    /// <summary>
    /// The function name comes from complexScalingCmd, so one layout of pairs serves several
    /// commands. Unlike the other BoxScalingFinished overload, it sends no ImageURL.
    /// </summary>
    public static void BoxScalingFinished(WidthHeightLengthSettingsParameter BoxSettings, string complexScalingCmd)
    {
        ExternalCall(complexScalingCmd,
                    "{" + CreateParamNoBrackets("ID", BoxSettings.ID) +
                    "," + CreateParamNoBrackets("Length", BoxSettings.Length) +
                    "," + CreateParamNoBrackets("Width", BoxSettings.Width) +
                    "," + CreateParamNoBrackets("Depth", BoxSettings.Depth) +
                    "," + CreateParamNoBrackets("X", BoxSettings.X) +
                    "," + CreateParamNoBrackets("Y", BoxSettings.Y) +
                    "," + CreateParamNoBrackets("Z", BoxSettings.Z) +
                    "," + CreateParamNoBrackets("RotationX", BoxSettings.RotationX) +
                    "," + CreateParamNoBrackets("Rotation", BoxSettings.Rotation) +
                    "," + CreateParamNoBrackets("Angle", BoxSettings.Angle) +
                    "," + CreateParamNoBrackets("Color", BoxSettings.strColor) + "}");
    }

    /// <summary>
    /// Text objects report under ObjectSettingEdited, not under a scaling function name. The report
    /// carries the displayed text and its styling: background, outline, bold and underline.
    /// </summary>
    public static void TextScalingFinished(TextSettingsParameter TextSettings)
    {
        ExternalCall("ObjectSettingEdited",
                    "{" + CreateParamNoBrackets("ID", TextSettings.ID) +
                    "," + CreateParamNoBrackets("X", TextSettings.X) +
                    "," + CreateParamNoBrackets("Y", TextSettings.Y) +
                    "," + CreateParamNoBrackets("Z", TextSettings.Z) +
                    "," + CreateParamNoBrackets("Text", TextSettings.TextToDisplay) +
                    "," + CreateParamNoBrackets("Size", TextSettings.Size) +
                    "," + CreateParamNoBrackets("Color", TextSettings.strColor) +
                    "," + CreateParamNoBrackets("Background", TextSettings.Background) +
                    "," + CreateParamNoBrackets("BackgroundColor", TextSettings.BackgroundColor) +
                    "," + CreateParamNoBrackets("OutlineThickness", TextSettings.OutlineThickness) +
                    "," + CreateParamNoBrackets("OutlineColor", TextSettings.OutlineColor) +
                    "," + CreateParamNoBrackets("Bold", TextSettings.Bold) +
                    "," + CreateParamNoBrackets("Underline", TextSettings.Underline) + "}");
    }

    /// <summary>
    /// Z1 and Z2 are negated before sending, while the x and y values pass through unchanged. For
    /// example, a rope end at Z1 = 3 is sent as "Z1":-3.
    /// </summary>
    public static void RopeScalingFinished(RopeSettingsParameter RopeSettings)
    {
        ExternalCall("ObjectSettingEdited",
                    "{" + CreateParamNoBrackets("ID", RopeSettings.ID) +
                    "," + CreateParamNoBrackets("X1", RopeSettings.X1) +
                    "," + CreateParamNoBrackets("Y1", RopeSettings.Y1) +
                    "," + CreateParamNoBrackets("Z1", -RopeSettings.Z1) +
                    "," + CreateParamNoBrackets("X2", RopeSettings.X2) +
                    "," + CreateParamNoBrackets("Y2", RopeSettings.Y2) +
                    "," + CreateParamNoBrackets("Z2", -RopeSettings.Z2) +
                    "," + CreateParamNoBrackets("Radius", RopeSettings.Radius) +
                    "," + CreateParamNoBrackets("Sag", RopeSettings.Sag) +
                    "," + CreateParamNoBrackets("Color", RopeSettings.strColor) + "}");
    }

    /// <summary>
    /// Sends the ID as a number and the URL as a quoted string under the ImageURL key.
    /// </summary>
    public static void ChangeCustomObject(int ID, string URL)
    {
        ExternalCall("ObjectSettingEdited",
                    "{" + CreateParamNoBrackets("ID", ID) +
                    "," + CreateParamNoBrackets("ImageURL", URL) + "}");
    }

    /// <summary>
    /// Works like ChangeCustomObject, but the text goes under the Filename key.
    /// </summary>
    public static void ChangeCustomObjectFileName(int ID, string ImageFile)
    {
        ExternalCall("ObjectSettingEdited",
                    "{" + CreateParamNoBrackets("ID", ID) +
                    "," + CreateParamNoBrackets("Filename", ImageFile) + "}");
    }

    /// <summary>
    /// Sends the ID as a number and each flag as a lowercase JSON boolean, for example
    /// {"ID":5,"ShowLength":true,...}.
    /// </summary>
    public static void ObjectEdited(int ID, bool bShowLength, bool bShowWidth, bool bShowDepth, bool bShowSize, bool bShowDiameter)
    {
        ExternalCall("ObjectSettingEdited", "{" + CreateParamNoBrackets("ID", ID) +
               "," + CreateParamNoBrackets("ShowLength", bShowLength) +
               "," + CreateParamNoBrackets("ShowWidth", bShowWidth) +
               "," + CreateParamNoBrackets("ShowDepth", bShowDepth) +
               "," + CreateParamNoBrackets("ShowSize", bShowSize) +
               "," + CreateParamNoBrackets("ShowDiameter", bShowDiameter) + "}");
    }

    /// <summary>
    /// Unlike ObjectEdited, this turns the ID and flags into text first, so the string overload
    /// quotes them. For example, ID 5 with true gives "ID":"5","ShowLength":"True".
    /// </summary>
    public static void BoxObjectEdited(int ID, bool bShowLength, bool bShowWidth, bool bShowDepth)
    {
        ExternalCall("ObjectSettingEdited", "{" + CreateParamNoBrackets("ID", ID.ToString()) +
               "," + CreateParamNoBrackets("ShowLength", bShowLength.ToString()) +
               "," + CreateParamNoBrackets("ShowWidth", bShowWidth.ToString()) +
               "," + CreateParamNoBrackets("ShowDepth", bShowDepth.ToString()) + "}");
    }

    /// <summary>
    /// Sends quoted strings in the same way as BoxObjectEdited, for the size and diameter flags
    /// only.
    /// </summary>
    public static void CylinderObjectEdited(int ID, bool bShowSize, bool bShowDiameter)
    {
        ExternalCall("ObjectSettingEdited", "{" + CreateParamNoBrackets("ID", ID.ToString()) +
               "," + CreateParamNoBrackets("ShowSize", bShowSize.ToString()) +
               "," + CreateParamNoBrackets("ShowDiameter", bShowDiameter.ToString()) + "}");
    }

    /// <summary>
    /// Sends one diameter flag, again as the quoted text "True" or "False".
    /// </summary>
    public static void SphereObjectEdited(int ID, bool bShowDiameter)
    {
        ExternalCall("ObjectSettingEdited", "{" + CreateParamNoBrackets("ID", ID.ToString()) +
               "," + CreateParamNoBrackets("ShowDiameter", bShowDiameter.ToString()) + "}");
    }

    /// <summary>
    /// Sends the start and end points as separate numbers under CustomDimensionFinished, with a dot
    /// as the decimal point.
    /// </summary>
    public static void AddNewCustomDimension(int ID, float X1, float Y1, float Z1, float X2, float Y2, float Z2)
    {
        ExternalCall("CustomDimensionFinished", "{" + CreateParamNoBrackets("ID", ID) +
               "," + CreateParamNoBrackets("StartX", X1) + "," + CreateParamNoBrackets("StartY", Y1) + "," + CreateParamNoBrackets("StartZ", Z1) +
               "," + CreateParamNoBrackets("EndX", X2) + "," + CreateParamNoBrackets("EndY", Y2) + "," + CreateParamNoBrackets("EndZ", Z2) + "}");
    }

    /// <summary>
    /// serverVar is used as the key, the value is quoted, and the ID goes as a quoted string.
    /// </summary>
    public static void ObjectEditedString(int ID, string serverVar, string val)
    {
        ExternalCall("ObjectSettingEdited", "{" + CreateParamNoBrackets("ID", ID.ToString()) +
               "," + CreateParamNoBrackets(serverVar, val) + "}");
    }

    /// <summary>
    /// val.ToString() sends the quoted text "True" or "False", not a JSON boolean.
    /// </summary>
    public static void ObjectEditedBool(int ID, string serverVar, bool val)
    {
        ExternalCall("ObjectSettingEdited", "{" + CreateParamNoBrackets("ID", ID.ToString()) +
               "," + CreateParamNoBrackets(serverVar, val.ToString()) + "}");
    }

    /// <summary>
    /// Only clears the object's sub-objects inside the app through CommandLineIn, and posts
    /// nothing.
    /// </summary>
    public static void ClearObject(int ID)
    {
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.ClearSubObjects("{\"ID\":" + ID + "}");
    }

    /// <summary>
    /// Posts OnDelete first, then removes the object from the scene through the first CommLineIn
    /// found. Both steps use the same ID.
    /// </summary>
    public static void DeleteObject(int ID)
    {
        ExternalCall("OnDelete", "{" + CreateParamNoBrackets("ID", ID) + "}");
        UnityEngine.Object.FindObjectOfType<CommLineIn>().RemoveObject("{\"ID\":" + ID + "}");
    }

    /// <summary>
    /// With a server, selecting outside EditJobsite or Print mode first asks for the EditJobsite
    /// view. It then selects the object later and returns without posting OnSelection. In every
    /// other case it posts OnSelection({"ID":"..."}) at once, with the ID quoted.
    /// </summary>
    public static void SelectObject(string ID)
    {
        if (URILibrary.RequiresServer)
        {
            if (GlobalSettings.currentUserMode != EUserModes.EditJobsite && GlobalSettings.currentUserMode != EUserModes.Print)
            {
                SetMenuState(EUserModes.EditJobsite);

                // The selection runs 0.2 seconds later through FunctionDelayer, after the
                // ViewModeEdited call has been posted. It looks up the GameObject named by ID and
                // hands it to A1ABHEventController.
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() =>
                {
                    IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(GameObject.Find(ID));
                }, 0.2f);
                return;
            }
            ExternalCall("OnSelection", CreateParam("ID", ID));
        }
        else
        {
            ExternalCall("OnSelection", CreateParam("ID", ID));
        }
    }
    /// <summary>
    /// Selects inside the app only. The object's name is used as the ID and given to the first
    /// CommLineIn in the scene, and this method posts nothing.
    /// </summary>
    public static void SelectObject(GameObject obj)
    {
        UnityEngine.Object.FindObjectOfType<CommLineIn>().SelectObject(CreateParam("ID", obj.name));
    }

    /// <summary>
    /// Sends both the ID and the shape as bare numbers under ObjectShapeEdited.
    /// </summary>
    public static void ChangeObjectShape(int ID, int shape)
    {
        ExternalCall("ObjectShapeEdited", "{" + CreateParamNoBrackets("ID", ID) + "," + CreateParamNoBrackets("Shape", shape) + "}");
    }

    /// <summary>
    /// Posts ViewModeEdited only when the requested mode differs from
    /// GlobalSettings.currentUserMode. The mode goes as its integer in quotes, so a mode valued 2
    /// sends {"ViewMode":"2"}. This method does not write currentUserMode itself.
    /// </summary>
    public static void SetMenuState(EUserModes newMenuState)
    {
        if (GlobalSettings.currentUserMode != newMenuState)
            ExternalCall("ViewModeEdited", CreateParam("ViewMode", ((int)newMenuState).ToString()));
    }

    /// <summary>
    /// Turns text into a quoted literal with its double quotes escaped. Text with a brace is
    /// treated as JSON, and only quotes in the four patterns below are escaped, so {"a":"b"}
    /// becomes "{\"a\":\"b\"}". For other text, every quote is escaped before the outer quotes are
    /// added.
    /// </summary>
    public static string ToLiteral(string input)
    {
        if (input.Contains("{"))
        {
            input = input.Replace("{\"", "{\\\"");
            input = input.Replace("\":\"", "\\\":\\\"");
            input = input.Replace("\"}", "\\\"}");
            input = input.Replace("\",\"", "\\\",\\\"");
        }
        else
        {
            input = input.Replace("\"", "\\\"");
        }

        input = "\"" + input + "\"";
        return input;
    }

    /// <summary>
    /// Builds "functionName(arg1,arg2,...);" from the ToString of each argument, with commas
    /// between them. A null argument adds nothing. The text is logged and then given to
    /// CommLineOut.PostExternalCall.
    /// </summary>
    public static void ExternalCall(string functionName, params object[] args)
    {
        // While the active sub-app is _RiggingDesigner, this returns at once, so every call sent
        // out through this method is dropped there.
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
            return;

        string command = functionName + "(";
        for (int i = 0; i < args.Length; i++)
        {
            string literal = "";
            if (i < args.Length - 1)
            {
                if (string.IsNullOrEmpty(literal))
                {
                    command += args[i]?.ToString() + ",";
                }
                else
                {
                    command += literal + ",";
                }
            }
            else
            {
                if (string.IsNullOrEmpty(literal))
                {
                    command += args[i]?.ToString();
                }
                else
                {
                    command += literal;
                }
            }
        }
        command += ");";

        //For non-json commands
        if (!command.Contains("{"))
        {
            // For example, "Name();" becomes "Name({});". The Replace calls change every
            // parenthesis in the text, including any inside the arguments.
            command = command.Replace("(", "({");
            command = command.Replace(")", "})");
        }

        Debug.Log("Web Post: " + command);
        IXTELIXSingleton<CommLineOut>.Instance.PostExternalCall(command);
    }

    /// <summary>
    /// Names the crane by ID as a quoted string and sends each value as a quoted string. For
    /// example, (4,"BoomAngle","30") posts CraneEdited({"ID":"4","BoomAngle":"30"});.
    /// </summary>
    public static void CraneEdited(int ID, string paramName, string value)
    {
        ExternalCall("CraneEdited", "{" + CreateParamNoBrackets("ID", ID.ToString()) + "," + CreateParamNoBrackets(paramName, value) + "}");
    }

    /// <summary>
    /// Sends two pairs after the ID, in the order given.
    /// </summary>
    public static void CraneEdited(int ID, string paramName, string value, string paramName2, string value2)
    {
        ExternalCall("CraneEdited", "{" + CreateParamNoBrackets("ID", ID.ToString()) + "," + CreateParamNoBrackets(paramName, value) + "," + CreateParamNoBrackets(paramName2, value2) + "}");
    }

    /// <summary>
    /// Sends three pairs after the ID, in the order given.
    /// </summary>
    public static void CraneEdited(int ID, string paramName, string value, string paramName2, string value2, string paramName3, string value3)
    {
        ExternalCall("CraneEdited", "{" + CreateParamNoBrackets("ID", ID.ToString()) + "," + CreateParamNoBrackets(paramName, value) + "," + CreateParamNoBrackets(paramName2, value2) + "," + CreateParamNoBrackets(paramName3, value3) + "}");
    }

    /// <summary>
    /// This and the Edit helpers below all use GlobalSettings.ActiveCraneID. Each one changes
    /// whichever crane is active when it is called.
    /// </summary>
    public static void EditCarrier(string value)
    {
        CraneEdited(GlobalSettings.ActiveCraneID, "CarrierAngle", value);
    }

    public static void EditSwing(string value)
    {
        CraneEdited(GlobalSettings.ActiveCraneID, "SwingAngle", value);
    }

    public static void EditBoom(string value)
    {
        CraneEdited(GlobalSettings.ActiveCraneID, "BoomAngle", value);
    }

    public static void EditLuffing(string value)
    {
        CraneEdited(GlobalSettings.ActiveCraneID, "LuffingOffSet", value);
    }

    public static void EditLoadY(string value)
    {
        CraneEdited(GlobalSettings.ActiveCraneID, "LoadY", value);
    }

    public static void EditLoadXZ(string value1, string value2)
    {
        // Sends LoadX and LoadZ together in one CraneEdited call.
        CraneEdited(GlobalSettings.ActiveCraneID, "LoadX", value1, "LoadZ", value2);
    }

    public static void EditLoad(Vector3 pos)
    {
        // Sends all three coordinates in one call, so the receiver gets the whole position in a
        // single message.
        CraneEdited(GlobalSettings.ActiveCraneID, "LoadX", pos.x.ToString(), "LoadY", pos.y.ToString(), "LoadZ", pos.z.ToString());
    }

    public static void EditLoadWeight(float weight)
    {
        // The weight goes as text, so it arrives as a quoted string.
        CraneEdited(GlobalSettings.ActiveCraneID, "LoadWeight", weight.ToString());
    }


    public static void InternalCall(string functionName, params object[] args)
    {

    }

    #region Edit Jobsite Object
    /// <summary>
    /// With a server, the edit is posted as ObjectSettingEdited with the float as a number. Without
    /// one, it is applied inside the app through the string overload, with the number turned into
    /// text.
    /// </summary>
    public static void EditObject(ObjectDataDisplay objectDataDisplay, int ID, string paramName, float value)
    {
        if (URILibrary.RequiresServer)
        {
            ExternalCall("ObjectSettingEdited", "{" + CreateParamNoBrackets("ID", ID) + "," + CreateParamNoBrackets(paramName, value) + "}");
        }
        else
        {
            EditObject(objectDataDisplay, ID, paramName, value.ToString());
        }
    }
    /// <summary>
    /// Works like the float version: it posts when a server is needed and otherwise hands the
    /// digits to the string overload.
    /// </summary>
    public static void EditObject(ObjectDataDisplay objectDataDisplay, int ID, string paramName, int value)
    {
        if (URILibrary.RequiresServer)
        {
            ExternalCall("ObjectSettingEdited", "{" + CreateParamNoBrackets("ID", ID) + "," + CreateParamNoBrackets(paramName, value) + "}");
        }
        else
        {
            EditObject(objectDataDisplay, ID, paramName, value.ToString());
        }
    }
    /// <summary>
    /// Without a server, the bool is lowered to true or false so the string overload can add it raw
    /// as a JSON boolean.
    /// </summary>
    public static void EditObject(ObjectDataDisplay objectDataDisplay, int ID, string paramName, bool value)
    {
        if (URILibrary.RequiresServer)
        {
            ExternalCall("ObjectSettingEdited", "{" + CreateParamNoBrackets("ID", ID) + "," + CreateParamNoBrackets(paramName, value) + "}");
        }
        else
        {
            EditObject(objectDataDisplay, ID, paramName, value.ToString().ToLower());
        }
    }
    /// <summary>
    /// Applies an edit inside the app. The ID goes unquoted. The value goes raw unless isString is
    /// set, in which case it is quoted. For example, (3,"Length","12") builds {"ID":3,"Length":12},
    /// and isString builds {"ID":3,"Length":"12"}.
    /// </summary>
    public static void EditObject(ObjectDataDisplay objectDataDisplay, int ID, string paramName, string value, bool isString = false)
    {
        string str = "";
        if (isString)
        {
            str = "{" + CreateParamNoBracketsNonString("ID", ID.ToString()) + "," + CreateParamNoBrackets(paramName, value) + "}";
        }
        else
        {
            str = "{" + CreateParamNoBracketsNonString("ID", ID.ToString()) + "," + CreateParamNoBracketsNonString(paramName, value) + "}";
        }
        // ParseObjectParams gets the built JSON and the object's shape before the settings are
        // rebuilt from that JSON.
        ParametersHelper.ParseObjectParams(str, objectDataDisplay.CurrentObjectLogic.MyShape);

        string JSON = str;
        BasicObjectLogic basicObjectLogic = objectDataDisplay.CurrentObjectLogic;

        // oldSettings is kept before Settings is replaced, so the comparison below sees the
        // earlier state.
        BaseObjectSettingsParameter oldSettings = basicObjectLogic.Settings;
        // A clone of the object's Parameters is filled from the JSON by JsonUtil.PopulateObject
        // and then set as the new Settings.
        object toPopulate = UnityUtils.CloneObject<BaseObjectSettingsParameter>(basicObjectLogic.Parameters as BaseObjectSettingsParameter);
        JsonUtil.PopulateObject(ref toPopulate, JSON);
        basicObjectLogic.Settings = toPopulate as BaseObjectSettingsParameter;

        // The old and new settings are compared by their LitJson text. If the text is the same,
        // the edit changed nothing and nothing is sent, as when Length is set to the value it
        // already has.
        string oldjson = JsonMapper.ToJson(oldSettings);
        string newjson = JsonMapper.ToJson(basicObjectLogic.Settings);
        if (oldjson.Equals(newjson))
        {
            return;
        }

        // Only a real change reaches UpdateObjectToWebsite, which sends the report for the
        // object's shape.
        UpdateObjectToWebsite(basicObjectLogic);
    }

    /// <summary>
    /// Picks the scaling report that fits the object's shape and sends its current settings. A null
    /// object does nothing. A duplicateID other than -1 is written into the stored settings' ID
    /// before sending, so the object keeps that ID afterwards.
    /// </summary>
    public static void UpdateObjectToWebsite(BasicObjectLogic mCurrentObjectLogic, int duplicateID = -1)
    {
        if (mCurrentObjectLogic != null)
        {
            mCurrentObjectLogic.Settings = mCurrentObjectLogic.Settings;
            var strColor = mCurrentObjectLogic.Settings.strColor;

            if (duplicateID != -1)
            {
                mCurrentObjectLogic.Settings.ID = duplicateID;
            }

            switch (mCurrentObjectLogic.MyShape)
            {
                // Construction buildings, ropes and lattice sections send nothing here. For the
                // other shapes, settings of an unexpected type fail the cast and also send
                // nothing.
                case PossibleShapes.ConstrBuilding:
                case PossibleShapes.Rope:
                case PossibleShapes.LatticeSection:
                    break;
                case PossibleShapes.Box:
                    var boxsettings = mCurrentObjectLogic.Settings as BoxSettingsParameter;
                    if (boxsettings == null)
                        break;
                    // A null or empty ImageURL is stored back as "", so the settings hold an empty
                    // string after this call.
                    if (string.IsNullOrEmpty(boxsettings.ImageURL))
                        boxsettings.ImageURL = "";
                    BoxScalingFinished(boxsettings);
                    break;
                case PossibleShapes.ZCylinder:
                    var zcylSettings = mCurrentObjectLogic.Settings as ZCylinderSettingsParameter;
                    if (zcylSettings == null)
                        break;
                    if (string.IsNullOrEmpty(zcylSettings.ImageURL))
                        zcylSettings.ImageURL = "";
                    ZCylinderScalingFinished(zcylSettings);
                    break;
                case PossibleShapes.Cylinder:
                    var cylSettings = mCurrentObjectLogic.Settings as CylinderSettingsParameter;
                    if (cylSettings == null)
                        break;
                    if (string.IsNullOrEmpty(cylSettings.ImageURL))
                        cylSettings.ImageURL = "";
                    CylinderScalingFinished(cylSettings);
                    break;
                case PossibleShapes.Sphere:
                    var sphereSettings = mCurrentObjectLogic.Settings as SphereSettingsParameter;
                    if (sphereSettings == null)
                        break;
                    if (string.IsNullOrEmpty(sphereSettings.ImageURL))
                        sphereSettings.ImageURL = "";
                    SphereScalingFinished(sphereSettings);
                    break;
                case PossibleShapes.Ground:
                    var groundSettings = mCurrentObjectLogic.Settings as GroundSettingsParameter;
                    if (groundSettings == null)
                        break;
                    GroundScalingFinished(groundSettings);
                    break;
                case PossibleShapes.Custom:
                    var customSettings = mCurrentObjectLogic.Settings as CustomSettingsParameter;
                    if (customSettings == null)
                        break;
                    // RecomputeBounds runs on the object before its settings are read and sent.
                    mCurrentObjectLogic.RecomputeBounds();
                    CustomScalingFinished(customSettings);
                    break;
                case PossibleShapes.Complex:
                    var wlhSettings = mCurrentObjectLogic.Settings as WidthHeightLengthSettingsParameter;
                    if (wlhSettings == null)
                        break;
                    // The bounds are recomputed in the same way before the complex object's report
                    // is built.
                    mCurrentObjectLogic.RecomputeBounds();
                    ComplexObjectScalingFinished(wlhSettings);
                    break;
                case PossibleShapes.Text:
                    TextScalingFinished(mCurrentObjectLogic.Settings as TextSettingsParameter);
                    break;
                default:
                    break;
            }
        }
    }
    #endregion

    #region Edit Game Settings

    /// <summary>
    /// Ground and sky choices go to the scene's CommandLineIn.EditSettings as the unquoted enum
    /// integer, for example {"Ground":2}, and nothing is posted out.
    /// </summary>
    public static void EditGround(TerrainHandler.TerrainTypes _value)
    {
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.EditSettings("{" + CreateParamNoBracketsNonString("Ground", ((int)_value).ToString()) + "}");
    }

    public static void EditSky(SkyboxHandler.Skyboxes _value)
    {
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.EditSettings("{" + CreateParamNoBracketsNonString("Sky", ((int)_value).ToString()) + "}");
    }

    /// <summary>
    /// Sends all four grid flags in one object as raw lowercase booleans.
    /// </summary>
    public static void EditGrid(bool ShowGrid, bool ShowGridLabels, bool ShowJobsiteOrigin, bool ShowJobsiteOriginY)
    {
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.EditSettings("{" + CreateParamNoBracketsNonString("ShowGrid", ShowGrid.ToString().ToLower()) +
            "," + CreateParamNoBracketsNonString("ShowGridLabels", ShowGridLabels.ToString().ToLower()) +
            "," + CreateParamNoBracketsNonString("ShowJobsiteOrigin", ShowJobsiteOrigin.ToString().ToLower()) +
            "," + CreateParamNoBracketsNonString("ShowJobsiteOriginY", ShowJobsiteOriginY.ToString().ToLower())
            + "}");
    }
    #endregion

    #region Edit App Settings
    /// <summary>
    /// The app-setting writers below change fields on SettingsManager.Instance.CurrentAppSettings
    /// directly, and build or post no message.
    /// </summary>
    public static void EditDimensionLineWidth(int val)
    {
        SettingsManager.Instance.CurrentAppSettings.appDimensionLineWidth = val;
    }
    public static void EditDimensionLineColor(Color val)
    {
        // ToHtmlStringRGB gives six hex digits with no alpha, so pure red is stored as "#FF0000"
        // and any transparency is dropped.
        var hexColor = UnityEngine.ColorUtility.ToHtmlStringRGB(val);

        var finalstr = "#" + hexColor;
        SettingsManager.Instance.CurrentAppSettings.appDimensionLineColor = finalstr;
    }
    public static void EditDimensionTextSize(int val)
    {
        SettingsManager.Instance.CurrentAppSettings.appDimensionTextSize = val;
    }
    public static void EditDimensionTextColor(Color val)
    {
        var hexColor = UnityEngine.ColorUtility.ToHtmlStringRGB(val);
        var finalstr = "#" + hexColor;
        SettingsManager.Instance.CurrentAppSettings.appDimensionTextColor = finalstr;
    }
    #endregion

    #region Edit Rigging
    public static void EditRiggingLineWidth(float val)
    {
        // The rigging writers send single-key objects to the scene's CommandLineIn.EditSettings.
        // The width is added as a bare number.
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.EditSettings("{\"RiggingLineWidth\":" + val + "}");
    }
    public static void EditRiggingLineColor(Color val)
    {
        // The colour goes as a quoted "#RRGGBB" string with no alpha.
        var hexColor = UnityEngine.ColorUtility.ToHtmlStringRGB(val);

        var finalstr = "#" + hexColor;
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.EditSettings("{\"RiggingLineColor\":\"" + finalstr + "\"}");
    }
    public static void EditRiggingTextSize(float val)
    {
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.EditSettings("{\"RiggingTextSize\":" + val + "}");
    }
    public static void EditRiggingTextColor(Color val)
    {
        var hexColor = UnityEngine.ColorUtility.ToHtmlStringRGB(val);
        var finalstr = "#" + hexColor;
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.EditSettings("{\"RiggingTextColor\":\"" + finalstr + "\"}");
    }
    #endregion

    #region Generic Edit Function
    public static void EditSettings(string attribute, float val)
    {
        // The generic overloads quote the attribute name through JsonString, and the value's type
        // picks its format. Numbers go bare, strings quoted, colours as "#RRGGBB" in quotes and
        // booleans in lowercase.
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.EditSettings("{" + JsonString(attribute) + ":" + val + "}");
    }
    public static void EditSettings(string attribute, int val)
    {
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.EditSettings("{" + JsonString(attribute) + ":" + val + "}");
    }
    public static void EditSettings(string attribute, string val)
    {
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.EditSettings("{" + JsonString(attribute) + ":" + JsonString(val) + "}");
    }
    public static void EditSettings(string attribute, Color val)
    {
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.EditSettings("{" + JsonString(attribute) + ":\"#" + UnityEngine.ColorUtility.ToHtmlStringRGB(val) + "\"}");
    }
    public static void EditSettings(string attribute, bool val)
    {
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.EditSettings("{" + JsonString(attribute) + ":" + val.ToString().ToLower() + "}");
    }
    #endregion

    public static void Add3DObject(string Parent, int id, string url, int version, string description, Vector3 position, Vector3 rotation, Vector3 scale, int addToParentLast = 0)
    {
        // Finds the first CommLineIn in the scene, then splits the vectors into single floats for
        // the full overload.
        Add3DObject(UnityEngine.Object.FindObjectOfType<CommLineIn>(), Parent, id, url, version, description, position.x, position.y, position.z, rotation.x, rotation.y, rotation.z, scale.x, scale.y, scale.z, addToParentLast);
    }
    public static void Add3DObject(CommLineIn mCommandLineIn, string Parent, int id, string url, int version, string description, Vector3 position, Vector3 rotation, Vector3 scale, int addToParentLast = 0)
    {
        // Works like the overload above but uses the CommLineIn it is given instead of searching
        // the scene.
        Add3DObject(mCommandLineIn, Parent, id, url, version, description, position.x, position.y, position.z, rotation.x, rotation.y, rotation.z, scale.x, scale.y, scale.z, addToParentLast);
    }
    public static void Add3DObject(CommLineIn mCommandLineIn, string Parent, int id, string url, int version, string description, float X, float Y, float Z, float RotX, float RotY, float RotZ, float ScaleX, float ScaleY, float ScaleZ, int addToParentLast = 0)
    {
        // Sends every placement field to CommLineIn.Add3DObject. These include the URL, Version,
        // AddToParentLast, all three rotation angles and SizeX to SizeZ.
        mCommandLineIn.Add3DObject("{" + CreateParamNoBrackets("Parent", Parent) +
                                                 "," + CreateParamNoBrackets("AddToParentLast", addToParentLast) +
                                                 "," + CreateParamNoBrackets("ID", id) +
                                                 "," + CreateParamNoBrackets("URL", url) +
                                                 "," + CreateParamNoBrackets("Version", version) +
                                                 "," + CreateParamNoBrackets("Description", description) +
                                                 "," + CreateParamNoBrackets("X", X) +
                                                 "," + CreateParamNoBrackets("Y", Y) +
                                                 "," + CreateParamNoBrackets("Z", Z) +
                                                 "," + CreateParamNoBrackets("RotationX", RotX) +
                                                 "," + CreateParamNoBrackets("RotationY", RotY) +
                                                 "," + CreateParamNoBrackets("RotationZ", RotZ) +
                                                 "," + CreateParamNoBrackets("SizeX", ScaleX) +
                                                 "," + CreateParamNoBrackets("SizeY", ScaleY) +
                                                 "," + CreateParamNoBrackets("SizeZ", ScaleZ) + "}");
    }

    public static void AddTexture(string id, string url, int version = 0)
    {
        // The texture ID goes as a quoted string, the URL quoted and the version as a number,
        // which defaults to 0.
        UnityEngine.Object.FindObjectOfType<CommLineIn>().AddTexture("{" + CreateParamNoBrackets("ID", id) +
            "," + CreateParamNoBrackets("URL", url) +
            "," + CreateParamNoBrackets("Version", version) + "}");
    }

    public static void AddCustomRiggingHardware(int ID, int hookId, int riggingLayerID, int hardwareLayer, string type = "", string _name = "", string filename = "", string subType = "", float Size = 0, float rotation = 0, float angle = 0)
    {
        // Double quotes in the four text fields are replaced by '+' before encoding. Passing null
        // for any of them throws at Replace, because the "" defaults apply only when the argument
        // is left out.
        type = type.Replace("\"", "+");
        _name = _name.Replace("\"", "+");
        filename = filename.Replace("\"", "+");
        subType = subType.Replace("\"", "+");

        UnityEngine.Object.FindObjectOfType<CommLineIn>().AddCustomRiggingHardware("{" + CreateParamNoBrackets("ID", ID) +
            "," + CreateParamNoBrackets("hookId", hookId) +
            "," + CreateParamNoBrackets("riggingLayerID", riggingLayerID) +
            "," + CreateParamNoBrackets("hardwareLayer", hardwareLayer) +
            "," + CreateParamNoBrackets("ObjType", type) +
            "," + CreateParamNoBrackets("Name", _name) +
            "," + CreateParamNoBrackets("ObjFilename", filename) +
            "," + CreateParamNoBrackets("ObjSubType", subType) +
            "," + CreateParamNoBrackets("Size", Size) +
            "," + CreateParamNoBrackets("Rotation", rotation) +
            "," + CreateParamNoBrackets("Angle", angle) + "}");
    }

    public static void CreateObject(BaseObjectSettingsParameter objSettings)
    {
        // Wraps the settings in AddObjectCommand and runs it through the Commander singleton, so
        // no message is built here.
        AddObjectCommand c = new AddObjectCommand(objSettings);
        IXTELIXSingleton<Commander>.Instance.ExecuteCommand(c);
    }

    public static int LoadObject(string assetLocation, string graphicFilename,
        System.Action callMeAfterLoad = null)
    {
        // Removes every ".wrl" from the filename. The bundle URL is then host + "/Unity_PC/" +
        // assetLocation + "/" + name + ".unity3d", so "Models" and "part.wrl" give
        // <host>/Unity_PC/Models/part.unity3d.
        graphicFilename = graphicFilename.Replace(".wrl", "");
        string URL = URILibrary.GetRemoteHost(false) + "/Unity_PC/" + assetLocation + "/";
        int Guid = Utilities.AssignNewId();
        // The new object uses its fresh ID as both ID and description. Its parent is the jobsite
        // GameObject, and it is placed at the origin with no rotation, unit scale and version -1.
        Add3DObject(Jobsite.Instance.gameObject.name, Guid, URL + graphicFilename + ".unity3d",
            -1, Guid.ToString(), Vector3.zero, Vector3.zero, Vector3.one);

        if (callMeAfterLoad != null)
        {
            // The callback waits until the object named by the ID text has loaded. The ID itself
            // is returned at once, before loading ends.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(callMeAfterLoad, Guid.ToString());
        }
        return Guid;

    }

    public static int LoadRiggingObject(string graphicFilename,
        System.Action callMeAfterLoad = null, bool hideByDefault = false)
    {
        // Follows the same steps as LoadObject, but the URL comes from
        // URILibrary.GetRiggingAssetURL.
        graphicFilename = graphicFilename.Replace(".wrl", "");
        int Guid = Utilities.AssignNewId();
        if (hideByDefault)
        {
            // hideByDefault places the object at y = -100 instead of at the origin, with
            // everything else unchanged.
            Add3DObject(Jobsite.Instance.gameObject.name, Guid, URILibrary.GetRiggingAssetURL(graphicFilename),
                -1, Guid.ToString(), new Vector3(0, -100f, 0), Vector3.zero, Vector3.one);
        }
        else
        {
            Add3DObject(Jobsite.Instance.gameObject.name, Guid, URILibrary.GetRiggingAssetURL(graphicFilename),
                -1, Guid.ToString(), Vector3.zero, Vector3.zero, Vector3.one);
        }

        if (callMeAfterLoad != null)
        {
            // The callback is delayed until the object has loaded, in the same way as in
            // LoadObject.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(callMeAfterLoad, Guid.ToString());
        }
        return Guid;

    }

    public static void ImageScalingFinished(int ID, float Length, float Width, float CenterX, float CenterZ)
    {
        // Sends the image's size and centre as numbers with a dot as the decimal point.
        ExternalCall("ImageScalingFinished", "{" + CreateParamNoBrackets("ID", ID) +
                    "," + CreateParamNoBrackets("Length", Length) +
                    "," + CreateParamNoBrackets("Width", Width) +
                    "," + CreateParamNoBrackets("CenterX", CenterX) +
                    "," + CreateParamNoBrackets("CenterZ", CenterZ) + "}");
    }

    public static void UpdateLoadCapacity(UpdateCraneCapacityParameter parameter)
    {
        // Sends the crane's ID together with its lift radius, boom length and the boom, jib and
        // swing angles under UpdateCraneCapacity.
        ExternalCall("UpdateCraneCapacity", "{" + CreateParamNoBrackets("CraneID", parameter.CraneID) +
                   "," + CreateParamNoBrackets("LiftRadius", parameter.LiftRadius) +
                    "," + CreateParamNoBrackets("BoomLength", parameter.BoomLength) +
                    "," + CreateParamNoBrackets("BoomAngle", parameter.BoomAngle) +
                    "," + CreateParamNoBrackets("Jib1Angle", parameter.Jib1Angle) +
                    "," + CreateParamNoBrackets("Jib2Angle", parameter.Jib2Angle) +
                    "," + CreateParamNoBrackets("SwingAngle", parameter.SwingAngle) + ",}");
    }
}
