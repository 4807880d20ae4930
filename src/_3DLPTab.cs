/*
 * Adds nothing to LiftPlanningAppTab, so all launch and license behaviour is inherited.
 */
using UnityEngine;
using NovaSamples.UIControls;

public class _3DLPTab : LiftPlanningAppTab
{
}
