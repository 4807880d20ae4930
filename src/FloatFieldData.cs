/*
 * Asset that holds, for each FloatType, a metric label, an imperial label and one conversion
 * factor. ConvertToMetric multiplies by that factor and ConvertToImperial divides by it, so the
 * two calls undo each other.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "FloatFieldData", menuName = "ScriptableObjects/FloatFieldData")]
public class FloatFieldData : SerializedScriptableObject
{
    public Dictionary<FloatType, UnitSystem> floatUnitLabels = new Dictionary<FloatType, UnitSystem>();
    public Dictionary<FloatType, float> conversionToMetric = new Dictionary<FloatType, float>();
    [SerializeField]private bool editValues;
    
    public string GetLabel(FloatType unit, bool isMetric)
    {
        if (floatUnitLabels.TryGetValue(unit, out var unitSystem))
        {
            if (isMetric)
            {
                return unitSystem.Metric;
            }

            return unitSystem.Imperial;
        }
        
        Debug.LogError("No label found for " + unit.ToString());
      
        return "";
    }
    
    /// <summary>
    /// With a factor of 2.5, ConvertToMetric(4) gives 10 and ConvertToImperial(10) gives 4. A type
    /// with no factor logs an error and returns the value unchanged.
    /// </summary>
    public float ConvertToMetric(float value, FloatType unit)
    {
        if (conversionToMetric.TryGetValue(unit, out var conversion))
        {
            return value * conversion;
        }
        
        Debug.LogError("No conversion found for " + unit.ToString());
        
        return value;
    }
    
    public float ConvertToImperial(float value, FloatType unit)
    {
        if (conversionToMetric.TryGetValue(unit, out var conversion))
        {
            return value / conversion;
        }
        
        Debug.LogError("No conversion found for " + unit.ToString());
        
        return value;
    }

    /// <summary>
    /// Gives every FloatType the dictionaries lack an empty UnitSystem and a factor of 1, which
    /// leaves values unchanged. Entries that already exist are not touched.
    /// </summary>
    void AddMissingEntries()
    {
        foreach (FloatType type in Enum.GetValues(typeof(FloatType)))
        {
            if (!floatUnitLabels.ContainsKey(type))
            {
                floatUnitLabels.Add(type, new UnitSystem());
            }
            
            if (!conversionToMetric.ContainsKey(type))
            {
                conversionToMetric.Add(type, 1.0f);
            }
        }
    }

    public bool HasFloatType(FloatType unit)
    {
        // True only when the type has both a label entry and a conversion entry.
        return floatUnitLabels.ContainsKey(unit) && conversionToMetric.ContainsKey(unit);
    }
    
   
}
