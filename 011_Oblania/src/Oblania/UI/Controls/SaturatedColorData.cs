/*
 * Holds one color as an xy point, RGB, HSV, display HSV and a hex string, and fills in missing
 * forms on demand. Each setter clears every form's Calculated flag before storing, so a new value
 * invalidates all earlier conversions. Reads follow a fixed chain: xy is derived from whichever
 * stored form CalculateXYPoint finds first, RGB is derived from xy, and HSV, display HSV and hex
 * are derived from RGB.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Oblania.UI.Utilities;
using Oblania.Utils.ColorUtility;

namespace Oblania.UI.Controls
{
    public class SaturatedColorData
    {
        //xy
        public Point XYPoint
        {
            get
            {
                // Reading xy triggers the conversion from any other stored form, so every other
                // getter ultimately depends on it.
                if (!_xyPoint.Calculated)
                    CalculateXYPoint();

                return _xyPoint.Value;
            }

            set
            {
                // Flags are cleared before the new value is stored, so conversions cached from the
                // previous color are not reused.
                ResetCalcualted();
                _xyPoint.Value = value;
            }
        }

        //rgb
        public Color RgbColor
        {
            get
            {
                if (!_rgbColor.Calculated)
                    _rgbColor.Value = LuminanceConverter.ConvertToRGB(XYPoint);

                return _rgbColor.Value;
            }

            set
            {
                ResetCalcualted();
                _rgbColor.Value = value;
            }
        }

        //hsv
        public Hsv HsvColor
        {
            get
            {
                if (!_hsvColor.Calculated)
                    _hsvColor.Value = LuminanceConverter.ConvertToHSV(RgbColor);

                return _hsvColor.Value;
            }

            set
            {
                ResetCalcualted();
                _hsvColor.Value = value;
            }
        }

        //hsv display
        public HsvColor DisplayHsvColor
        {
            get
            {
                if (!_displayHsvColor.Calculated)
                    _displayHsvColor.Value = LuminanceConverter.ConvertToHSVDisplay(RgbColor);

                return _displayHsvColor.Value;
            }

            set
            {
                ResetCalcualted();
                _displayHsvColor.Value = value;
            }
        }

        //hex
        public String HexidecimalString
        {
            get
            {
                if (!_hexidecimalString.Calculated)
                    _hexidecimalString.Value = LuminanceConverter.ConvertToHex(RgbColor);

                return _hexidecimalString.Value;
            }

            set
            {
                ResetCalcualted();
                _hexidecimalString.Value = value;
            }
        }

        /// <summary>
        /// Only the flags are cleared and the stored values are kept, so the hex branch below
        /// starts from the previous RGB value.
        /// </summary>
        private void ResetCalcualted()
        {
            _xyPoint.Calculated = false;

            _rgbColor.Calculated = false;

            _hsvColor.Calculated = false;

            _displayHsvColor.Calculated = false;

            _hexidecimalString.Calculated = false;
        }

        private void CalculateXYPoint()
        {
            // Checks RGB, HSV, display HSV and hex in that order and converts from the first whose
            // flag is set, storing the intermediate RGB along the way. If no flag is set, xy is
            // left unchanged.
            if (_rgbColor.Calculated)
            {
                _xyPoint.Value = LuminanceConverter.ConvertToXyColor(_rgbColor.Value);
            }
            else if (_hsvColor.Calculated)
            {
                _rgbColor.Value = LuminanceConverter.ConvertFromHsvToRGB(_hsvColor.Value);

                _xyPoint.Value = LuminanceConverter.ConvertToXyColor(_rgbColor.Value);
            }
            else if (_displayHsvColor.Calculated)
            {
                _rgbColor.Value = LuminanceConverter.ConvertFromHsvDisplayToRGB(_displayHsvColor.Value);

                _xyPoint.Value = LuminanceConverter.ConvertToXyColor(_rgbColor.Value);
            }
            else if (_hexidecimalString.Calculated)
            {
                // ConvertFromHex writes by ref into a copy seeded with the current RGB value, and
                // that copy then becomes the RGB value.
                Color temp = _rgbColor.Value;
                LuminanceConverter.ConvertFromHex(_hexidecimalString.Value, ref temp);

                _rgbColor.Value = temp;

                _xyPoint.Value = LuminanceConverter.ConvertToXyColor(_rgbColor.Value);
            }
        }

        //xy point
        public readonly ColorValue<Point> _xyPoint = new ColorValue<Point>();

        //rbg color
        public readonly ColorValue<Color> _rgbColor = new ColorValue<Color>();

        //hsv color
        public readonly ColorValue<Hsv> _hsvColor = 
                                                                new ColorValue<Hsv>();

        //hsv display
        public readonly ColorValue<HsvColor> _displayHsvColor = 
                                                                new ColorValue<HsvColor>();

        //hex
        public readonly ColorValue<String> _hexidecimalString = new ColorValue<String>();
    }
}
