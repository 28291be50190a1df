using System.Collections.Generic;
using System.Windows;

namespace Oblania.Utils.ColorUtility
{
    /// <summary>The lighting screen's clamp of a content's chromaticity into the lamps' gamut.</summary>
    public static partial class LuminanceConverter
    {
        public static Point chtpmbveld(Point chromaticity, IEnumerable<Point> bounds) => ClampToGamut(chromaticity, bounds);
    }
}
