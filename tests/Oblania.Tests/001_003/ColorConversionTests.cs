using System;
using System.Collections.Generic;
using System.Windows;
using Xunit;
using Maths = com.oblania.API.Utilities.ColorUtility.LuminanceConverter;
using LuminanceConverter = Oblania.Utils.ColorUtility.LuminanceConverter;

namespace Oblania.Tests
{
    /// <summary>
    /// The colour conversions the lamp settings and colour pickers call (Oblania.Utils.ColorUtility),
    /// as 003's colour maths computes them.
    /// </summary>
    public class ColorConversionTests
    {
        [Fact]
        public void ColourTemperatureGoesToThePlanckianLocusPointAndBack()
        {
            Point xy = LuminanceConverter.CCTToXY(2700, 0);

            // The locus node of 2700 K, as 003 reads it from its embedded table.
            ChromaticityPoint node = Maths.Uv1960ToXy(Maths.SpectralLocus[2700].Location);
            Assert.Equal(node.X, xy.X, 12);
            Assert.Equal(node.Y, xy.Y, 12);
            // 2700 K on the CIE 1931 diagram.
            Assert.Equal(0.4599, xy.X, 3);
            Assert.Equal(0.4106, xy.Y, 3);

            double offset = 1;
            Assert.Equal(2700, LuminanceConverter.ToColorTemperature(xy, ref offset));
            Assert.Equal(0, offset, 9);
        }

        [Fact]
        public void TheGreenTintPresetIsGreenAndTheMagentaTintPresetIsNot()
        {
            Rgb green = ColorState.GreenTint.Rgb;
            Assert.True(green.G > green.R && green.G > green.B, green.ToString());

            Rgb magenta = ColorState.MagentaTint.Rgb;
            Assert.True(magenta.G < magenta.R && magenta.G < magenta.B, magenta.ToString());
        }

        [Fact]
        public void AColourOutsideTheFixtureGamutIsClampedToItsNearestEdge()
        {
            var primaries = new List<Point> { new Point(0.64, 0.33), new Point(0.30, 0.60), new Point(0.15, 0.06) };

            Point clamped = LuminanceConverter.ClampToGamut(new Point(0.40, 0.10), primaries);
            // The nearest point of the blue-red edge.
            Assert.Equal(0.35868, clamped.X, 4);
            Assert.Equal(0.17499, clamped.Y, 4);

            Point inside = new Point(0.35, 0.35);
            Assert.Equal(inside, LuminanceConverter.ClampToGamut(inside, primaries));
        }

        [Fact]
        public void AHexColourLosesItsAlphaOnlyWhenRemovalIsAsked()
        {
            Assert.Equal("#112233", Maths.StripAlphaFromHex("#FF112233", true));
            Assert.Equal("#FF112233", Maths.StripAlphaFromHex("#FF112233", false));
            Assert.Equal("#112233", Maths.ToHexString(Rgb.Create(0x11, 0x22, 0x33)));
        }
            [Fact]
        public void TheWhitePickersTemperatureAndTintGoToAPointAndBack()
        {
            // WhiteColorData: a CCT with its tint gives the point (the CCT snaps to the locus
            // table's nearest temperature), and the point gives back the nearest locus node and
            // the tint's side of the locus.
            foreach (double tint in new[] { 0.001, -0.001 })
            {
                int locusCct;
                Point xy = LuminanceConverter.TryGetXyPointFromCctAndUvDelta(4004, tint, true, out locusCct);
                Assert.Equal(4000, locusCct);

                double uvDelta, uvPrimeDelta;
                Assert.InRange(LuminanceConverter.CctWithUvDeltaFromXy(xy, out uvDelta, out uvPrimeDelta, true), 3980, 4020);
                Assert.Equal(Math.Sign(tint), Math.Sign(uvPrimeDelta));
                Assert.Equal(Math.Sign(tint), Math.Sign(uvDelta));
            }
        }
    }
}
