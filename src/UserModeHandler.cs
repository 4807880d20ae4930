/*
 * Holds a static reference to the most recently awakened instance and broadcasts user-mode changes
 * to every IUserModeAffected found in Start. The starting mode is recorded at once, but it is
 * broadcast only at the end of the first frame.
 */
using System.Collections;
using System;
using UnityEngine;

public class UserModeHandler : MonoBehaviour
{
    #region Member Variables
    private static UserModeHandler mInstance;
    #endregion

    #region Accessors
    public static UserModeHandler Instance
    {
        get
        {
            return mInstance;
        }
    }
    #endregion

    #region Editor Variables
    public EUserModes startUserMode;
    #endregion

    #region Private Variables

    private IUserModeAffected[] mUserModeAffected;

    #endregion

    #region MonoBehavior Messages
    void Awake()
    {
        mInstance = this;
    }
    void Start()
    {
        // This array is filled once; objects that implement the interface but appear later do not
        // receive broadcasts.
        mUserModeAffected = GlobalSettings.GetAllInterfaces<IUserModeAffected>();
        GlobalSettings.currentUserMode = startUserMode;
        StartCoroutine(StartMode());
    }

    IEnumerator StartMode()
    {
        yield return new WaitForEndOfFrame();
        ChangeMode(GlobalSettings.currentUserMode);
    }
    #endregion

    #region Public Functions
    public void ChangeMode(EUserModes aUserMode)
    {
        // Each receiver is notified before the global mode is updated. If this is called before
        // Start has run, the array is still null and Array.ForEach throws.
        Array.ForEach(mUserModeAffected, affected => affected.ChangeUserMode(aUserMode));
        GlobalSettings.currentUserMode = aUserMode;
    }
    #endregion
}
