using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Oblania.Types.UI
{
    /// <summary>
    /// Sizes of an element in device pixels, and the point helpers the CIE 1931 diagram draws with.
    /// </summary>
    public static class UIUtilities
    {
        /// <summary>The element's dots per inch (96 when it is not on a screen yet).</summary>
        public static Size GetElementDPI(FrameworkElement element)
        {
            PresentationSource source = PresentationSource.FromVisual(element);
            if (source == null || source.CompositionTarget == null)
            {
                return new Size(96, 96);
            }
            Matrix toDevice = source.CompositionTarget.TransformToDevice;
            return new Size(96 * toDevice.M11, 96 * toDevice.M22);
        }

        public static Size GetElementPixelSize(FrameworkElement element)
        {
            Size dpi = GetElementDPI(element);
            return new Size(element.ActualWidth * dpi.Width / 96, element.ActualHeight * dpi.Height / 96);
        }

        public static Point SwapXY(this Point point)
        {
            return new Point(point.Y, point.X);
        }

        /// <summary>Each vertex moved by distance away from the centroid of all (towards it when negative).</summary>
        public static List<Point> TransformVerticesAboutCentroid(this List<Point> vertices, double distance)
        {
            Point centroid = new Point(vertices.Average(p => p.X), vertices.Average(p => p.Y));
            return vertices.Select(p =>
            {
                Vector away = p - centroid;
                return away.Length == 0 ? p : p + away * (distance / away.Length);
            }).ToList();
        }
    }
}
