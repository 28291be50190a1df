using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Maths = com.oblania.API.Utilities.ColorUtility.LuminanceConverter;

namespace Oblania.Utils.ColorUtility
{
    /// <summary>
    /// The colour conversions as the app's screens and data call them, on WPF points. Each hands on
    /// to the colour maths of com.oblania.API.Utilities.ColorUtility.LuminanceConverter.
    /// </summary>
    public static class LuminanceConverter
    {
        /// <summary>The lowest colour temperature of the Planckian locus table.</summary>
        public const int MinimumCct = 1000;

        /// <summary>
        /// The chromaticity of a colour temperature offset by duv from the Planckian locus.
        /// </summary>
        public static Point CCTToXY(int cct, double duv)
        {
            return ToPoint(Maths.ColorFromCct(cct, duv, MinimumCct));
        }

        public static Point CalculateWhiteColor(int cct, double duv)
        {
            return CCTToXY(cct, duv);
        }

        public static Point KelvinToXy(int kelvin)
        {
            return CCTToXY(kelvin, 0);
        }

        public static Point ToChromaticity(int kelvin)
        {
            return CCTToXY(kelvin, 0);
        }

        /// <summary>
        /// The colour temperature nearest to a chromaticity; offset receives its signed distance
        /// (duv) from the locus.
        /// </summary>
        public static int ToColorTemperature(Point chromaticity, ref double offset)
        {
            double scaledDistance;
            return Maths.NearestWavelengthDetailed(ToChromaticityPoint(chromaticity), out offset, out scaledDistance, false);
        }

        public static int ChromaticityToCct(Point chromaticity, ref double duv)
        {
            return ToColorTemperature(chromaticity, ref duv);
        }

        public static int ColortempforXY(Point chromaticity)
        {
            double duv = 0;
            return ToColorTemperature(chromaticity, ref duv);
        }

        /// <summary>sRGB channels, 0 to 255, of a chromaticity at full brightness.</summary>
        public static void XyToRgb(Point chromaticity, out double r, out double g, out double b)
        {
            Maths.XyToSrgb(chromaticity.X, chromaticity.Y, out r, out g, out b);
        }

        public static void ConvertXYToDisplayColor(Point chromaticity, ref double r, ref double g, ref double b)
        {
            Maths.XyToSrgb(chromaticity.X, chromaticity.Y, out r, out g, out b);
        }

        public static void XYToRGB(double x, double y, ref double r, ref double g, ref double b)
        {
            Maths.XyToSrgb(x, y, out r, out g, out b);
        }

        /// <summary>The point itself when it lies inside the bounds, else the nearest point on them.</summary>
        public static Point ClampToGamut(Point chromaticity, IEnumerable<Point> bounds)
        {
            return ToPoint(Maths.ClampToPolygon(ToChromaticityPoint(chromaticity), bounds.Select(ToChromaticityPoint).ToList()));
        }

        public static bool IsCIE1931PointWithinGamut(Point chromaticity)
        {
            return Maths.IsInGamut(ToChromaticityPoint(chromaticity));
        }

        private static Point ToPoint(ChromaticityPoint point)
        {
            return new Point(point.X, point.Y);
        }

        private static ChromaticityPoint ToChromaticityPoint(Point point)
        {
            return new ChromaticityPoint(point.X, point.Y);
        }
    }
}
