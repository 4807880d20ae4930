/*
 * Serializable settings with the same image, glass, transparency and thirteen edge offset fields
 * as the box settings, but derived directly from the width/height/length settings rather than from
 * the box type. Each offset starts as its own new SerializableQuaternion.
 */
using System;

[Serializable]
public class LineDistanceParameter : WidthHeightLengthSettingsParameter {
    public string ImageURL;

    public bool ImageOnSides;

    public bool IsGlass;

    public float Transparency;

    /// <summary>
    /// These three fields hide the inherited Length, Width and Depth. Code holding this object
    /// through a base-class reference reads and writes the inherited fields, so the two sets can
    /// hold different values; both default to 3.28084.
    /// </summary>
    public float Length = 3.28084f;

    public float Width = 3.28084f;

    public float Depth = 3.28084f;

    public SerializableQuaternion TopOffset = new SerializableQuaternion();

    public SerializableQuaternion FrontTopOffset = new SerializableQuaternion();

    public SerializableQuaternion FrontBottomOffset = new SerializableQuaternion();

    public SerializableQuaternion FrontRightOffset = new SerializableQuaternion();

    public SerializableQuaternion FrontLeftOffset = new SerializableQuaternion();

    public SerializableQuaternion BackTopOffset = new SerializableQuaternion();

    public SerializableQuaternion BackBottomOffset = new SerializableQuaternion();

    public SerializableQuaternion BackRightOffset = new SerializableQuaternion();

    public SerializableQuaternion BackLeftOffset = new SerializableQuaternion();

    public SerializableQuaternion TopRightOffset = new SerializableQuaternion();

    public SerializableQuaternion TopLeftOffset = new SerializableQuaternion();

    public SerializableQuaternion BottomRightOffset = new SerializableQuaternion();

    public SerializableQuaternion BottomLeftOffset = new SerializableQuaternion();
}
