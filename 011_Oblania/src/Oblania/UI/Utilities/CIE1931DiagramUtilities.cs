/*
 * Builds the WPF drawing layers of a chromaticity diagram: the spectral locus with wavelength
 * ticks, the black-body curve with temperature ticks, a selectable band, a fixed triangle, axes,
 * grid, text labels and a filled color bitmap. Every chromaticity coordinate passes through
 * CIE1931PointToElementPoint, which maps the range start..end onto drawRect, so callers must pass
 * the same start, end and drawRect to every method for the layers to line up. Curve data,
 * perpendicular offsets, line intersections and color conversion come from LuminanceConverter.
 * Geometry methods return figures for the caller to attach, while the label methods add Label
 * controls to the given Canvas themselves.
 */
using System.Windows.Media;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Linq;
using Oblania.Utils.ColorUtility;

using Point = System.Windows.Point;

using Oblania.Types.UI;

namespace Oblania.UI.Utilities
{
	public static class CIE1931DiagramUtilities
	{
		/// <summary>
		/// Tick and offset lengths are in chromaticity units, not pixels, because they move points
		/// before mapping. The long length is also used as the growth of the selectable band and as
		/// the delta of the 2000 K edge line.
		/// </summary>
		const double kLongTickMarkLength = 0.04;
		const double kShortTickMarkLength = 0.02f;

		const double kLabelTickMarkOffset = 0.02f;

		/// <summary>
		/// Returns null for a null list or fewer than two vertices. The figure is closed, so three
		/// vertices give two segments plus the implied edge back to the first vertex.
		/// </summary>
		public static PathGeometry CreatePolygon(List<Point> vertices, Point start, Point end, Rect drawRect)
		{
			if (vertices == null || vertices.Count <= 1)
			{
				return null;
			}

			PathFigure polygonPath = new PathFigure();
			polygonPath.StartPoint = CIE1931PointToElementPoint (vertices [0], start, end, drawRect);
			polygonPath.IsClosed = true;

			for (int i = 1; i < vertices.Count; ++i)
			{
				polygonPath.Segments.Add(CIE1931PointToElementLineSegment(vertices[i], start, end, drawRect));
			}

			return new PathGeometry(new PathFigure[] {polygonPath});
		}

		/// <summary>
		/// Draws a short line across the black-body curve at temperature cct, from the point at
		/// +delta to the point at -delta. Only the +delta end is clipped. If it lies on the
		/// negative side of the line clipPointA-clipPointB, it is moved to where the tick meets
		/// that line, and it stays put when LineIntersection returns null.
		/// </summary>
		public static PathFigure CreatePathFigureForCCTWithUVDelta(int cct, double delta, Point start, Point end, 
			Point clipPointA, Point clipPointB, Rect drawRect)
		{
			Point distanceVehicleL = LuminanceConverter.CreateCIE1931PointFromCCT (cct, delta);
			Point distanceVehicleR = LuminanceConverter.CreateCIE1931PointFromCCT (cct, -delta);

			if (LuminanceConverter.SignedDistanceFromLine(clipPointA, clipPointB, distanceVehicleL) < 0.0)
			{
				Point? pointIntersection = LuminanceConverter.LineIntersection (distanceVehicleL, distanceVehicleR, clipPointA, clipPointB);
				distanceVehicleL = (pointIntersection == null) ? distanceVehicleL : (Point)pointIntersection;
			}

			distanceVehicleL = CIE1931PointToElementPoint (distanceVehicleL, start, end, drawRect);
			distanceVehicleR = CIE1931PointToElementPoint (distanceVehicleR, start, end, drawRect);

			return CreateLine (distanceVehicleL, distanceVehicleR);
		}

