/*
 * A subclass of BasicObjectLogic that declares no members of its own.
 */
using A1Convert;

public class WidthHeightLengthObjectLogic : BasicObjectLogic
{
}
