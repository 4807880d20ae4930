// Stand-in for Filo.CablePoint (Filo cable simulation asset): a point-sized cable body.
namespace Filo
{
    public class CablePoint : CableBody
    {
    }
}