		/// <summary>
		/// Builds a closed band around the spectral locus: the locus grown by kLongTickMarkLength
		/// runs one way, the shrunk locus runs back the other way, and the 2000 K tick end closes
		/// the ring. Unlike the other paths, each locus vertex is passed through SwapXY before
		/// mapping. Returns null when the locus is null or empty.
		/// </summary>
		public static PathGeometry CreateSelectableAreaPathGeometry(Point start, Point end, Point clipPointA, Point clipPointB, Rect drawRect)
		{
			List<Point> spectralLocusVertices = LuminanceConverter.SpectralLocus;
			if (spectralLocusVertices == null || spectralLocusVertices.Count <= 0)
			{
				return null;
			}

			List<Point> largerSpectralLocus = spectralLocusVertices.TransformVerticesAboutCentroid (CIE1931DiagramUtilities.kLongTickMarkLength);
			List<Point> smallerSpectralLocus = spectralLocusVertices.TransformVerticesAboutCentroid (-CIE1931DiagramUtilities.kLongTickMarkLength);

			PathFigure selectableAreaPath = new PathFigure();
			selectableAreaPath.StartPoint = CIE1931PointToElementPoint (largerSpectralLocus[0].SwapXY(), start, end, drawRect);
			selectableAreaPath.IsClosed = true;

			for (int i = 1; i < largerSpectralLocus.Count; ++i) 
			{
				Point cIE1931Pointused = largerSpectralLocus [i].SwapXY ();
				selectableAreaPath.Segments.Add (CIE1931PointToElementLineSegment (cIE1931Pointused, start, end, drawRect));
			}

			// Reversing the inner ring makes the band's second edge run opposite to the outer
			// edge, so the figure encloses the strip between them.
			smallerSpectralLocus.Reverse ();
			foreach (Point point in smallerSpectralLocus)
			{
				Point cIE1931Point = point.SwapXY ();
				// The inner edge stops at the first point on the negative side of the clip line,
				// and every later inner point is dropped.
				if (LuminanceConverter.SignedDistanceFromLine(clipPointA, clipPointB, cIE1931Point) < 0.0)
				{
					break;
				}
				selectableAreaPath.Segments.Add (CIE1931PointToElementLineSegment (cIE1931Point, start, end, drawRect));
			}

			// The closing point is the +delta end of the 2000 K tick, cut at the clip line like
			// the black-body ticks, so the band ends where that tick ends.
			Point cIE1931PointL = LuminanceConverter.CreateCIE1931PointFromCCT (2000, CIE1931DiagramUtilities.kLongTickMarkLength);
			Point cIE1931PointR = LuminanceConverter.CreateCIE1931PointFromCCT (2000, -CIE1931DiagramUtilities.kLongTickMarkLength);
			Point? pointIntersection = LuminanceConverter.LineIntersection (cIE1931PointL, cIE1931PointR, clipPointA, clipPointB);
			cIE1931PointL = (pointIntersection == null) ? cIE1931PointL : (Point)pointIntersection;

			selectableAreaPath.Segments.Add (CIE1931PointToElementLineSegment (cIE1931PointL, start, end, drawRect));

			return new PathGeometry (new PathFigure[] {selectableAreaPath});
		}

		/// <summary>
		/// Closed triangle through three fixed chromaticity vertices. It uses no LuminanceConverter
		/// data, and IsClosed draws the third edge back to the start.
		/// </summary>
		public static PathGeometry CreateAvailableGamutAreaPathGeometry(Point start, Point end, Rect drawRect)
		{
			PathFigure spectralLocusArea = new PathFigure();
			spectralLocusArea.StartPoint = CIE1931PointToElementPoint (new Point(0.6811, 0.3069), start, end, drawRect);
			spectralLocusArea.IsClosed = true;
			spectralLocusArea.Segments.Add (CIE1931PointToElementLineSegment(new Point(0.2559, 0.6001), start, end, drawRect));
			spectralLocusArea.Segments.Add (CIE1931PointToElementLineSegment(new Point(0.1699, 0.1099), start, end, drawRect));

			return new PathGeometry (new PathFigure[] { spectralLocusArea } );
		}

