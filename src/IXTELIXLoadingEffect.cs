/*
 * SetLoader starts a coroutine that shows the Image and rotates it each frame until loading is
 * false, then hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//Attaches to an UI gameobject image - Rotates the image - Used as loading indicator
[RequireComponent(typeof(Image))]
public class IXTELIXLoadingEffect : MonoBehaviour
{
    public bool loading;
    public float size = 1;
    public float rotSpeed = 300;
    public float rotAngle = 0;

    Image image;
    Coroutine co;

    void Awake()
    {
        image = GetComponent<Image>();
        // Scale is set only here, so later changes to size have no effect.
        transform.localScale = new Vector3(size, size, size);
    }

    public void SetLoader(bool isOn)
    {
        loading = isOn;

        // Stops any running spin so two never rotate at once, and hides the image since that
        // coroutine won't reach its own hide.
        if (co != null)
        {
            StopCoroutine(co);
            image.enabled = false;
        }

        if (loading)
        {
            co = StartCoroutine(RunLoader());
        }
    }

    public void RotateLoader()
    {
        // At 300 degrees per second and a 0.02 s frame, this turns 6 degrees.
        image.transform.Rotate(Vector3.back, rotSpeed * Time.deltaTime);
    }

    //Coroutine for turning on image enabled until loading has completed
    public System.Collections.IEnumerator RunLoader()
    {
        if (image == null)
        {
            image = GetComponent<Image>();
        }

        image.enabled = true;
        while (loading)
        {
            yield return null;
            RotateLoader();
        }

        image.enabled = false;
    }
}
