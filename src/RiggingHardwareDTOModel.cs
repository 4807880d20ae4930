/*
 * Serializable description of a rigging hardware item: type, subtype, file and graphic names,
 * sizes, weight, capacity, orientation, and a width that defaults to 0.08. A copy constructor
 * duplicates every field and accepts null.
 */
using System;

[Serializable]
public class RiggingHardwareDTOModel {
	public string type;

	public string subType;

	public string filename;

	public string name;

	public string graphicFilename;

	public float graphicSize;

	public float size;

	public float weight;

	public float capacity;

	public float rotation;

	public float angle;

	public float width = 0.08f;

	public RiggingHardwareDTOModel() {

	}

	/// <summary>
	/// A null source returns before any assignment, leaving the strings null, the numbers zero and
	/// width at 0.08, which matches what the parameterless constructor gives.
	/// </summary>
	public RiggingHardwareDTOModel( RiggingHardwareDTOModel _RiggingHardwareDTOModel ) {
		if ( _RiggingHardwareDTOModel == null )
            return;

		type = _RiggingHardwareDTOModel.type;
		subType = _RiggingHardwareDTOModel.subType;
		filename = _RiggingHardwareDTOModel.filename;
		name = _RiggingHardwareDTOModel.name;
		graphicFilename = _RiggingHardwareDTOModel.graphicFilename;
		size = _RiggingHardwareDTOModel.size;
		graphicSize = _RiggingHardwareDTOModel.graphicSize;
		weight = _RiggingHardwareDTOModel.weight;
		capacity = _RiggingHardwareDTOModel.capacity;
		rotation = _RiggingHardwareDTOModel.rotation;
		angle = _RiggingHardwareDTOModel.angle;
		width = _RiggingHardwareDTOModel.width;
	}
}
