/*
 * Serializable app-wide annotation styling. Clearance, dimension and rigging each get a line
 * color, line width, text color and text size, with colors as strings and widths and sizes as
 * integers.
 */
using System;

[Serializable]
public class AppSettingsParameter : AbstractParameter {
	public string appClearanceLineColor;

	public int appClearanceLineWidth;

	public string appClearanceTextColor;

	public int appClearanceTextSize;

	public string appDimensionLineColor;

	public int appDimensionLineWidth;

	public string appDimensionTextColor;

	public int appDimensionTextSize;

	public string appRiggingLineColor;

	public int appRiggingLineWidth;

	public string appRiggingTextColor;

	public int appRiggingTextSize;
}
