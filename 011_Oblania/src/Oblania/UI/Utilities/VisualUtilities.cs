/*
 * Converts device-independent WPF sizes to physical pixels using the device transform of the
 * element's presentation source. When the element is not connected to one, a temporary HwndSource
 * supplies the transform instead.
 */
using System.Windows.Media;
using System.Windows;
using System.Windows.Interop;
namespace Oblania.UI.Utilities {

	public static class VisualUtilities {
		public static Matrix GetDpiScaleFactor(UIElement visual) {
			PresentationSource pSource = PresentationSource.FromVisual(visual);
			if (pSource != null) {
				return pSource.CompositionTarget.TransformToDevice;
			} else {
				// The throwaway source exists only to read the device transform and is disposed
				// immediately afterwards.
				using (HwndSource source = new HwndSource(new HwndSourceParameters())) {
					return source.CompositionTarget.TransformToDevice;
				}
			}
		}

		public static Size PhysicalDesiredSize(UIElement visual) {
			Matrix m = GetDpiScaleFactor(visual);
			// Measures only when the desired size is 0x0, meaning not measured yet or truly empty,
			// and offers unbounded space.
			if (visual.DesiredSize == new Size()) {
				visual.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			}
			// Example: with M11 = M22 = 1.5, a desired size of 101x40 becomes 151.5x60, which is
			// floored to 151x60.
			Size size = (Size)m.Transform((Vector)visual.DesiredSize);
			size.Width = System.Math.Floor(size.Width);
			size.Height = System.Math.Floor(size.Height);
			return size;
		}

		/// <summary>
		/// Scales 96 by the transform's diagonal, so a factor of 1.5 reports 144 for each axis.
		/// </summary>
		public static Size PhysicalDensityDip96(UIElement visual) {
			Matrix m = GetDpiScaleFactor(visual);
			Size size = new Size();
			size.Width = 96 * m.M11;
			size.Height = 96 * m.M22;
			return size;
		}
	}
}
