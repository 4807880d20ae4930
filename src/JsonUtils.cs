/*
 * Reads JSON through LitJson without a fixed type. PopulateObject fills an object's public fields
 * by looking each field name up in the text. DynamicToObject deserializes into a type known only
 * at run time through a reflected generic ToObject. Initialize must run before DynamicToObject,
 * since it stores that method; the Serializable vector and quaternion classes are the nested types
 * PopulateObject can parse.
 */
using System;
using System.Reflection;
using LitJson;
using UnityEngine;

public class JsonUtil
{
    private static bool mInitialized;
    private static MethodInfo mToObjectMethod;

    public static void Initialize()
    {
        // Find ToObject(string json) with unique reflection name
        // It is easier to just search for the first method that matches our needs.
        mToObjectMethod = Array.Find(typeof(JsonMapper).GetMethods(BindingFlags.Public | BindingFlags.Static), (meth) => (
            meth.Name == "ToObject" &&
            meth.GetParameters()[0].ParameterType == typeof(string) &&
            meth.IsGenericMethod));

        // Set the initialized flag
        mInitialized = true;
    }

    /// <summary>
    /// Each public field is looked up by name; absent or unreadable values leave the field
    /// untouched, and field types not listed below are skipped. Numbers parse with the current
    /// culture.
    /// </summary>
    public static void PopulateObject(ref object aObj, string aData)
    {
        // Loop through all fields
        FieldInfo[] tFields = aObj.GetType().GetFields();
        foreach (FieldInfo tField in tFields)
        {
            // Get the data for the field
            string tValue = GetTokenValue(tField.Name, aData);

            // Failure
            if (tValue == null)
                continue;
            // Float
            else if (tField.FieldType == typeof(float))
                tField.SetValue(aObj, float.Parse(tValue));
            // Integer
            else if (tField.FieldType == typeof(int))
                tField.SetValue(aObj, int.Parse(tValue));
            // String
            else if (tField.FieldType == typeof(string))
                tField.SetValue(aObj, tValue);
            // Vector 2
            else if (tField.FieldType == typeof(SerializableVector2))
                tField.SetValue(aObj, JsonMapper.ToObject<SerializableVector2>(tValue));
            // Vector 3
            else if (tField.FieldType == typeof(SerializableVector3))
                tField.SetValue(aObj, JsonMapper.ToObject<SerializableVector3>(tValue));
            // Quaternion
            else if (tField.FieldType == typeof(SerializableQuaternion))
                tField.SetValue(aObj, JsonMapper.ToObject<SerializableQuaternion>(tValue));
            // Boolean
            else if (tField.FieldType == typeof(bool))
                tField.SetValue(aObj, bool.Parse(tValue));
        }
    }

    /// <summary>
    /// Builds ToObject for aDynamicType from the method stored by Initialize and calls it
    /// statically; before Initialize the stored method is null and this call throws.
    /// </summary>
    public static object DynamicToObject(Type aDynamicType, string aData)
    {
        return
            mToObjectMethod
                .MakeGenericMethod(aDynamicType)
                .Invoke(null, new object[] { aData });
    }

    public static bool Initialized
    {
        get
        {
            return mInitialized;
        }
    }

    /// <summary>
    /// Returns the text of the token that follows the first token whose text equals the name, so
    /// for {"a":1,"b":"x"} and b it returns x. A token of any kind counts as a match, a value as
    /// well as a name. Parse errors are logged and give null, as does a name that is never found.
    /// </summary>
    public static string GetTokenValue(string token, string data)
    {
        // Create a reader
        JsonReader tReader = new JsonReader(data);

        // Read while we have data
        bool tFound = false;
        try
        {
            while (tReader.Read())
            {
                // True if found
                if (tFound)
                    return tReader.Value.ToString();

                // Mark as found
                if (tReader.Value != null && tReader.Value.ToString() == token)
                    tFound = true;
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return null;
        }

        // If we don't have data return null (not good)
        return null;
    }
}

[Serializable]
public class SerializableQuaternion
{
    public float X;
    public float Y;
    public float Z;
    public float MatrixNum;

    public Vector3 ToRawVector3(bool aInvertZ)
    {
        // Only Z can be flipped, e.g. (1,2,3) with aInvertZ gives (1,2,-3).
        return new Vector3(X, Y, Z * (aInvertZ ? -1 : 1));
    }

    public Vector3 ToEulerAngles()
    {
        Vector3 tOutput = new Vector3();
        // Each angle is the arctangent of one component over the length of the other two, scaled
        // from radians to degrees; for (0,1,0) y is 90 and x and z are 0. All-zero input divides
        // zero by zero and gives NaN.
        tOutput.y = Mathf.Atan(Y / Mathf.Sqrt(X * X + Z * Z)) * 57.29578f;
        tOutput.x = Mathf.Atan(X / Mathf.Sqrt(Y * Y + Z * Z)) * 57.29578f;
        tOutput.z = Mathf.Atan(Z / Mathf.Sqrt(X * X + Y * Y)) * 57.29578f;
        return tOutput;
    }
}

[Serializable]
public class SerializableVector2
{
    //Server update
    public float x;
    public float y;
}

[Serializable]
public class SerializableVector3
{
    public float X;
    public float Y;
    public float Z;

    public Vector3 ToNative()
    {
        // Z is negated on the way in, e.g. (1,2,3) becomes (1,2,-3).
        return new Vector3(X, Y, -Z);
    }
}
