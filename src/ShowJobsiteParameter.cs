/*
 * Parameter with one Visible flag. The field has no access modifier, so it is private.
 */
using UnityEngine;

public class ShowJobsiteParameter : AbstractParameter
{
    bool Visible;
}
