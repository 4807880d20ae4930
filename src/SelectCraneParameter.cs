/*
 * Parameter naming a crane by its string ID for selection.
 */
using UnityEngine;

public class SelectCraneParameter : AbstractParameter
{
    public string ID;
}
