using UnityEngine;
/// <summary>
/// Turns a grayscale texture into a DOT3 normal map by sampling each pixel and its eight
/// neighbours.
/// </summary>
public class GrayScaleToNormalMap: MonoBehaviour
{
    /// <summary>
    /// Returns 1 for positive, -1 for negative and 0 for zero input, whereas Mathf.Sign returns 1
    /// for zero.
    /// </summary>
    public static float Sgn(float val)
    {
        float sgn = 0;

        if (val > 0) {
            sgn = 1;
        }
        if (val < 0) {
            sgn = -1;
        }

        return sgn;
    }

    /// <summary>
    /// Reads the colour at row-major index x + tWidth * y and scales its grayscale from 0..1 to
    /// 0..255. Example: tWidth 4, x 1, y 2 reads index 9.
    /// </summary>
    public static float GetPixelGray(int x, int y, Color[] colorList, int tWidth)
    {
        return colorList[x + tWidth * y].grayscale * 255f;
    }

    /// <summary>
    /// The result has pixmap's size, is RGBA32, linear and has mipmaps. contrast scales the slopes.
    /// A treshold above 0 snaps every sample to 0 or 255, and is compared on the 0..255 scale; 0 or
    /// below keeps the raw gray values.
    /// </summary>
    public static Texture2D CreateDOT3(Texture2D pixmap, float contrast, float treshold)
    {
        Texture2D DOT3Texture = new Texture2D(pixmap.width, pixmap.height, TextureFormat.RGBA32, true, true);
        Color[] colorList = pixmap.GetPixels();
        Color[] DOT3

            = new Color[colorList.Length];

        for (int y = 0;y < pixmap.width;y++)
        {
            for (int x = 0; x < pixmap.height; x++)
            {
                // -1 marks a neighbour that was not sampled because it lies outside the image. For
                // colours in 0..1 a sampled value is never below 0, so it cannot be confused with
                // -1.
                float pixLU = -1;
                float pixU = -1;
                float pixRU = -1;
                float pixL = -1;
                float pix = -1;
                float pixR = -1;
                float pixLD = -1;
                float pixD = -1;
                float pixRD = -1;

                if (y > 0 && x > 0) {
                    // if(in range) get gradient and convert grayscale from 0.0f ... 1.0f to 0 ... 255
                    pixLU = GetPixelGray(y - 1, x - 1, colorList, pixmap.width);

                    if (treshold > 0)
                    {
                        if (pixLU > treshold)
                        {
                            pixLU = 255f;
                        }
                        else
                        {
                            pixLU = 0f;
                        }
                    }
                }

                if (x > 0)
                {
                    pixU = GetPixelGray(y, x - 1, colorList, pixmap.width);


                    if (treshold > 0)
                    {
                        if (pixU > treshold)
                        {
                            pixU = 255f;
                        }
                        else
                        {
                            pixU = 0f;
                        }
                    }
                }

                if (y < pixmap.width - 1 && x > 0)
                {
                    pixRU = GetPixelGray(y + 1, x - 1, colorList, pixmap.width);

                    if (treshold > 0)
                    {
                        if (pixRU > treshold)
                        {
                            pixRU = 255f;
                        }
                        else
                        {
                            pixRU = 0f;
                        }
                    }
                }

                if (y > 0)
                {
                    pixL = GetPixelGray(y - 1, x, colorList, pixmap.width);

                    if (treshold > 0)
                    {
                        if (pixL > treshold)
                        {
                            pixL = 255f;
                        }
                        else
                        {
                            pixL = 0f;
                        }
                    }

                    pix = GetPixelGray(y, x, colorList, pixmap.width);

                    if (treshold > 0)
                    {
                        if (pix > treshold)
                        {
                            pix = 255f;
                        }
                        else
                        {
                            pix = 0f;
                        }
                    }
                }

                if (y < pixmap.width - 1)
                {
                    pixR = GetPixelGray(y + 1, x, colorList, pixmap.width);

                    if (treshold > 0)
                    {
                        if (pixR > treshold)
                        {
                            pixR = 255f;
                        }
                        else
                        {
                            pixR = 0f;
                        }
                    }
                }

                if (y > 0 && x < pixmap.height - 1)
                {
                    pixLD = GetPixelGray(y - 1, x + 1, colorList, pixmap.width);

                    if (treshold > 0)
                    {
                        if (pixLD > treshold)
                        {
                            pixLD = 255f;
                        }
                        else
                        {
                            pixLD = 0f;
                        }
                    }
                }


                if (x < pixmap.height - 1)
                {
                    pixD = GetPixelGray(y, x + 1, colorList, pixmap.width);

                    if (treshold > 0)
                    {
                        if (pixD > treshold)
                        {
                            pixD = 255f;
                        }
                        else
                        {
                            pixD = 0f;
                        }
                    }
                }

                if (y < pixmap.width - 1 && x < pixmap.height - 1)
                {
                    pixRD = GetPixelGray(y + 1, x + 1, colorList, pixmap.width);

                    if (treshold > 0)
                    {
                        if (pixRD > treshold)
                        {
                            pixRD = 255f;
                        }
                        else
                        {
                            pixRD = 0f;
                        }
                    }
                }

                // out of bound no calculation done.

                if (pixLU == -1)
                {
                    // An unsampled neighbour takes the centre value, so it adds no slope across
                    // the border.
                    pixLU = pix;
                }

                if (pixU == -1)
                {
                    pixU = pix;
                }

                if (pixRU == -1)
                {
                    pixRU = pix;
                }

                if (pixL == -1)
                {
                    pixL = pix;
                }

                if (pixR == -1)
                {
                    pixR = pix;
                }

                if (pixLD == -1)
                {
                    pixLD = pix;
                }

                if (pixD == -1)
                {
                    pixD = pix;
                }

                if (pixRD == -1)
                {
                    pixRD = pix;
                }


                float yUp = 1;
                // Diagonals are weighted by 1/sqrt(2), about 0.7071. scale (about 2.414) brings
                // each three-sample sum back to 0..255. Example: three samples of 255 give (180.3
                // + 255 + 180.3) / 2.414 = 255.
                float sq = 1f / Mathf.Sqrt(2f);

                float scale = 1f + sq + sq;

                // reduced Sobel operator

                float vecX = (pixLU * sq + pixL + pixLD * sq) / scale;
                // vecX averages the left column and vecY the right column. vecZ and vecW do the
                // same for the upper and lower rows.
                float vecY = (pixRU * sq + pixR + pixRD * sq) / scale;

                float vecZ = (pixLU * sq + pixU + pixRU * sq) / scale;
                float vecW = (pixLD * sq + pixD + pixRD * sq) / scale;

                // generate color
                float xNorm = (vecX - vecY) / 255f * contrast;
                // Opposite-side differences divided by 255 give slopes in -1..1. A contrast above
                // 1 can push them past that range, and the clamping below absorbs the excess.
                float yNorm = (vecZ - vecW) / 255f * contrast;
                float zNorm = yUp;


                // center color
                float xRes = xNorm * 128.5f + 128.5f;
                // Maps a slope of -1..1 to -0.0..257. Example: slope 0 gives 128.5, stored as
                // about 0.504; slope 1 gives 257, which is clamped to 255.
                float yRes = yNorm * 128.5f + 128.5f;
                // zNorm is always 1, so blue is always 255 whatever the slope.
                float zRes = zNorm * (255f);

                // Clamping values
                if (xRes < 0) { xRes = 0; }
                if (xRes > 255) { xRes = 255; }

                if (yRes < 0) { yRes = 0; }
                if (yRes > 255) { yRes = 255; }

                if (zRes < 0) { zRes = 0; }
                if (zRes > 255) { zRes = 255; }

                // Alpha is fixed at 0.5 for every pixel.
                Color col = new Color(xRes/255f, yRes/255f, zRes/255f, 0.5f);

                DOT3[y + pixmap.width * x] = col;

                // When y is 1, the same colour is also written to index pixmap.width * x.
                if (y == 1)
                {
                    DOT3[pixmap.width * x] = col;
                }
            }
        }



        // SetPixels needs an array as long as width * height. DOT3 matches colorList, so the
        // lengths agree. Apply uploads the pixels and rebuilds the mip chain.
        DOT3Texture.SetPixels(DOT3);
        DOT3Texture.Apply();
        DOT3Texture.mipMapBias = 0;
        DOT3Texture.anisoLevel = 9;
        // Trilinear filtering blends between the mip levels generated by Apply.
        DOT3Texture.filterMode = FilterMode.Trilinear;

        return DOT3Texture;
    }   
}
