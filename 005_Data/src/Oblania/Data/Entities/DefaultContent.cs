using System;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// Defaults given to new groups and emitters.
    /// </summary>
    public static class DefaultContent
    {
        /// <summary>
        /// The white point new content starts from (CIE 1931 x, y of the D65 illuminant).
        /// </summary>
        public static readonly (double X, double Y) DefaultWhite = (0.3127, 0.3290);
    }

    /// <summary>
    /// DMX channel levels (0..255) of an RGBW fixture for a colour temperature: the black-body colour
    /// of that temperature, with the part common to red, green and blue moved to the white channel.
    /// </summary>
    public static class DmxColorTable
    {
        public static double GetRed(int cct)
        {
            var rgb = BlackBody(cct);
            return rgb.Item1 - White(rgb);
        }

        public static double GetGreen(int cct)
        {
            var rgb = BlackBody(cct);
            return rgb.Item2 - White(rgb);
        }

        public static double GetBlue(int cct)
        {
            var rgb = BlackBody(cct);
            return rgb.Item3 - White(rgb);
        }

        public static double GetWhite(int cct)
        {
            return White(BlackBody(cct));
        }

        private static double White(Tuple<double, double, double> rgb)
        {
            return Math.Min(rgb.Item1, Math.Min(rgb.Item2, rgb.Item3));
        }

        /// <summary>
        /// Approximate sRGB of a black body at the given temperature (1000 K to 40000 K), each 0..255.
        /// </summary>
        private static Tuple<double, double, double> BlackBody(int cct)
        {
            double t = Math.Max(1000, Math.Min(40000, cct)) / 100.0;
            double r, g, b;

            if (t <= 66)
            {
                r = 255;
                g = 99.4708025861 * Math.Log(t) - 161.1195681661;
                b = t <= 19 ? 0 : 138.5177312231 * Math.Log(t - 10) - 305.0447927307;
            }
            else
            {
                r = 329.698727446 * Math.Pow(t - 60, -0.1332047592);
                g = 288.1221695283 * Math.Pow(t - 60, -0.0755148492);
                b = 255;
            }

            return Tuple.Create(Clamp(r), Clamp(g), Clamp(b));
        }

        private static double Clamp(double value)
        {
            return Math.Max(0, Math.Min(255, value));
        }
    }
}
