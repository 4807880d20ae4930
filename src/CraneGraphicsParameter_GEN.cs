/// <summary>
/// Wraps a GraphicsSubClass, a type that declares no members.
/// </summary>
public class CraneGraphicsParameter : AbstractParameter
{
    public GraphicsSubClass GraphicsData;
}

public class GraphicsSubClass
{

}
