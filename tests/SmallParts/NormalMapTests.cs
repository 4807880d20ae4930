using UnityEngine;
using Xunit;

namespace Tests.SmallParts
{
    public class NormalMapTests
    {
        // A left-to-right ramp (black, mid grey, white): the slope runs along x only, so the centre normal leans fully
        // one way in red, not at all in green, and blue is always full.
        [Fact]
        public void CreateDOT3_turns_a_grey_ramp_into_slope_colours()
        {
            EngineHost.Reset();
            var ramp = new Texture2D(3, 3);
            var pixels = new Color[9];
            for (int i = 0; i < 9; i++)
            {
                float v = (i % 3) * 0.5f;
                pixels[i] = new Color(v, v, v, 1f);
            }
            ramp.SetPixels(pixels);
            ramp.Apply();

            Color[] normals = GrayScaleToNormalMap.CreateDOT3(ramp, 1f, 0f).GetPixels();

            Color centre = normals[4];
            Assert.Equal(0f, centre.r, 2);
            Assert.Equal(128.5f / 255f, centre.g, 2);
            Assert.Equal(1f, centre.b, 2);
            Assert.Equal(0.5f, centre.a, 2);
            // The first column has no left neighbour: it takes the second column's colour.
            Assert.Equal(centre, normals[3]);
        }

        // A threshold snaps every sample to black or white before the slopes are taken.
        [Fact]
        public void CreateDOT3_with_a_threshold_snaps_samples_to_black_or_white()
        {
            EngineHost.Reset();
            var ramp = new Texture2D(3, 3);
            var pixels = new Color[9];
            for (int i = 0; i < 9; i++)
            {
                float v = (i % 3) == 2 ? 0.6f : 0f;
                pixels[i] = new Color(v, v, v, 1f);
            }
            ramp.SetPixels(pixels);
            ramp.Apply();

            Color soft = GrayScaleToNormalMap.CreateDOT3(ramp, 1f, 0f).GetPixels()[4];
            Color snapped = GrayScaleToNormalMap.CreateDOT3(ramp, 1f, 100f).GetPixels()[4];

            Assert.Equal((1f - 0.6f) * 128.5f / 255f, soft.r, 2);
            Assert.Equal(0f, snapped.r, 2);
        }
    }
}
