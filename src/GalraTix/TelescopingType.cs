namespace GalraTix
{
    /// <summary>
    /// How a telescopic boom's sections extend. Stored as an int; a crane with nothing saved reads
    /// 1, Type1, the default.
    /// </summary>
    public enum TelescopingType
    {
        Type1 = 1,
        Type2 = 2
    }
}
