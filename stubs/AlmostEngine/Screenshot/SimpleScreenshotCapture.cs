// Stand-in for AlmostEngine.Screenshot.SimpleScreenshotCapture (screenshot asset): there is no renderer, so a capture takes no picture of the scene; the file it writes is a blank placeholder image of the asked size.
using System.IO;
using UnityEngine;

namespace AlmostEngine.Screenshot
{
    public static class SimpleScreenshotCapture
    {
        public static void CaptureCameraToFile(string fullpath, int width, int height, Camera camera)
        {
            Texture2D blank = new Texture2D(Mathf.Max(1, width), Mathf.Max(1, height));
            string folder = Path.GetDirectoryName(fullpath);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllBytes(fullpath, blank.EncodeToPNG());
        }
    }
}
