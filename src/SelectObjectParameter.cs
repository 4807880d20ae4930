/*
 * Parameter selecting an object by string ID, with a flag recording whether the browser made the
 * call.
 */
using UnityEngine;

public class SelectObjectParameter : AbstractParameter
{
    public string ID;
	public bool CalledFromBrowser;
}
