/*
 * Second search setup page with four floats: carrier, boom, load and rigging, and hook.
 */
using Sirenix.OdinInspector;
public class SearchSetupPg2PanelParameter : AbstractParameter
{
    public float carrier;
    public float boom;
    public float loadAndRigging;
    public float hook;
}
