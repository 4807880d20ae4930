namespace GalraTix
{
    /// <summary>
    /// Crane levels by what they hold. MachinesAndVehicles is the crane's base level, the one every
    /// crane has, whose parent is the crane itself.
    /// </summary>
    public enum LiftLevel
    {
        MachinesAndVehicles = (int)CraneLevel.BASE
    }
}
