/*
 * Serializable flag for the rigging UI plus the integer ID of an added sling object.
 */
using System;

[Serializable]
public class RiggingUIParameters : AbstractParameter {
	public bool RiggingUI;

	public int AddedSlingObjID;

	public RiggingUIParameters() {

	}
}
