using UnityEngine;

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
        // Saved as "px,py,pz,rx,ry,rz" using the current culture's number format. A reader must
        // split on commas in the same order.
        string cameraCoordinates = mCabParameter.vPosition.X.ToString() + "," + mCabParameter.vPosition.Y.ToString() + "," + mCabParameter.vPosition.Z.ToString() + "," + mCabParameter.vRotation.X.ToString() + "," + mCabParameter.vRotation.Y.ToString() + "," + mCabParameter.vRotation.Z.ToString();

        PlayerPrefs.SetString("CabCoordinates", cameraCoordinates);
    }

    #endregion PublicMethods

    //----------------------------------------
    // Private Methods
    //----------------------------------------
    #region PrivateMethods

    #endregion PrivateMethods

}
