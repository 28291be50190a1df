using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Maths = com.oblania.API.Utilities.ColorUtility.LuminanceConverter;

namespace Oblania.Utils.ColorUtility
{
    /// <summary>
    /// The colour conversions as the app's screens and data call them, on WPF points. Each hands on
    /// to the colour maths of com.oblania.API.Utilities.ColorUtility.LuminanceConverter.
    /// </summary>
    public static partial class LuminanceConverter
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

        /// <summary>The screen colour (sRGB) of a chromaticity at full brightness.</summary>
        public static Color ConvertToRGB(Point chromaticity)
        {
            return ToColor(Maths.ToRgbColor(ToChromaticityPoint(chromaticity)));
        }

        public static void ConvertToRGB(Point chromaticity, out double r, out double g, out double b)
        {
            Maths.XyToSrgb(chromaticity.X, chromaticity.Y, out r, out g, out b);
        }

        /// <summary>The chromaticity of a screen colour.</summary>
        public static Point ConvertToXyColor(Color color)
        {
            return ToPoint(Maths.RgbToChromaticity(ToRgb(color)));
        }

        /// <summary>Hue 0 to 359, saturation and value 0 to 255, as the lamps take them.</summary>
        public static Hsv ConvertToHSV(Color color)
        {
            return Maths.ToRgbBytes(ToRgb(color));
        }

        public static Color ConvertFromHsvToRGB(Hsv hsv)
        {
            return ToColor(Maths.RgbBytesToColor(hsv));
        }

        /// <summary>Hue in degrees, saturation and value 0 to 1, as the pickers show them.</summary>
        public static HsvColor ConvertToHSVDisplay(Color color)
        {
            CieXyz hsv = Maths.ToHsv(ToRgb(color));
            return HsvColor.FromHsv(hsv.X, hsv.Y, hsv.Z);
        }

        public static Color ConvertFromHsvDisplayToRGB(HsvColor hsv)
        {
            return HsvToRgb(hsv.Hue, hsv.Saturation, hsv.Value);
        }

        public static Color HsvToRgb(double hue, double saturation, double value)
        {
            return ToColor(Maths.HsvComponentsToRgbColor(hue, saturation, value));
        }

        /// <summary>"#RRGGBB".</summary>
        public static string ConvertToHex(Color color)
        {
            return Maths.ToHexString(ToRgb(color));
        }

        /// <summary>Reads "#RRGGBB" (or a colour name); text that is no colour leaves the colour as it is.</summary>
        public static void ConvertFromHex(string text, ref Color color)
        {
            try
            {
                color = (Color)ColorConverter.ConvertFromString(text);
            }
            catch (FormatException)
            {
            }
            catch (NotSupportedException)
            {
            }
        }

        /// <summary>
        /// The colour temperature nearest to a chromaticity, with its signed distance from the
        /// locus (uvPrimeDelta measured in CIE 1960 uv when scaled).
        /// </summary>
        public static int CctWithUvDeltaFromXy(Point chromaticity, out double uvDelta, out double uvPrimeDelta, bool scaled)
        {
            return Maths.NearestWavelengthDetailed(ToChromaticityPoint(chromaticity), out uvDelta, out uvPrimeDelta, scaled);
        }

        /// <summary>The chromaticity of the locus table's temperature nearest to cct, offset by delta.</summary>
        public static Point TryGetXyPointFromCctAndUvDelta(int cct, double delta, bool scaled, out int locusCct)
        {
            return ToPoint(Maths.ColorAtNearestWavelength(cct, delta, scaled, out locusCct));
        }

        /// <summary>As CCTToXY, with the lowest temperature the fixture takes.</summary>
        public static Point FindXYPoint(int cct, double duv, int minimumCct)
        {
            return ToPoint(Maths.ColorFromCct(cct, duv, minimumCct));
        }

        public static Point FindSelectedColor(Point chromaticity, IEnumerable<Point> bounds)
        {
            return ClampToGamut(chromaticity, bounds);
        }

        /// <summary>The point itself inside the spectral locus, else the nearest point on it.</summary>
        public static Point ClampToBounds(Point chromaticity)
        {
            return ToPoint(Maths.ClampToGamut(ToChromaticityPoint(chromaticity)));
        }

