/*
 * Before creating a lift plan, checks the server for an existing plan with the same name.
 * StoreNewLiftPlanInfo must run first, because the server callback compares against the stored
 * name. When the name is new, or the server returns nothing, creation goes to the scene's
 * LiftPlanManager. When the name is already taken, a warning lets the user load an existing plan
 * or reopen the create dialog.
 */
using TalraRix;
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

using NovaEditors;
using Cysharp.Threading.Tasks;

public class CreateLiftPlanManager : MonoBehaviour
{
    private string LiftPlanName;
    private string LiftPlanDescription;
    private string LiftPlanCustomer;

    public void OpenCreateNewLiftPlanDialog()
    {
        DialogPopUp simpleDialog =
           DialogPopUp.CreateNewLiftPlanPopup("", "Create New Lift Plan");
        simpleDialog.HideDoNotShow();
    }

    /// <summary>
    /// The request is asynchronous. The name compared is whatever is stored when the response
    /// arrives.
    /// </summary>
    public void CheckForDuplicateLifePlanName()
    {
        IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(URILibrary.GetAllPlansListURI(),
            (string aParams) =>
            {
                CheckForDuplicateOnPlansLoaded(aParams);
                return;
            },
            "",
            "");
    }

    public void StoreNewLiftPlanInfo(string _name, string _description, string _customer)
    {
        LiftPlanName = _name;
        LiftPlanDescription = _description;
        LiftPlanCustomer = _customer;
    }

    private void CheckForDuplicateOnPlansLoaded(string aParams)
    {
        // A null or empty response counts as "no plans", so creation goes ahead without any check.
        if(String.IsNullOrEmpty(aParams))
        {
            CreateNewLiftPlan();
            return;
        }

        LiftPlansDTOModel[] liftPlans = JsonMapper.ToObject<LiftPlansDTOModel[]>(aParams);

        List<LiftPlansDTOModel> listOfLiftPlans = new List<LiftPlansDTOModel>(liftPlans);

        // FIND LIFT PLAN WITH SAME NAME
        LiftPlansDTOModel existinglp = listOfLiftPlans.Find(x => x.liftPlanName == LiftPlanName);

        if (existinglp != null)
        {
            DisplayDuplicateNameWarning();
        }
        else
        {
            CreateNewLiftPlan();
        }
    }


    public void DisplayDuplicateNameWarning()
    {
        DialogPopUp simpleDialog =
            DialogPopUp.CreateNew("'" + LiftPlanName + "' already exists. You can load it or create a lift plan with a unique name.", "Warning!");

        simpleDialog.AddButton(() =>
        {
            OpenLoadDialog();
        }, "Load")
        .AddButton(() =>
        {
            // "Create New" reopens the name dialog, so the user can enter a different name and run
            // the check again.
            OpenCreateNewLiftPlanDialog();
        }, "Create New")
        .HideDoNotShow();
    }

    public void CreateNewLiftPlan()
    {
        // FindObjectOfType searches the loaded scene on every call. A LiftPlanManager must be
        // present.
        LiftPlanManager _liftPlanManager = FindObjectOfType<LiftPlanManager>();

        _liftPlanManager.CreateNewLiftPlan(LiftPlanName, LiftPlanDescription, LiftPlanCustomer);
    }

    private void OpenLoadDialog()
    {
        LiftPlanManager _liftPlanManager = FindObjectOfType<LiftPlanManager>();

        _liftPlanManager.OpenLoadLiftPlanDialog();
    }
}
