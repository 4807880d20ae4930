namespace TalraRix.Flags
{
    /// <summary>
    /// Kinds of complex jobsite objects as the jobsite files name them; each value is the
    /// object's SubType, so it equals the matching ComplexShapeSubTypes value.
    /// </summary>
    public enum JobsiteComplexTypes
    {
        Building = (int)ComplexShapeSubTypes.ConstrBuilding,
        Beam = (int)ComplexShapeSubTypes.Beam,
        LatticeSection = (int)ComplexShapeSubTypes.LatticeSection,
        TiltUpPanel = (int)ComplexShapeSubTypes.TiltUpPanel
    }
}