		/// <summary>
		/// Open polyline through the black-body vertices, followed by ten tick figures at fixed
		/// temperatures. Ticks at 10000, 6500, 4000, 2700 and 2000 K use the long length and the
		/// rest use the short one. Returns null when the curve data is null or empty.
		/// </summary>
		public static PathGeometry CreateBlackBodyCurvePathGeometry(Point start, Point end, Point clipPointA, Point clipPointB, Rect drawRect)
		{
			List<Point> blackBodyCurveVertices = LuminanceConverter.BlackBody;
			if (blackBodyCurveVertices == null || blackBodyCurveVertices.Count <= 0)
			{
				return null;
			}

			int k;

			PathFigure spectralLocusBlackBodyCurve = new PathFigure();
			spectralLocusBlackBodyCurve.StartPoint = CIE1931PointToElementPoint (blackBodyCurveVertices [0], start, end, drawRect);
			spectralLocusBlackBodyCurve.IsClosed = false;

			for (k = 1; k < blackBodyCurveVertices.Count; ++k) {
				spectralLocusBlackBodyCurve.Segments.Add (CIE1931PointToElementLineSegment (blackBodyCurveVertices [k], start, end, drawRect));
			}


			// The Figures initializer appends to the collection already given to the constructor,
			// so the curve stays the first figure and the ticks follow in the listed order.
			PathGeometry locusWithTicks = new PathGeometry (new PathFigure[] {spectralLocusBlackBodyCurve})
			{
				Figures = 
				{ 
					CreatePathFigureForCCTWithUVDelta(10000, CIE1931DiagramUtilities.kLongTickMarkLength, start, end, clipPointA, clipPointB, drawRect),
					CreatePathFigureForCCTWithUVDelta(6500, CIE1931DiagramUtilities.kLongTickMarkLength, start, end, clipPointA, clipPointB, drawRect),
					CreatePathFigureForCCTWithUVDelta(5700, CIE1931DiagramUtilities.kShortTickMarkLength, start, end, clipPointA, clipPointB, drawRect),
					CreatePathFigureForCCTWithUVDelta(5000, CIE1931DiagramUtilities.kShortTickMarkLength, start, end, clipPointA, clipPointB, drawRect),
					CreatePathFigureForCCTWithUVDelta(4500, CIE1931DiagramUtilities.kShortTickMarkLength, start, end, clipPointA, clipPointB, drawRect),
					CreatePathFigureForCCTWithUVDelta(4000, CIE1931DiagramUtilities.kLongTickMarkLength, start, end, clipPointA, clipPointB, drawRect),
					CreatePathFigureForCCTWithUVDelta(3500, CIE1931DiagramUtilities.kShortTickMarkLength, start, end, clipPointA, clipPointB, drawRect),
					CreatePathFigureForCCTWithUVDelta(3000, CIE1931DiagramUtilities.kShortTickMarkLength, start, end, clipPointA, clipPointB, drawRect),
					CreatePathFigureForCCTWithUVDelta(2700, CIE1931DiagramUtilities.kLongTickMarkLength, start, end, clipPointA, clipPointB, drawRect),
					CreatePathFigureForCCTWithUVDelta(2000, CIE1931DiagramUtilities.kLongTickMarkLength, start, end, clipPointA, clipPointB, drawRect),
				}
			};

			return locusWithTicks;
		}

		/// <summary>
		/// The closed flag draws the edge from the last locus point back to the first. When
		/// addTickMarks is set, tick figures are appended after the outline in one geometry.
		/// Returns null when there are no interpolation values.
		/// </summary>
		public static PathGeometry CreateSpectralLocusPathGeometry(Point start, Point end, Rect drawRect, bool addTickMarks)
		{
			List<Point> spectralLocusVertices = LuminanceConverter.SpectralLocusLinearInterpolationValues.Values.ToList ();
			if (spectralLocusVertices.Count <= 0)
			{
				return null;
			}

			int k;

			PathFigure spectralLocusPath = new PathFigure();
			spectralLocusPath.StartPoint = CIE1931PointToElementPoint (spectralLocusVertices[0], start, end, drawRect);
			spectralLocusPath.IsClosed = true;

			for (k = 1; k < spectralLocusVertices.Count; ++k) {
				spectralLocusPath.Segments.Add (CIE1931PointToElementLineSegment (spectralLocusVertices [k], start, end, drawRect));
			}

			List<PathFigure> allFigures = new List<PathFigure> (new PathFigure[] { spectralLocusPath });
			if (addTickMarks) {
				allFigures.AddRange (CreateSpectralLocusTickMarksPathGeometry (start, end, drawRect));
			}

			return new PathGeometry (allFigures);
		}

