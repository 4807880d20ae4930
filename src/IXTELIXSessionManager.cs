/*
 * Holds the current lift plan in a singleton, starting with an empty CRPP_LiftPlan.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class IXTELIXSessionManager : IXTELIXSingleton<IXTELIXSessionManager>
{
    private CRPP_LiftPlan m_liftPlan = new CRPP_LiftPlan();

    public CRPP_LiftPlan CurrentLiftPlan
    {
        get { return m_liftPlan; }
        set { m_liftPlan = value; }
    }
}
