using System;
using UnityEngine;

/// <summary>
/// Sits on the new lift plan dialog (DialogPopUp.CreateNewLiftPlanPopup) and raises
/// CreateLiftPlanOpened when it opens, so an open load dialog closes and the two never show
/// together.
/// </summary>
public class CreateNewLiftPlanPopUp : MonoBehaviour
{
    public static event Action CreateLiftPlanOpened;

    private void OnEnable()
    {
        CreateLiftPlanOpened?.Invoke();
    }
}
