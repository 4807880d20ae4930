/*
 * Saves the cab camera's position and rotation from the parameter as one comma-separated string in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Globalization;

public class CabViewCommand : AbstractCommand
{
    //----------------------------------------
    // Private Attributes
    //----------------------------------------

    private CabViewParameter mCabParameter;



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
    public CabViewCommand(AbstractParameter aObjectSettings): base(aObjectSettings)
    {
        mCabParameter = aObjectSettings as CabViewParameter;
    }


    public override void Execute()
    {
        base.Execute();
        // Saved as "px,py,pz,rx,ry,rz" using the invariant culture's number format. A reader must
        // split on commas in the same order.
        string cameraCoordinates = mCabParameter.vPosition.X.ToString(CultureInfo.InvariantCulture) + "," + mCabParameter.vPosition.Y.ToString(CultureInfo.InvariantCulture) + "," + mCabParameter.vPosition.Z.ToString(CultureInfo.InvariantCulture) + "," + mCabParameter.vRotation.X.ToString(CultureInfo.InvariantCulture) + "," + mCabParameter.vRotation.Y.ToString(CultureInfo.InvariantCulture) + "," + mCabParameter.vRotation.Z.ToString(CultureInfo.InvariantCulture);

        // Each run overwrites the previous value under this key. For example, position (1, 2.5, 3)
        // and rotation (0, 90, 0) are stored as "1,2.5,3,0,90,0".
        PlayerPrefs.SetString("CabCoordinates", cameraCoordinates);
    }

    #endregion PublicMethods

    //----------------------------------------
    // Private Methods
    //----------------------------------------
    #region PrivateMethods

    #endregion PrivateMethods

}
