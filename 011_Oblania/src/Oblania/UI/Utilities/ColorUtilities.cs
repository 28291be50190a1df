/*
 * Builds horizontal, frozen LinearGradientBrushes from colour lists: a hue spectrum, a colour
 * temperature spectrum, its reverse, and a per-hue LED spectrum. The three spectrum brushes are
 * created lazily on first request and kept in static fields, so every caller shares the same
 * instance. Freezing therefore matters, because shared brushes must not be modified. All lists
 * pass through CreateHorizontalBrush, which spaces the stops evenly from left to right.
 */
using System.Windows;
using System.Collections.Generic;
using System.Windows.Media;
using Oblania.Utils.ColorUtility;
using System;
namespace Oblania.UI.Utilities {
	public static class ColorUtilities {
		private static LinearGradientBrush _SharedHsvSpectrumBrush;
		private static LinearGradientBrush _SharedCCTSpectrumBrush;
		private static LinearGradientBrush _SharedReverseCCTSpectrumBrush;

		public static LinearGradientBrush SharedHsvSpectrumBrush() {
			if (_SharedHsvSpectrumBrush == null) {
				List<Color> list = HSVSpectrumColors();
				_SharedHsvSpectrumBrush = CreateHorizontalBrush(list);
			}
			return _SharedHsvSpectrumBrush;
		}

		/// <summary>
		/// Takes 29 hues in 12-degree steps (0 to 336), then hue 0 again. The resulting 30 stops
		/// let the gradient wrap back to red at the right end.
		/// </summary>
		public static List<Color> HSVSpectrumColors() {
			List<Color> colors = new List<Color>();
			for (int i = 0; i < 29; i++) {
				colors.Add(LuminanceConverter.HsvToRgb(i * 12, 1, 1));
			}
			colors.Add(LuminanceConverter.HsvToRgb(0, 1, 1));
			return colors;
		}

		private static void BuildSharedBrushes() {
			SharedHsvSpectrumBrush();
			SharedCCTSpectrumBrush();
			SharedReverseCCTSpectrumBrush();
		}

		public static LinearGradientBrush SharedCCTSpectrumBrush() {
			if (_SharedCCTSpectrumBrush == null) {
				List<Color> list = CCTSpectrumColors();
				_SharedCCTSpectrumBrush = CreateHorizontalBrush(list);
			}
			return _SharedCCTSpectrumBrush;
		}

		public static LinearGradientBrush SharedReverseCCTSpectrumBrush() {
			if (_SharedReverseCCTSpectrumBrush == null) {
				List<Color> list = CCTSpectrumColors();
				// Reverse works on a freshly built list, so the cached forward CCT brush is
				// untouched.
				list.Reverse();
				_SharedReverseCCTSpectrumBrush = CreateHorizontalBrush(list);
			}
			return _SharedReverseCCTSpectrumBrush;
		}


		/// <summary>
		/// Produces 51 colours, starting at CCT 10000 and stepping down by 160 to 10000 - 50*160 =
		/// 2000.
		/// </summary>
		public static List<Color> CCTSpectrumColors() {
			List<Color> colors = new List<Color>();
			CCTAndWhiteTemperaturePoint pt = CCTAndWhiteTemperaturePoint.From_CCT(10000);
			for (int i = 0; i <= 50; i++) {
				colors.Add(pt.SrgbColor);
				pt.XyyCCT -= 160;
			}
			return colors;
		}

		/// <summary>
		/// Not cached, so each call builds a new brush for the given hue.
		/// </summary>
		public static LinearGradientBrush LEDSpectrumBrush(int hueAngle) {
			LinearGradientBrush brush = CreateHorizontalBrush(LEDSpectrumColors(hueAngle));
			brush.Freeze();
			return brush;
		}

		private static List<Color> LEDSpectrumColors(int hueAngle) {
			List<Color> colors = new List<Color>();
			// Takes six luminance samples, starting near -0.04 and rising by 0.008 each step to
			// about 0. The float literal and the repeated additions make the values inexact.
			double lum = (-0.04f);
			for (int i = 0; i <= 5; i++) {
				Point angleSat = LuminanceConverter.CalculateAngleAndSaturation(hueAngle, lum, false);
				Color color = LuminanceConverter.HsvToRgb(angleSat);
				colors.Add(color);
				lum = lum + 0.008;
			}
			return colors;
		}

		private static LinearGradientBrush CreateHorizontalBrush(List<Color> colors) {
			LinearGradientBrush brush = new LinearGradientBrush();
			brush.StartPoint = new Point(0, 0.5);
			brush.EndPoint = new Point(1, 0.5);
			brush.ColorInterpolationMode = ColorInterpolationMode.SRgbLinearInterpolation;
			// Stop i sits at i/(Count-1), so the first colour is at offset 0 and the last
			// at 1.
			double inc = 1.0 / (colors.Count - 1);
			// Example: with 5 colours inc is 0.25, so the stops land at 0, 0.25, 0.5, 0.75 and 1.
			for (int i = 1; i <= colors.Count; i++) {
				brush.GradientStops.Add(new GradientStop(colors[i - 1], (i - 1) * inc));
			}
			// Pins the last stop to exactly 1, in case rounding in (Count-1)*inc left it slightly
			// short.
			brush.GradientStops[colors.Count - 1].Offset = 1;
			brush.Freeze();
			return brush;
		}
	}
}
