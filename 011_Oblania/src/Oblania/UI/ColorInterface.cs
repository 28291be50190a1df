/*
 * Keeps one colour in five forms (a point, a WPF Color, a CieXyz, an Hsv held in LUV, and a name),
 * each in its own ReactiveCache, and works out missing forms only when they are read. Every setter
 * first clears all five validity flags and then stores its value, so the other forms are rebuilt
 * from that value. The Color, XYZ, LUV and Name getters all derive from Shared_ValueColor, which
 * derives from Shared_ValuePoint. The point itself comes from findPoint, which converts whichever
 * other form is still valid, going through Color.
 */
using System.Windows;
using System.Windows.Media;
using Oblania.Data;
using Core = Oblania.Types;
using Oblania.Utils.ColorUtility;

namespace Oblania.UI
{
    public class ColorInterface
    {
        public readonly ReactiveCache<Point> Point = new ReactiveCache<Point>();
        public readonly ReactiveCache<Color> Color = new ReactiveCache<Color>();


        public readonly ReactiveCache<CieXyz> XYZ = new ReactiveCache<CieXyz>();
        public readonly ReactiveCache<Hsv> LUV = new ReactiveCache<Hsv>();
        public readonly ReactiveCache<string> Name = new ReactiveCache<string>();

        // We wish to avoid unnecessary calclation when returning these values.

        public Point Shared_ValuePoint
        {
            get
            {
                // If no form is valid, as on a new object, findPoint changes nothing and the
                // cache's current value is returned unchanged.
                if (!this.Point.IsValid)
                    findPoint();
                return this.Point.Value;
            }
            set
            {
                clear_Cache();
                this.Point.Value = value;
            }
        }
        public Color Shared_ValueColor
        {
            get
            {
                // This cannot loop back here: the point getter falls to findPoint, which reads the
                // caches directly and skips Color because Color is invalid.
                if (!this.Color.IsValid)
                    this.Color.Value = LuminanceConverter.ReturnColorFromPoint(this.Shared_ValuePoint);
                return this.Color.Value;
            }
            set
            {
                this.clear_Cache();
                this.Color.Value = value;
            }
        }

        public CieXyz Shared_ValueXYZ
        {
            get
            {
                // After only LUV has been set, this reads Color, which reads Point, and findPoint
                // builds the Color from the LUV value and then the point from that Color.
                if (!this.XYZ.IsValid)
                    this.XYZ.Value = LuminanceConverter.ReturnXyFromColor(this.Shared_ValueColor);
                return this.XYZ.Value;
            }
            set
            {
                this.clear_Cache();
                this.XYZ.Value = value;
            }
        }
        public Hsv Shared_ValueLUV
        {
            get
            {
                if (!this.LUV.IsValid)
                    this.LUV.Value = LuminanceConverter.ReturnLuvFromColor(this.Shared_ValueColor);
                return this.LUV.Value;
            }
            set
            {
                this.clear_Cache();
                this.LUV.Value = value;
            }
        }
        public string Shared_ValueName
        {
            get
            {
                if (!this.Name.IsValid)
                    this.Name.Value = LuminanceConverter.Identify_Color(this.Shared_ValueColor);
                return this.Name.Value;
            }
            set
            {
                this.clear_Cache();
                this.Name.Value = value;
            }
        }


        /// <summary>
        /// Called by every setter before it stores, so no value worked out from an earlier input is
        /// still marked valid next to the new one.
        /// </summary>
        private void clear_Cache()
        {
            this.Point.IsValid = false;
            this.Color.IsValid = false;
            this.XYZ.IsValid = false;
            this.LUV.IsValid = false;
            this.Name.IsValid = false;
        }

        private void findPoint()
        {
            // Sources are tried in a fixed order (Color, XYZ, LUV, Name) and the first valid one
            // wins. Every branch other than Color also fills the Color cache on its way to the
            // point.
            if (this.Color.IsValid)
            {
                Point.Value = LuminanceConverter.ReturnPointFromColor(this.Color.Value);
                return;
            }

            if (this.XYZ.IsValid)
            {
                Color.Value = LuminanceConverter.ReturnColorFromXy(this.XYZ.Value);
                Point.Value = LuminanceConverter.ReturnPointFromColor(this.Color.Value);
                return;
            }

            if (this.LUV.IsValid)
            {
                Color.Value = LuminanceConverter.ReturnColorFromLuv(this.LUV.Value);
                Point.Value = LuminanceConverter.ReturnPointFromColor(this.Color.Value);
                return;
            }

            if (this.Name.IsValid)
            {
                // The current cached Color seeds the ref argument, so the variable has a value
                // before the string lookup runs.
                Color NamedColor = this.Color.Value;
                LuminanceConverter.ReturnColorFromString(this.Name.Value, ref NamedColor);
                this.Color.Value = NamedColor;
                Point.Value = LuminanceConverter.ReturnPointFromColor(this.Color.Value);
                return;
            }
        }
    }
}
