using Sirenix.OdinInspector;
/// <summary>
/// The load shape chosen on the first quick lift page, posted to its own address.
/// </summary>
public class LoadTypeParameter : AbstractParameter
{
    public int loadType;
    public LoadTypeParameter()
    {

    }

    public LoadTypeParameter(int loadType)
    {
        this.loadType = loadType;
    }
}
