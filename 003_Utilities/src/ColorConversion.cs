/*
 * Maps colour-type names to enum values, labels and integer ranges, and turns percent values into
 * the ±0.04 offset that ColorUtility.LuminanceConverter.ComputeSpectralColor takes.
 * GetPrimaryColors and GetRangeColors each make three ComputeSpectralColor calls and return left,
 * middle and right as Rgb. The first keeps the first argument fixed and varies the offset. The
 * second keeps the offset fixed and varies the first argument.
 */
using System;
using ColorUtility = com.oblania.API.Utilities.ColorUtility;

public class ColorConversion
{
    public static string ColorTypeToString(ColorUtility.ColorType type)
    {
        return type.ToString();
    }
    public static ColorUtility.ColorType ParseColorType(string str)
    {
        ColorUtility.ColorType parsedColor;

        // Matching ignores case, so "warm" yields Warm; when TryParse fails on a null or unknown
        // string, the result falls back to Custom.
        bool result = Enum.TryParse<ColorUtility.ColorType>(str, true, out parsedColor);

        if (result == false)
        {
            parsedColor = ColorUtility.ColorType.Custom;
        }
        return parsedColor;
    }
    public static string GetColorTypeLabel(ColorUtility.ColorType color)
    {
        // Types with no case here, Custom among them, get an empty label.
        switch(color)
        {
            case ColorUtility.ColorType.Warm:
                return "White (2700-2900K)";
            case ColorUtility.ColorType.Neutral:
                return "White (3500-3700K)";
            case ColorUtility.ColorType.Cool:
                return "White (6000-6500K)";
            case ColorUtility.ColorType.SunCycle:
                return "Suncycle";
            default:
                return "";
        }
    }
    /// <summary>
    /// The three named ranges abut on integers (3200 then 3201, 4500 then 4501); any other type,
    /// Custom included, gets the Warm range.
    /// </summary>
    public static void GetColorTemperatureRange(ColorUtility.ColorType color, out double min, out double max)
    {
        switch(color)
        {
            case ColorUtility.ColorType.Warm:
                {
                    min = 1700; max = 3200; return;
                }
            case ColorUtility.ColorType.Neutral:
                {
                    min = 3201; max = 4500; return;
                }
            case ColorUtility.ColorType.Cool:
                {
                    min = 4501; max = 6500; return;
                }
            default:
                {
                    min = 1700; max = 3200; return;
                }
        }
    }
    public static double ToClampedPercent(double luminance, double point)
    {
        // Maps an offset in ±0.04 to a percent clamped to ±100: 0.02 gives 50, and 0.05 gives 125,
        // which is clamped to 100.
        double val = point / (.04d) * 100;
        if(val > 100) { val = 100; }
        if (val < -100) { val = -100; }
        return val;
    }
    public static double PercentToClampedUnit(double luminance, double point)
    {
        // The inverse of ToClampedPercent: 50 gives 0.02, 150 gives 0.06 and is clamped to 0.04,
        // and -150 is clamped to -0.04.
        double val = (point / 100) * 0.04d;
        if(val > .04d) { val = .04d; }
        if (val < -.04d) { val = -.04d; }
        return val;
    }
    public static Tuple<Rgb, Rgb, Rgb>
        GetPrimaryColors(double luminance, double xBasis, double xLeft, double xRight)
    {
        var xPoint = PercentToClampedUnit(luminance, xBasis);
        var xLow = PercentToClampedUnit(luminance, xLeft);
        var xHigh = PercentToClampedUnit(luminance, xRight);
        // The midpoint is taken after clamping: xLeft -50 and xRight 150 give xLow -0.02, xHigh
        // 0.04 and xMid 0.01.
        var xMid = (xLow + xHigh) / 2;

        var lColor = ColorUtility.LuminanceConverter.ComputeSpectralColor((int)luminance, xLow, false);
        var mColor = ColorUtility.LuminanceConverter.ComputeSpectralColor((int)luminance, xMid, false);
        var rColor = ColorUtility.LuminanceConverter.ComputeSpectralColor((int)luminance, xHigh, false);

        return new Tuple<Rgb, Rgb, Rgb>(ColorUtility.LuminanceConverter.ToRgbColor(lColor), ColorUtility.LuminanceConverter.ToRgbColor(mColor), ColorUtility.LuminanceConverter.ToRgbColor(rColor));
    }
    public static Tuple<Rgb, Rgb, Rgb>
        GetRangeColors(double luminance, double xBasis, double xLeft, double xRight)
    {
        // One offset serves all three calls. xLeft and xRight are truncated to int, and the middle
        // is their mean truncated, so 2700 and 6500 give 4600.
        var xYValues = PercentToClampedUnit(luminance, xBasis);
        var lColor = ColorUtility.LuminanceConverter.ComputeSpectralColor((int)xLeft, xYValues, false);
        var mColor = ColorUtility.LuminanceConverter.ComputeSpectralColor((int)((xLeft + xRight) / 2), xYValues, false);
        var rColor = ColorUtility.LuminanceConverter.ComputeSpectralColor((int)xRight, xYValues, false);

        return new Tuple<Rgb, Rgb, Rgb>(ColorUtility.LuminanceConverter.ToRgbColor(lColor), ColorUtility.LuminanceConverter.ToRgbColor(mColor), ColorUtility.LuminanceConverter.ToRgbColor(rColor));
    }
    public static void ChromaticityToXy(ChromaticityPoint color, out double x, out double y)
    {
        // The point is turned into byte Rgb first, then passed through ToHsv; only X and Y of the
        // result come out, and Z is dropped.
        var conversion = ColorUtility.LuminanceConverter.ToHsv(ColorUtility.LuminanceConverter.ToRgbColor(color));
        x = conversion.X;
        y = conversion.Y;
    }
    public static ChromaticityPoint XyToChromaticity(double x, double y)
    {
        // The value passes through byte Rgb, so the result carries 8-bit rounding and need not
        // give back x and y exactly.
        return ColorUtility.LuminanceConverter.RgbToChromaticity(XyToRgb(x, y));
    }
    public static Rgb XyToRgb(double x, double y)
    {
        // x and y fill X and Y of a CieXyz whose Z is fixed at 1 before HsvToRgbColor converts it.
        return ColorUtility.LuminanceConverter.HsvToRgbColor(new CieXyz { X = x, Y = y, Z = 1 });
    }
    public static Rgb ChromaticityToRgb(ChromaticityPoint point)
    {
        return ColorUtility.LuminanceConverter.ToRgbColor(point);
    }
}
