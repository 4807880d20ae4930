/// <summary>
/// Flat crane description holding make and model, boom pin geometry, outrigger lengths, ratings,
/// angle and offset limits, counterweights, outrigger load percentages, cab box, and current boom
/// configuration and length. All of these are public fields with PascalCase names.
/// MyCraneDetailsParameter holds the same set under camelCase names.
/// </summary>
public class CraneDescriptionParameter : AbstractParameter
{
    public string Make;
    public string Model;
    public float BoomPinHeight;
    public float BoomPinRadius;
    public float HeightOnOutriggers;
    public float OutriggerLength_0;
    public float OutriggerLength_25;
    public float OutriggerLength_33;
    public float OutriggerLength_50;
    public float OutriggerLength_66;
    public float OutriggerLength_75;
    public float OutriggerLength_83;
    public float Tonnage;
    public float OperatingWeight;
    public string EngineType;
    public float EngineHorsePower;
    public float MaxWinchLinePull;
    public float MaxWinchSpeed;
    public float MaxDutyCycleCapacity;
    public float MaxDutyCycleBoomLength;
    public float MaxCraneSpeed;
    public float MinBoomAngle;
    public float MaxBoomAngle;
    public float MinLuffingOffset;
    public float MaxLuffingOffset;
    public float MinSwingAngle;
    public float MaxSwingAngle;
    /// <summary>
    /// Stored as plain ints; nothing in this type maps them to kinds.
    /// </summary>
    public int BoomType;
    public int BaseType;
    public float Counterweight;
    public float CarbodyCounterweight;
    public float TrailingCounterweight;
    /// <summary>
    /// The five OutriggerPct fields are independent floats; nothing here makes them add up to any
    /// total.
    /// </summary>
    public float OutriggerPct_FrontRight;
    public float OutriggerPct_FrontLeft;
    public float OutriggerPct_RearRight;
    public float OutriggerPct_RearLeft;
    public float OutriggerPct_Front;
    public float NetLoadWeight;
    public float ChartCapacity;
    public string ID;
    public float CabX;
    public float CabY;
    public float CabZ;
    public float CabLength;
    public float CabWidth;
    public float CabHeight;
    public float CabDepth;
    /// <summary>
    /// BoomConfig is a string and BoomLength a separate float; nothing in this type keeps the two
    /// consistent.
    /// </summary>
    public string BoomConfig;
    public float BoomLength;
}
