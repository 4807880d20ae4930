/*
 * Lift plan sharing payload with a link ID string and notes text.
 */
using Sirenix.OdinInspector;
public class ShareLiftPlanParameter : AbstractParameter
{
    public string linkID;
    public string notes;
}
