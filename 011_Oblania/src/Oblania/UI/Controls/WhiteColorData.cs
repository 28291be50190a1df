/*
 * Keeps one color as an xy point, RGB, hex string, CCT, uv delta and uv' delta, with xy as the hub
 * that every other form is converted through. Setters clear all Calculated flags before storing.
 * CalculateCCTvalues reads CCT and both deltas back from xy together, and CalculateXYPoint
 * rebuilds xy from CCT plus a delta, from RGB, or from hex. The CCT and delta setters re-flag
 * their partner values, so a later xy read pairs the new value with the one already stored.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Oblania.UI.Utilities;
using Oblania.Utils.ColorUtility;

namespace Oblania.UI.Controls
{
    public class WhiteColorData
    {
        //xy
        public Point XYPoint
        {
            get
            {
                if (!_xyPoint.Calculated)
                    CalculateXYPoint();

                return _xyPoint.Value;
            }

            set
            {
                ResetCalcualted();
                _xyPoint.Value = value;
            }
        }

        //cct
        public int CCT
        {
            get
            {
                if (!_cct.Calculated)
                    CalculateCCTvalues();

                return _cct.Value;
            }

            set
            {
                ResetCalcualted();

                // Both deltas are re-flagged, so the next xy read combines the new CCT with the uv
                // delta value still held from before. The uv branch is taken because it is checked
                // first.
                _uvDelta.Calculated = true;
                _uvPrimeDelta.Calculated = true;

                _cct.Value = value;
            }
        }

        //uv delta
        public Double UVDelta
        {
            get
            {
                if (!_uvDelta.Calculated)
                    CalculateCCTvalues();

                return _uvDelta.Value;
            }

            set
            {
                ResetCalcualted();

                // CCT is re-flagged so the new uv delta is paired with the CCT value already held,
                // while the uv' flag stays cleared.
                _cct.Calculated = true;

                _uvDelta.Value = value;
            }
        }

        //uv' delta
        public Double UVPrimeDelta
        {
            get
            {
                if (!_uvPrimeDelta.Calculated)
                    CalculateCCTvalues();

                return _uvPrimeDelta.Value;
            }

            set
            {
                ResetCalcualted();

                // CCT is re-flagged but _uvDelta's flag stays cleared, so the uv branch is skipped
                // in favour of the CCT and uv' pairing.
                _cct.Calculated = true;

                _uvPrimeDelta.Value = value;
            }
        }

        //rgb
        public System.Windows.Media.Color RgbColor
        {
            get
            {
                // RGB is always derived from XYPoint, so reading it after setting CCT or a delta
                // goes through the CCT-to-xy conversion first.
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
        /// Clears all six flags, while the stored values remain in place for the partner
        /// re-flagging done by the CCT and delta setters.
        /// </summary>
        private void ResetCalcualted()
        {
            _cct.Calculated = false;

            _uvDelta.Calculated = false;

            _uvPrimeDelta.Calculated = false;

            _xyPoint.Calculated = false;

            _rgbColor.Calculated = false;

            _hexidecimalString.Calculated = false;
        }

        private void CalculateXYPoint()
        {
            //if they have the cct and calced uv and uv prime they don't need to calculate
            if (_cct.Calculated && _uvDelta.Calculated)
            {
                // The boolean argument is false when a uv delta is passed and true for a uv'
                // delta. The out value is discarded.
                Int32 outValue;
                _xyPoint.Value = LuminanceConverter.TryGetXyPointFromCctAndUvDelta(_cct.Value, 
                                                                                   _uvDelta.Value, 
                                                                                   false, 
                                                                                   out outValue);
            }
            else if (_cct.Calculated && _uvPrimeDelta.Calculated)
            {
                Int32 outValue;
                _xyPoint.Value = LuminanceConverter.TryGetXyPointFromCctAndUvDelta(_cct.Value, 
                                                                                   _uvPrimeDelta.Value, 
                                                                                   true, 
                                                                                   out outValue);
            }
            else if (_rgbColor.Calculated)
            {
                // RGB is checked before hex. In the hex branch, a copy of the current RGB value is
                // filled by ConvertFromHex through ref and stored as RGB before being converted to
                // xy. If no branch matches, xy keeps its old value.
                _xyPoint.Value = LuminanceConverter.ConvertToXyColor(_rgbColor.Value);
            }
            else if (_hexidecimalString.Calculated)
            {
                Color temp = _rgbColor.Value;
                LuminanceConverter.ConvertFromHex(_hexidecimalString.Value, ref temp);
                _rgbColor.Value = temp;

                _xyPoint.Value = LuminanceConverter.ConvertToXyColor(_rgbColor.Value);
            }
        }

        /// <summary>
        /// A single conversion from XYPoint yields CCT and both deltas, so reading any one of the
        /// three refreshes all three values. Reading XYPoint may itself run CalculateXYPoint first.
        /// </summary>
        private void CalculateCCTvalues()
        {
            Double uvDelta;
            Double uvPrimeDelta;

            _cct.Value = LuminanceConverter.CctWithUvDeltaFromXy(XYPoint, 
                                                                 out uvDelta, 
                                                                 out uvPrimeDelta,
                                                                 true);

            _uvDelta.Value = uvDelta;

            _uvPrimeDelta.Value = uvPrimeDelta;
        }

        //xy point
        public readonly ColorValue<Point> _xyPoint = new ColorValue<Point>();

        //cct properties
        public readonly ColorValue<Int32> _cct = new ColorValue<Int32>();
        /// <summary>
        /// Paired with _cct when xy is rebuilt, taking precedence over the uv' delta.
        /// </summary>
        public readonly ColorValue<Double> _uvDelta = new ColorValue<Double>();
        /// <summary>
        /// Used for rebuilding xy only when _uvDelta is not flagged.
        /// </summary>
        public readonly ColorValue<Double> _uvPrimeDelta = new ColorValue<Double>();

        //rbg color
        public readonly ColorValue<Color> _rgbColor = new ColorValue<Color>();

        //hex
        public readonly ColorValue<String> _hexidecimalString = new ColorValue<String>();
    }
}
