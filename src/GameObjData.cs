using UnityEngine;

/// <summary>
/// An object and a position saved for it, to put it back later.
/// </summary>
public class GameObjData
{
    public GameObject myObj;
    public Vector3 position;

    public GameObjData(GameObject _myObj, Vector3 _position)
    {
        myObj = _myObj;
        position = _position;
    }
}
