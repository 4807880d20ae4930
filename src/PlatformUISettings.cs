/*
 * Applies one of two margin sets to this object's RectTransform: the mobile values when
 * Utilities.IsMobile is true, otherwise the default values. OnEnable caches the RectTransform and
 * applies the margins, and OnValidate applies them again after inspector edits. ExecuteInEditMode
 * lets both run in the editor, so the result is visible without entering play mode.
 */
using Nova;
using UnityEngine;

using Sirenix.OdinInspector;
using TalraRix.Core;

[ExecuteInEditMode]
public class PlatformUISettings : MonoBehaviour
{
    [SerializeField] private float defaultLeft = 5;
    [SerializeField] private float defaultRight= 5;
    [SerializeField] private float defaultTop;
    [SerializeField] private float defaultBottom;

    [SerializeField] private float mobileLeft = 80;
    [SerializeField] private float mobileRight = 60;
    [SerializeField] private float mobileTop;
    [SerializeField] private float mobileBottom = 10;

    /// <summary>
    /// Set only in OnEnable and null when the object has no RectTransform; in that case both
    /// UpdateMargins and SetMargins return without changing anything.
    /// </summary>
    private RectTransform rectTransform;

    private void OnEnable()
    {
        rectTransform = GetComponent<RectTransform>();
        UpdateMargins();
    }

    private void UpdateMargins()
    {
        // Make sure we have a valid rectTransform reference
        if(rectTransform == null)
        {
            return;
        }
        // The platform is read on every call, so each enable or validate picks whichever set
        // matches the current platform.
        if(Utilities.IsMobile)
        {
            SetMargins(mobileLeft, mobileRight, mobileTop, mobileBottom);
        }
        else
        {
            SetMargins(defaultLeft, defaultRight, defaultTop, defaultBottom);
        }
    }

    private void SetMargins(float left, float right, float top, float bottom)
    {
        if (rectTransform == null)
        {
            return;
        }

        rectTransform.Left(left);
        rectTransform.Right(right);
        rectTransform.Top(top);
        rectTransform.Bottom(bottom);
    }

    /// <summary>
    /// OnValidate can run before OnEnable has cached rectTransform; the null check in UpdateMargins
    /// then skips the update until OnEnable runs.
    /// </summary>
    private void OnValidate()
    {



        UpdateMargins();
    }
}
