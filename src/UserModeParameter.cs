/*
 * Parameter carrying a view mode as an integer code.
 */
using UnityEngine;

public class UserModeParameter : AbstractParameter
{
    public int ViewMode;
}
