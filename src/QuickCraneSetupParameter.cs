/*
 * Holds load weight, load height and lift radius for a quick crane setup.
 */
using Sirenix.OdinInspector;
public class QuickCraneSetupParameter : AbstractParameter
{
    public float loadWeight;
    public float loadHeight;
    public float liftRadius;

}
