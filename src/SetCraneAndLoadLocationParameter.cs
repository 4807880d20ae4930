/*
 * Payload with a string ID, a crane position and a load position, each in X, Y and Z.
 */
using Sirenix.OdinInspector;
public class SetCraneAndLoadLocationParameter : AbstractParameter
{
    public string ID;
    public float CraneX;
    public float CraneY;
    public float CraneZ;
    public float LoadX;
    public float LoadY;
    public float LoadZ;
}
