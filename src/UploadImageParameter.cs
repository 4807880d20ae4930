/*
 * Upload payload pairing a file name with image data held as a string.
 */
using Sirenix.OdinInspector;
public class UploadImageParameter : AbstractParameter
{
    public string fileName;
    public string imageData;
}