		/// <summary>
		/// One tick every 5 nm from 380 to 695, which gives 64 ticks. Each tick leaves the locus
		/// perpendicular to the segment from wavelength to wavelength+1, so values must exist for
		/// every key up to 696.
		/// </summary>
		public static List<PathFigure> CreateSpectralLocusTickMarksPathGeometry(Point start, Point end, Rect drawRect)
		{
			List<PathFigure> figures = new List<PathFigure> ();
			int tickMarkIndex = 0;

			for (int wavelength = 380; wavelength < 700; wavelength += 5)
			{
				Point pointA = LuminanceConverter.SpectralLocusLinearInterpolationValues [wavelength];
				Point pointB = LuminanceConverter.SpectralLocusLinearInterpolationValues [wavelength + 1];
				// The index cycles 0,1,2,3, so every fourth tick is long. For example, 380 is
				// long, 385 to 395 are short and 400 is long again.
				double tickMarkLength = (tickMarkIndex == 0) ? CIE1931DiagramUtilities.kLongTickMarkLength : CIE1931DiagramUtilities.kShortTickMarkLength;
				tickMarkIndex = (tickMarkIndex >= 3) ? 0 : tickMarkIndex + 1;

				pointB = LuminanceConverter.ExtendPointFromPerpendicularLine (pointA, pointB, tickMarkLength);
				pointA = CIE1931PointToElementPoint (pointA, start, end, drawRect);
				pointB = CIE1931PointToElementPoint (pointB, start, end, drawRect);
				figures.Add (CreateLine (pointA, pointB));
			}

			return figures;
		}

		/// <summary>
		/// Places one wavelength label just off the locus, offset perpendicular to the local
		/// segment by kLabelTickMarkOffset. The range guard keeps both lookups, waveLength and
		/// waveLength+1, within 380..780.
		/// </summary>
		public static void CreateSpectralLocusLabel(int waveLength, Point start, Point end, Canvas canvas, Rect drawRect)
		{
			if (waveLength < 380 || waveLength >= 780)
			{
				return;
			}

			Point spectralLocusPoint = LuminanceConverter.SpectralLocusLinearInterpolationValues [waveLength];
			Point spectralLocusPoint2 = LuminanceConverter.SpectralLocusLinearInterpolationValues [waveLength+1];

			Point pointToLabel = LuminanceConverter.ExtendPointFromPerpendicularLine (spectralLocusPoint, spectralLocusPoint2, CIE1931DiagramUtilities.kLabelTickMarkOffset);
			pointToLabel = CIE1931PointToElementPoint (pointToLabel, start, end, drawRect);

			Label label = new Label();
			label.Content = String.Format ("{0}", waveLength);
			label.Margin = new Thickness (0);
			label.Padding = new Thickness (0);
			// The label must be in the canvas and laid out before ActualWidth and ActualHeight are
			// read. Without UpdateLayout they would be zero and the label would not be centered on
			// its point.
			canvas.Children.Add (label);
			label.UpdateLayout ();
			// The label keeps its default canvas position, and only the render transform moves its
			// center onto the mapped point.
			label.RenderTransform = new TranslateTransform (pointToLabel.X - label.ActualWidth/2.0, pointToLabel.Y - label.ActualHeight/2.0);
		}

		/// <summary>
		/// Adds nine labels, every 20 nm from 460 to 620. Each call creates new Label controls, so
		/// calling it twice duplicates them.
		/// </summary>
		public static void CreateSpectralLocusLabels(Point start, Point end, Canvas canvas, Rect drawRect)
		{
			CIE1931DiagramUtilities.CreateSpectralLocusLabel(460, start, end, canvas, drawRect);
			CIE1931DiagramUtilities.CreateSpectralLocusLabel(480, start, end, canvas, drawRect);
			CIE1931DiagramUtilities.CreateSpectralLocusLabel(500, start, end, canvas, drawRect);
			CIE1931DiagramUtilities.CreateSpectralLocusLabel(520, start, end, canvas, drawRect);
			CIE1931DiagramUtilities.CreateSpectralLocusLabel(540, start, end, canvas, drawRect);
			CIE1931DiagramUtilities.CreateSpectralLocusLabel(560, start, end, canvas, drawRect);
			CIE1931DiagramUtilities.CreateSpectralLocusLabel(580, start, end, canvas, drawRect);
			CIE1931DiagramUtilities.CreateSpectralLocusLabel(600, start, end, canvas, drawRect);
			CIE1931DiagramUtilities.CreateSpectralLocusLabel(620, start, end, canvas, drawRect);
		}

