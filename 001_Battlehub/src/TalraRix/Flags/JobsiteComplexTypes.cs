namespace TalraRix.Flags
{
    /// <summary>
    /// Kinds of complex jobsite objects as the jobsite files name them; each value is the
    /// object's SubType, so it equals the matching ComplexShapeSubTypes value.
    /// </summary>
    public enum JobsiteComplexTypes
    {
        Building = ComplexShapeSubTypes.ConstrBuilding,
        Beam = ComplexShapeSubTypes.Beam,
        LatticeSection = ComplexShapeSubTypes.LatticeSection,
        TiltUpPanel = ComplexShapeSubTypes.TiltUpPanel
    }
}
