/*
 * Passes the account parameter to every subscriber of the static OnSettingsChanged event.
 */
using System;
using UnityEngine;

public class CreateAccountCommand : AbstractCommand
{
    //----------------------------------------
    // Events/Delegates
    //----------------------------------------
    #region EventsDelegates

    public static event Action<CreateAccountParameter> OnSettingsChanged;

    #endregion EventsDelegates

    //----------------------------------------
    // Private Attributes
    //----------------------------------------

    private CreateAccountParameter mSettings;

    //----------------------------------------
    // Properties
    //----------------------------------------
    #region Properties

    #endregion Properties

    //----------------------------------------
    // Public Methods
    //----------------------------------------
    #region PublicMethods

    //constructor
    public CreateAccountCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        // The cast yields null for other parameter types, and subscribers then receive null.
        mSettings = aObjectSettings as CreateAccountParameter;
    }


    public override void Execute()
    {
        base.Execute();
        // With no subscribers nothing happens.
        OnSettingsChanged?.Invoke(mSettings);
    }

    #endregion PublicMethods

    //----------------------------------------
    // Private Methods
    //----------------------------------------
    #region PrivateMethods

    #endregion PrivateMethods

}
