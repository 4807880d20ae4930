/// <summary>
/// Three nested payload types describe a list of cranes. MyCranesParameter holds the array. Each
/// MyCraneParameter joins an index, an id, boom mode names and BoomConfigParameter entries to a
/// MyCraneDetailsParameter, whose camelCase fields mirror CraneDescriptionParameter.
/// </summary>
public class MyCranesParameter : AbstractParameter
{
  public MyCraneParameter[] cranes;
}

/// <summary>
/// One crane in the list, joining its detail record with its mode names and boom configurations.
/// </summary>
public class MyCraneParameter : AbstractParameter
{
  public int index;
  /// <summary>
  /// The description also has its own id; nothing here makes the two match.
  /// </summary>
  public string id;
  public MyCraneDetailsParameter description;
  public string[] boomModes;
  /// <summary>
  /// Each BoomConfigParameter carries its own index; nothing ties that index to its position in
  /// this array.
  /// </summary>
  public BoomConfigParameter[] boomConfigs;
}

/// <summary>
/// Same fields as CraneDescriptionParameter, in camelCase; nothing in these files copies values
/// between the two types.
/// </summary>
public class MyCraneDetailsParameter : AbstractParameter
{
  public string make;
  public string model;
  public float boomPinHeight;
  public float boomPinRadius;
  public float heightOnOutriggers;
  public float outriggerLength_0;
  public float outriggerLength_25;
  public float outriggerLength_33;
  public float outriggerLength_50;
  public float outriggerLength_66;
  public float outriggerLength_75;
  public float outriggerLength_83;
  public float tonnage;
  public float operatingWeight;
  public string engineType;
  public float engineHorsePower;
  public float maxWinchLinePull;
  public float maxWinchSpeed;
  public float maxDutyCycleCapacity;
  public float maxDutyCycleBoomLength;
  public float maxCraneSpeed;
  public float minBoomAngle;
  public float maxBoomAngle;
  public float minLuffingOffset;
  public float maxLuffingOffset;
  public float minSwingAngle;
  public float maxSwingAngle;
  public int boomType;
  public int baseType;
  public float counterweight;
  public float carbodyCounterweight;
  public float trailingCounterweight;
  public float outriggerPct_FrontRight;
  public float outriggerPct_FrontLeft;
  public float outriggerPct_RearRight;
  public float outriggerPct_RearLeft;
  public float outriggerPct_Front;
  public float netLoadWeight;
  public float chartCapacity;
  public string id;
  public float cabX;
  public float cabY;
  public float cabZ;
  public float cabLength;
  public float cabWidth;
  public float cabHeight;
  public float cabDepth;
  public string boomConfig;
  public float boomLength;
}
