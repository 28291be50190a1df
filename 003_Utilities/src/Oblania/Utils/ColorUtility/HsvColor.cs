using System.Windows.Media;
using Maths = com.oblania.API.Utilities.ColorUtility.LuminanceConverter;

namespace Oblania.Utils.ColorUtility
{
    /// <summary>
    /// A colour as the pickers show it: hue in degrees, saturation and value from 0 to 1.
    /// Empty is no colour at all and paints nothing.
    /// </summary>
    public struct HsvColor
    {
        private bool _isSet;

        public double Hue { get; private set; }
        public double Saturation { get; private set; }
        public double Value { get; private set; }

        public static readonly HsvColor Empty = new HsvColor();

        public static HsvColor FromHsv(double hue, double saturation, double value)
        {
            return new HsvColor { _isSet = true, Hue = hue, Saturation = saturation, Value = value };
        }

        /// <summary>From the lamps' form: hue 0 to 359, saturation and value 0 to 255.</summary>
        public static HsvColor FromIntegerHsv(int hue, int saturation, int value)
        {
            CieXyz hsv = Maths.CreateHsvFromComponents(hue, saturation, value);
            return FromHsv(hsv.X, hsv.Y, hsv.Z);
        }

        public SolidColorBrush ToBrush()
        {
            return _isSet ? new SolidColorBrush(LuminanceConverter.HsvToRgb(Hue, Saturation, Value)) : new SolidColorBrush(Colors.Transparent);
        }
    }
}