        public static Point CreateCIE1931PointFromCCT(int cct, double delta)
        {
            return ToPoint(Maths.ColorAtNearestWavelengthWithPurity(cct, delta, false));
        }

        /// <summary>Positive on the left of the line from a to b, negative on its right.</summary>
        public static double SignedDistanceFromLine(Point a, Point b, Point point)
        {
            return Maths.CrossProduct(ToChromaticityPoint(a), ToChromaticityPoint(b), ToChromaticityPoint(point));
        }

        /// <summary>Where the ray from start through end crosses the segment from a to b, if it does.</summary>
        public static Point? LineIntersection(Point start, Point end, Point a, Point b)
        {
            ChromaticityPoint? hit = Maths.IntersectSegments(ToChromaticityPoint(start), ToChromaticityPoint(end), ToChromaticityPoint(a), ToChromaticityPoint(b));
            return hit.HasValue ? ToPoint(hit.Value) : (Point?)null;
        }

        /// <summary>Point a moved by length along the normal of the line from a to b.</summary>
        public static Point ExtendPointFromPerpendicularLine(Point a, Point b, double length)
        {
            return ToPoint(Maths.OffsetPerpendicular(ToChromaticityPoint(a), ToChromaticityPoint(b), length));
        }

        /// <summary>The spectral locus, by wavelength in nm.</summary>
        public static Dictionary<int, Point> SpectralLocusLinearInterpolationValues
        {
            get { return Maths.ChromaticityByWavelength.ToDictionary(p => p.Key, p => ToPoint(p.Value)); }
        }

        /// <summary>The Planckian locus from the lowest to the highest temperature of its table.</summary>
        public static List<Point> BlackBody
        {
            get { return Maths.SpectralLocus.OrderBy(n => n.Key).Select(n => ToPoint(Maths.Uv1960ToXy(n.Value.Location))).ToList(); }
        }

        /// <summary>
        /// The spectral locus as a closed outline, each point in (y, x) order: the diagram swaps
        /// every vertex back (SwapXY) before it draws the selectable area.
        /// </summary>
        public static List<Point> SpectralLocus
        {
            get { return Maths.ChromaticityByWavelength.OrderBy(p => p.Key).Select(p => new Point(p.Value.Y, p.Value.X)).ToList(); }
        }

        // The same conversions as the colour caches (011's ColorInterface,
        // LuminanceHolder) call them; their forms are those of 003's ColorState: "XYZ" the HSV in
        // doubles, "LUV" the HSV in lamp integers, the name the hex text.
        public static Color ReturnColorFromPoint(Point chromaticity) { return ConvertToRGB(chromaticity); }
        public static Color ToSRgb(Point chromaticity) { return ConvertToRGB(chromaticity); }
        public static Point ReturnPointFromColor(Color color) { return ConvertToXyColor(color); }
        public static Point ToPoint(Color color) { return ConvertToXyColor(color); }
        public static CieXyz ReturnXyFromColor(Color color) { return Maths.ToHsv(ToRgb(color)); }
        public static Color ReturnColorFromXy(CieXyz hsv) { return ToColor(Maths.HsvToRgbColor(hsv)); }
        public static Hsv ReturnLuvFromColor(Color color) { return ConvertToHSV(color); }
        public static Color ReturnColorFromLuv(Hsv hsv) { return ConvertFromHsvToRGB(hsv); }
        public static string Identify_Color(Color color) { return ConvertToHex(color); }
        public static string ToRGB1931(Color color) { return ConvertToHex(color); }
        public static void ReturnColorFromString(string text, ref Color color) { ConvertFromHex(text, ref color); }
        public static void FromRGB1931(string text, ref Color color) { ConvertFromHex(text, ref color); }
        public static Point ToPoint(int cct, double delta, bool scaled, ref int locusCct) { return TryGetXyPointFromCctAndUvDelta(cct, delta, scaled, out locusCct); }
        public static int ToCCT(Point chromaticity, ref double uvDelta, ref double uvPrimeDelta, bool scaled) { return CctWithUvDeltaFromXy(chromaticity, out uvDelta, out uvPrimeDelta, scaled); }

        private static Color ToColor(Rgb rgb)
        {
            return Color.FromRgb(rgb.R, rgb.G, rgb.B);
        }

        private static Rgb ToRgb(Color color)
        {
            return Rgb.Create(color.R, color.G, color.B);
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
