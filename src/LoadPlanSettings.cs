/// <summary>
/// The load types the first quick lift page offers. The numbers are the server's load shape
/// codes, the same ones PossibleShapes uses.
/// </summary>
public static class LoadPlanSettings
{
    public enum LoadTypes
    {
        _3DModel = PossibleShapes.Custom,
        CreateBox = PossibleShapes.Box,
        CreateCylinder = PossibleShapes.Cylinder,
        Sphere = PossibleShapes.Sphere,
        Lattice = PossibleShapes.LatticeSection,
        ZCylinder = PossibleShapes.ZCylinder,
        Beam = PossibleShapes.Beam,
        Panel = PossibleShapes.TiltUpPanel
    }
}
