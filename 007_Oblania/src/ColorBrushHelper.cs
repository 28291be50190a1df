/*
 * Builds WPF colors and brushes: brightening a color, mapping a luminance or a hash to a color,
 * and picking light or dark text for a background brush.
 */
using System.Windows.Media;
using Oblania.Data.Entities;

public static class ColorBrushHelper
{
    public static Color ChangeColorBrightness(Color color, byte correctionFactor)
    {
        // Math.Min caps each channel at 255 before the byte cast, and alpha is kept; a factor of 0
        // keeps the channels, while any factor of 1 or more lifts every channel to 255.
        return Color.FromArgb(color.A, (byte)System.Math.Min(255, (color.R + (255 * correctionFactor))), (byte)System.Math.Min(255, (color.G + (255 * correctionFactor))), (byte)System.Math.Min(255, (color.B + (255 * correctionFactor))));
    }
    public static string GetReadableColor(double luminance)
    {
        return Group.ColorStringFromColor( Oblania.Utils.ColorUtility.LuminanceConverter.GetColorFromLuminace(luminance, saturation: 0.6f));
    }
    public static SolidColorBrush GetRandomColorBrush(int parentHash)
    {
        System.Windows.Point point = Oblania.Utils.ColorUtility.LuminanceConverter.GetRandomColor(parentHash);
        Color color = Oblania.Utils.ColorUtility.LuminanceConverter.GetColorFromPoint(point);
        return new SolidColorBrush(color); 
    }
    public static SolidColorBrush GetReadableColor(SolidColorBrush brush)
    {
        // The weights sum to 1, so d runs from 0 to 255; pure blue gives sqrt(255²×0.068) ≈ 66,
        // under 130, so light text is chosen, while white gives 255 and dark text.
        int d = (int)System.Math.Sqrt((brush.Color.R * brush.Color.R * (.241)) + (brush.Color.G * brush.Color.G * (.691)) + (brush.Color.B * brush.Color.B * (.068)));

        var hex = d < 130 ? "#FFF9F9F9" : "#FF4F4F4F";

        return new SolidColorBrush((Color)ColorConverter.ConvertFromString(hex));
    }
}