		/// <summary>
		/// Two axis lines plus 20 ticks on each axis at 0.00, 0.05 … 0.95. The axis lines are
		/// placed from canvas.Height, so that property must be set explicitly.
		/// </summary>
		public static PathGeometry CreateAxisPathGeometry(Point start, Point end, Canvas canvas, Rect drawRect)
		{
			PathGeometry axisPath = new PathGeometry();

			double canvasActualHeight = canvas.Height;

			double yValueX = canvasActualHeight - drawRect.Y;
			double yValueY = (drawRect.Top - canvasActualHeight);

			axisPath.Figures.Add(CreateLine(new Point(drawRect.Left, yValueX), new Point(drawRect.Right, yValueX)));
			axisPath.Figures.Add(CreateLine(new Point(drawRect.Left, yValueX), new Point(drawRect.Left, yValueY)));

			int k;

			Point pointA = new Point(0, 0);
			Point pointB = new Point(0, 0);

			Point transformedCIE1931PointA;
			Point transformedCIE1931PointB;

			for (k = 0; k < 20; ++k) 
			{
				transformedCIE1931PointA = CIE1931PointToElementPoint (pointA, start, end, drawRect);

				// The x-axis tick uses a horizontal direction and a negative offset, while the
				// y-axis tick uses a vertical direction and a positive offset. This is what turns
				// each tick off its axis.
				transformedCIE1931PointB = LuminanceConverter.ExtendPointFromPerpendicularLine (pointA, new Point (pointA.X+1, pointA.Y), -CIE1931DiagramUtilities.kShortTickMarkLength);
				transformedCIE1931PointB = CIE1931PointToElementPoint (transformedCIE1931PointB, start, end, drawRect);
				axisPath.Figures.Add (CreateLine (transformedCIE1931PointA, transformedCIE1931PointB));

				transformedCIE1931PointA = CIE1931PointToElementPoint (pointB, start, end, drawRect);
				transformedCIE1931PointB = LuminanceConverter.ExtendPointFromPerpendicularLine (pointB, new Point (pointB.X, pointB.Y+1), CIE1931DiagramUtilities.kShortTickMarkLength);
				transformedCIE1931PointB = CIE1931PointToElementPoint (transformedCIE1931PointB, start, end, drawRect);
				axisPath.Figures.Add (CreateLine (transformedCIE1931PointA, transformedCIE1931PointB));
				
				// Both cursors advance by 0.05 after each pair of ticks, so the x cursor walks
				// along y = 0 and the y cursor along x = 0.
				pointA.X += 0.05f;
				pointB.Y += 0.05f;
			}

			return axisPath;
		}

		/// <summary>
		/// Works like the axis ticks but with the label offset, and formats the value with one
		/// decimal. Like CreateSpectralLocusLabel, it lays the label out before centering it.
		/// </summary>
		public static void CreateAxisLabel(double value, bool xAxis, Point start, Point end, Canvas canvas, Rect drawRect)
		{
			Point pointToLabel;

			if (xAxis) {
				Point pointA = new Point (value, 0);
				pointToLabel = LuminanceConverter.ExtendPointFromPerpendicularLine (pointA, new Point(pointA.X+1, pointA.Y), -CIE1931DiagramUtilities.kLabelTickMarkOffset);
			} else {
				Point pointB = new Point (0, value);
				pointToLabel = LuminanceConverter.ExtendPointFromPerpendicularLine (pointB, new Point(pointB.X, pointB.Y+1), CIE1931DiagramUtilities.kLabelTickMarkOffset);
			}

			pointToLabel = CIE1931PointToElementPoint (pointToLabel, start, end, drawRect);

			Label label = new Label();
			label.Content = String.Format ("{0:0.0}", value);
			label.Margin = new Thickness (0);
			label.Padding = new Thickness (0);
			canvas.Children.Add (label);
			label.UpdateLayout ();
			label.RenderTransform = new TranslateTransform (pointToLabel.X - label.ActualWidth/2.0, pointToLabel.Y - label.ActualHeight/2.0);
		}

		/// <summary>
		/// Ten labels per axis, from 0.0 to 0.9. Adding 0.1f leaves tiny float error, such as a
		/// value slightly off 0.3, which the one-decimal format hides.
		/// </summary>
		public static void CreateAxisLabels(Point start, Point end, Canvas canvas, Rect drawRect)
		{
			double labelValue = 0.0;
			int k;

			for (k = 0; k < 10; ++k)
			{
				CIE1931DiagramUtilities.CreateAxisLabel(labelValue, true, start, end, canvas, drawRect);
				CIE1931DiagramUtilities.CreateAxisLabel(labelValue, false, start, end, canvas, drawRect);

				labelValue += 0.1f;
			}
		}

