/*
 * First search setup page with min and max setup distance, centre pin Z, crane height and load
 * location.
 */
using Sirenix.OdinInspector;
public class SearchSetupPg1PanelParameter : AbstractParameter
{
    public float minSetupDistance;
    public float maxSetupDistance;
    public float centerPinZ;
    public float craneHeight;
    public float loadLocationX;
    public float loadLocationY;
    public float loadLocationZ;
}
