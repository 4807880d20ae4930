/*
 * Applies one of two margin sets to this object's UIBlock and shows or hides the mobileUI objects,
 * choosing by Utilities.IsMobile. It runs in OnEnable and, because of ExecuteInEditMode and
 * OnValidate, also in the editor whenever an Inspector value changes.
 */
using Nova;
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class NovaPlatformUISettings : MonoBehaviour
{
    [SerializeField] private float defaultTop;
    [SerializeField] private float defaultBottom;
    [SerializeField] private float defaultLeft = 5f;
    [SerializeField] private float defaultRight = 5f;

    [SerializeField] private float mobileLeft = 80f;
    [SerializeField] private float mobileTop;
    [SerializeField] private float mobileRight = 60f;
    [SerializeField] private float mobileBottom = 10f;

    public List<GameObject> mobileUI = new List<GameObject>(); // assign in Inspector

    private UIBlock uiBlock;

    private void OnEnable()
    {
        uiBlock = GetComponent<UIBlock>();
        UpdateMargins();
    }

    private void UpdateMargins()
    {
        // OnValidate can run before OnEnable has cached the UIBlock, so a null block just skips
        // the update.
        if (uiBlock == null) return;

        if (Utilities.IsMobile)
        {

            SetMargins(mobileLeft, mobileRight, mobileTop, mobileBottom);
            // A null entry in mobileUI would throw here, so every list slot must be assigned.
            mobileUI.ForEach(item => item.SetActive(true));
        }
        else
        {
            SetMargins(defaultLeft, defaultRight, defaultTop, defaultBottom);
            mobileUI.ForEach(item => item.SetActive(false));
        }
    }

    private void SetMargins(float left, float right, float top, float bottom)
    {
        if (uiBlock == null) return;

        uiBlock.Margin.Left = left;
        uiBlock.Margin.Right = right;
        uiBlock.Margin.Top = top;
        uiBlock.Margin.Bottom = bottom;
    }

    private void OnValidate()
    {
        UpdateMargins();
    }

}