		/// <summary>
		/// Grid lines at 0.05, 0.10 … 1.00 in both directions, 20 of each. The 0 lines are left to
		/// the axes. Horizontal lines span drawRect, and vertical lines span the same heights as
		/// the y axis.
		/// </summary>
		public static PathGeometry CreateGridPathGeometry(Point start, Point end, Canvas canvas, Rect drawRect)
		{
			PathGeometry axisPath = new PathGeometry();

			double canvasActualHeight = canvas.Height;

			double yValueX = canvasActualHeight - drawRect.Y;
			double yValueY = (drawRect.Top - canvasActualHeight);

			int k;

			Point pointA = new Point(0.05f,   0);
			Point pointB = new Point(0,   0.05f);

			double xPoint;
			double yPoint;

			Point transformedCIE1931PointA;
			Point transformedCIE1931PointB;

			// Only the X of the mapped pointA and the Y of the mapped pointB are used, because
			// each grid line fixes one coordinate.
			transformedCIE1931PointA = CIE1931PointToElementPoint (pointA, start, end, drawRect);
			xPoint = transformedCIE1931PointA.X;

			transformedCIE1931PointB = CIE1931PointToElementPoint (pointB, start, end, drawRect);
			yPoint = transformedCIE1931PointB.Y;

			for (k = 0; k < 20; ++k)
			{
				axisPath.Figures.Add(CreateLine(new Point(drawRect.Left, yPoint), new Point(drawRect.Right, yPoint)));
				axisPath.Figures.Add(CreateLine(new Point(xPoint, yValueX), new Point(xPoint, yValueY)));

				pointA.X += 0.05f;
				pointB.Y += 0.05f;

				// Positions are recomputed after the increment, so the next iteration draws at the
				// next 0.05 step.
				transformedCIE1931PointA = CIE1931PointToElementPoint (pointA, start, end, drawRect);
				xPoint = transformedCIE1931PointA.X;

				transformedCIE1931PointB = CIE1931PointToElementPoint (pointB, start, end, drawRect);
				yPoint = transformedCIE1931PointB.Y;
			}

			return axisPath;
		}

		/// <summary>
		/// Fills a BGRA bitmap the size of the element in device pixels. Pixels inside the drawRect
		/// region whose chromaticity lies within the gamut get their converted color with full
		/// alpha. All other pixels are white with zero alpha, so they are fully transparent. The
		/// bitmap is optionally saved as PNG.
		/// </summary>
		public static WriteableBitmap CreateCIE1931DiagramBitmap(Point start, Point end, FrameworkElement element, Rect drawRect, 
			string saveToFilename)
		{
			Size elementDPI = UIUtilities.GetElementDPI(element);
			Size elementSizeInPixels = UIUtilities.GetElementPixelSize(element);

			WriteableBitmap bitmap =
				new WriteableBitmap(
					(int)elementSizeInPixels.Width,
					(int)elementSizeInPixels.Height,
					elementDPI.Width,
					elementDPI.Height,
					PixelFormats.Bgra32,
					null);

			// For Bgra32, (32+7)/8 gives 4 bytes per pixel. Rows are packed with no padding.
			int bytesPerPixel = (bitmap.Format.BitsPerPixel + 7) / 8;
			int stride = bitmap.PixelWidth * bytesPerPixel;
			int bufferSize = stride * bitmap.PixelHeight;
			byte[] pixels = new byte[bufferSize];
			int pixelIndex = 0;

			double deltaDrawXFull = end.X - start.X;
			double deltaDrawYFull = end.Y - start.Y;
			// Converts the drawRect size from element units into pixels. For example, a width of
			// 400 in a 500-wide element rendered at 625 pixels gives 500 columns, and the range
			// end.X-start.X is spread over them.
			Size scaledSize = new Size{
				Width = drawRect.Width/element.Width*elementSizeInPixels.Width,
				Height = drawRect.Height/element.Height*elementSizeInPixels.Height
			};
			double deltaAcrossDrawX = deltaDrawXFull/scaledSize.Width;
			double deltaAcrossDrawY = deltaDrawYFull/scaledSize.Height;

			// The scan starts at the top-left of the range: smallest x and largest y, because row
			// 0 is the top of the bitmap.
			Point pointToSet = new Point (start.X, end.Y);

			// X is the first colored column. Y is the last colored row, measured from the top, so
			// rows 0 through Y are eligible. For example, drawRect.Y 20 in a 400-high element at
			// 400 pixels gives 380.
			Point drawRectStartPoint = new Point{
				X = System.Math.Floor(drawRect.X/element.Width*elementSizeInPixels.Width),
				Y = System.Math.Floor((1.0-drawRect.Y/element.Height)*elementSizeInPixels.Height)
			};

			for (int Row = 0; Row < elementSizeInPixels.Height; ++Row)
			{
				for (int Col = 0; Col < elementSizeInPixels.Width; ++Col)
				{
					double xComponent = 255.0;
					double yComponent = 255.0;
					double zComponent = 255.0;
					byte alphaComponent = 0;
					
					if ((Col >= drawRectStartPoint.X) &&
						(Row <= drawRectStartPoint.Y) &&
						LuminanceConverter.IsCIE1931PointWithinGamut(pointToSet)) 
					{
						LuminanceConverter.ConvertToRGB (pointToSet, out xComponent, out yComponent, out zComponent);
						alphaComponent = 255;
					}

					// The write order B, G, R, A matches the Bgra32 layout chosen above.
					pixels [pixelIndex++] = (byte)zComponent; // B
					pixels [pixelIndex++] = (byte)yComponent; // G
					pixels [pixelIndex++] = (byte)xComponent; // R
					pixels [pixelIndex++] = alphaComponent; //Alpha

					// The x coordinate advances only from the first colored column onward, so
					// columns left of drawRect do not consume range.
					if (Col >= drawRectStartPoint.X)
					{
						pointToSet.X += deltaAcrossDrawX;
					}
				}
				// Within the colored rows, x restarts at start.X and y steps down by one pixel's
				// worth of range.
				if (Row <= drawRectStartPoint.Y)
				{
					pointToSet.X = start.X;
					pointToSet.Y -= deltaAcrossDrawY;
				}
			}

			Int32Rect int32Rect = new Int32Rect (0, 0, bitmap.PixelWidth, bitmap.PixelHeight);
			bitmap.WritePixels(int32Rect, pixels, stride, 0);
			// Freezing makes the bitmap read-only, so it can be shared across threads.
			bitmap.Freeze ();

			if (!String.IsNullOrEmpty (saveToFilename)) {
				WriteableBitmapToFile(bitmap, saveToFilename);
			}

			return bitmap;
		}

