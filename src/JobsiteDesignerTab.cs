/*
 * Declares a jobsite designer tab type that adds nothing to LiftPlanningAppTab.
 */
using UnityEngine;

public class JobsiteDesignerTab : LiftPlanningAppTab
{
}