		public static void WriteableBitmapToFile(WriteableBitmap bitmap, string filename)
		{
			// FileMode.Create overwrites any existing file at that path.
			using (var fileStream = new System.IO.FileStream (filename, System.IO.FileMode.Create)) 
			{
				BitmapEncoder encoder = new PngBitmapEncoder (); 
				encoder.Frames.Add(BitmapFrame.Create(bitmap));
				encoder.Save(fileStream);
				fileStream.Close();
			}
		}

		/// <summary>
		/// Normalizes the point to 0..1 within start..end, scales it to drawRect, and flips Y so
		/// larger chromaticity y is drawn higher. Only X is shifted by drawRect.X. For example,
		/// start (0,0), end (0.8,0.9) and drawRect (10,0,400,450) map (0.4,0.45) to (210,225). When
		/// start and end are equal on an axis, the division yields infinity or NaN rather than
		/// throwing.
		/// </summary>
		public static Point CIE1931PointToElementPoint(Point point, Point start, Point end, Rect drawRect)
		{
			double deltaXPointToStart = end.X - start.X;
			double deltaYPointToStart = end.Y - start.Y;
			double deltaXPoint = (point.X - start.X)/deltaXPointToStart;
			double deltaYPoint = (point.Y - start.Y)/deltaYPointToStart;
			Point returnPoint = new Point {
				X = deltaXPoint * drawRect.Width,
				Y = (1.0 - deltaYPoint) * drawRect.Height
			};
			returnPoint.X += drawRect.X;

			return returnPoint;
		}

		public static LineSegment CIE1931PointToElementLineSegment(Point point, Point start, Point end, Rect drawRect)
		{
			// The segment is stroked, so each mapped vertex draws a visible edge from the previous
			// one.
			return new LineSegment (CIE1931PointToElementPoint (point, start, end, drawRect), true);
		}

		/// <summary>
		/// Each line is its own open figure, so ticks and axis lines are never joined to one
		/// another.
		/// </summary>
		public static PathFigure CreateLine(Point pointA, Point pointB)
		{
			return new PathFigure
			{
				StartPoint = pointA,
				IsClosed = false,
				Segments =
				{
					new LineSegment(pointB, true)
				}
			};
		}
	}
}
