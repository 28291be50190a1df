/*
 * Builds WPF geometry, labels and a bitmap for a chart drawn over a rectangle in chart units. Most
 * builders take points in chart units, often from LuminanceConverter tables and helpers. They pass
 * those points through ToCanvasPoint with a pair of corner points and a canvas Rect, then wrap the
 * results in PathFigures using CreateLineSegment or CreateLine. Tick and band builders use a
 * second pair of points only as a limit test, not for mapping. Label methods add Label controls
 * straight to a Canvas, and RenderChromaticityBitmap fills a Bgra32 WriteableBitmap pixel by
 * pixel, optionally saving it as PNG.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Oblania.Utils.ColorUtility;

namespace Oblania.UI.UIControls
{
    public static class DiagramEditor
    {
        /// <summary>
        /// Tick lengths are in chart units, not pixels: they are handed to LuminanceConverter
        /// helpers before ToCanvasPoint maps the result. MajorTickLength also sets the offset of
        /// each side of the band in CreatePlanckianBandGeometry.
        /// </summary>
        private const double MajorTickLength = 0.04;
        private const double MinorTickLength = 0.02f;
        private const double SecondaryTickLength = 0.02f;

        /// <summary>
        /// Maps each point to the canvas and joins them into one closed figure, so the last point
        /// connects back to the first. A null list or fewer than two points returns null, so
        /// callers must check before drawing.
        /// </summary>
        public static System.Windows.Media.PathGeometry CreatePolygonGeometry(List<Point> points, Point bot, Point top, Rect canvasSize)
        {
            if (points == null || points.Count <= 1)
                return null;

            PathFigure figure = new PathFigure();

            figure.StartPoint = ToCanvasPoint(points[0], bot, top, canvasSize);

            figure.IsClosed = true;

            for (var i = 1; i < points.Count; i++)
                figure.Segments.Add( CreateLineSegment(points[i], bot, top, canvasSize));

            return new PathGeometry(new[] { figure });
        }

        /// <summary>
        /// Draws one tick for the given wavelength value, with its two ends taken from ehhqvebumy
        /// at +distance and -distance. bot/top do the canvas mapping, while chordBot/chordTop are
        /// only used to test and clip the base end.
        /// </summary>
        public static System.Windows.Media.PathFigure CreateTemperatureTick(int wavelength, double distance, Point bot, Point top, Point chordBot, Point chordTop, Rect canvasSize)
        {
            var pBase = LuminanceConverter.ehhqvebumy(wavelength, distance);
            var pCap = LuminanceConverter.ehhqvebumy(wavelength, -distance);

            // When ehhqvebuod gives a negative value for the base end against the
            // chordBot–chordTop pair, the base is replaced by the ehhqvebuob result for the tick
            // and that pair; a null result keeps the original base.
            if (LuminanceConverter.ehhqvebuod(chordBot, chordTop, pBase) < 0)
            {
                var altBase = LuminanceConverter.ehhqvebuob(pBase, pCap, chordBot, chordTop);
                pBase = altBase != null ? altBase.Value : pBase;
            }

            // Clipping happens in chart units, so both ends are mapped to the canvas only
            // afterwards.
            pBase = ToCanvasPoint(pBase, bot, top, canvasSize);
            pCap = ToCanvasPoint(pCap, bot, top, canvasSize);

            return CreateLine(pBase, pCap);
        }

        /// <summary>
        /// Builds a closed band around the yvcfrrrwdh points, one side offset by +MajorTickLength
        /// and the other by -MajorTickLength, each point passed through ehhqvebuml.
        /// chordBase/chordTop do the mapping, and chordBot/chordTopLimiter bound how far the return
        /// side runs. A null or empty table returns null.
        /// </summary>
        public static System.Windows.Media.PathGeometry CreatePlanckianBandGeometry(Point chordBase, Point chordTop, 
            Point chordBot, Point chordTopLimiter, Rect canvasSize)
        {
            var points = LuminanceConverter.yvcfrrrwdh;
            if (points == null || points.Count <= 0)
                return null;

            var pointsPositive = LuminanceConverter.ehhqvebuof(points, MajorTickLength);
            var pointsNegative = LuminanceConverter.ehhqvebuof(points, -MajorTickLength);

            var figure = new PathFigure();

            figure.StartPoint = ToCanvasPoint(LuminanceConverter.ehhqvebuml(pointsPositive[0]), chordBase, chordTop, canvasSize);

            figure.IsClosed = true;

            for (var i = 1; i < pointsPositive.Count; i++)
            {
                var point = LuminanceConverter.ehhqvebuml(pointsPositive[i]);

                figure.Segments.Add(CreateLineSegment(point, chordBase, chordTop, canvasSize));
            }

            // The return side is walked in reverse so the outline goes out along one offset and
            // back along the other, instead of crossing over itself.
            pointsNegative.Reverse();

            foreach (var p in pointsNegative)
            {
                var point = LuminanceConverter.ehhqvebuml(p);

                // Stops at the first return point with a negative ehhqvebuod result, so that point
                // and every later one are dropped.
                if (LuminanceConverter.ehhqvebuod(chordBot, chordTopLimiter, point) < 0)
                    break;
                figure.Segments.Add(CreateLineSegment(point, chordBase, chordTop, canvasSize));
            }

            // Ends the band with one end of a tick at the value 2000, clipped by ehhqvebuob
            // against the limiter pair when that gives a point. IsClosed then joins it back to the
            // start.
            var head = LuminanceConverter.ehhqvebumy(2000, MajorTickLength);
            var tail = LuminanceConverter.ehhqvebumy(2000, -MajorTickLength);

            var altTail = LuminanceConverter.ehhqvebuob(head, tail, chordBot, chordTopLimiter);
            head = altTail != null ? altTail.Value : head;

            figure.Segments.Add(CreateLineSegment(head, chordBase, chordTop, canvasSize));

            return new PathGeometry(new[] { figure });
        }

        /// <summary>
        /// Closed triangle with three fixed vertices in chart units; only the mapping changes with
        /// the arguments.
        /// </summary>
        public static System.Windows.Media.PathGeometry CreateGamutTriangleGeometry(Point bot, Point top, Rect canvasSize)
        {
            var figure = new PathFigure();

            figure.StartPoint = ToCanvasPoint(new Point(0.6811, 0.3069), bot, top, canvasSize);

            figure.IsClosed = true;

            figure.Segments.Add(CreateLineSegment(new Point(0.2559, 0.6001), bot, top, canvasSize));
            figure.Segments.Add(CreateLineSegment(new Point(0.1699, 0.1099), bot, top, canvasSize));

            return new PathGeometry(new[] { figure });
        }

        /// <summary>
        /// Draws the yvcfrrrwdg points as an open polyline, then adds ten tick figures to the same
        /// geometry, so a single stroke draws the curve and its ticks together. A null or empty
        /// table returns null.
        /// </summary>
        public static System.Windows.Media.PathGeometry CreatePlanckianLocusGeometry(Point chordBase, Point chordTop, 
            Point chordBot, Point chordTopLimiter, Rect canvasSize)
        {
            var points = LuminanceConverter.yvcfrrrwdg;
            if (points == null || points.Count <= 0)
                return null;

            var figure = new PathFigure();

            figure.StartPoint = ToCanvasPoint(points[0], chordBase, chordTop, canvasSize);

            figure.IsClosed = false;

            for (var i = 1; i < points.Count; i++)
                figure.Segments.Add(CreateLineSegment(points[i], chordBase, chordTop, canvasSize));

            PathGeometry geom = new PathGeometry(new[] { figure });

            // The values 10000, 6500, 4000, 2700 and 2000 get major ticks and the rest get minor
            // ones. CreateTemperatureTick clips each against chordBot/chordTopLimiter.
            geom.Figures.Add(CreateTemperatureTick(10000, MajorTickLength, chordBase, chordTop, chordBot, chordTopLimiter, canvasSize));
            geom.Figures.Add(CreateTemperatureTick(6500, MajorTickLength, chordBase, chordTop, chordBot, chordTopLimiter, canvasSize));
            geom.Figures.Add(CreateTemperatureTick(5700, MinorTickLength, chordBase, chordTop, chordBot, chordTopLimiter, canvasSize));
            geom.Figures.Add(CreateTemperatureTick(5000, MinorTickLength, chordBase, chordTop, chordBot, chordTopLimiter, canvasSize));
            geom.Figures.Add(CreateTemperatureTick(4500, MinorTickLength, chordBase, chordTop, chordBot, chordTopLimiter, canvasSize));
            geom.Figures.Add(CreateTemperatureTick(4000, MajorTickLength, chordBase, chordTop, chordBot, chordTopLimiter, canvasSize));
            geom.Figures.Add(CreateTemperatureTick(3500, MinorTickLength, chordBase, chordTop, chordBot, chordTopLimiter, canvasSize));
            geom.Figures.Add(CreateTemperatureTick(3000, MinorTickLength, chordBase, chordTop, chordBot, chordTopLimiter, canvasSize));
            geom.Figures.Add(CreateTemperatureTick(2700, MajorTickLength, chordBase, chordTop, chordBot, chordTopLimiter, canvasSize));
            geom.Figures.Add(CreateTemperatureTick(2000, MajorTickLength, chordBase, chordTop, chordBot, chordTopLimiter, canvasSize));

            return geom;
        }

        /// <summary>
        /// Joins the yvcfrrrwde values, in the order the collection enumerates them, into one
        /// closed figure. includeSRGB only controls whether the wavelength ticks are appended, and
        /// an empty table returns null.
        /// </summary>
        public static System.Windows.Media.PathGeometry CreateSpectralLocusGeometry(Point bot, Point top, Rect canvasSize, bool includeSRGB)
        {
            var points = LuminanceConverter.yvcfrrrwde.Values.ToList();
            if (points.Count <= 0)
                return null;

            var figure = new PathFigure();

            figure.StartPoint = ToCanvasPoint(points[0], bot, top, canvasSize);

            figure.IsClosed = true;

            for (var i = 1; i < points.Count; i++)
                figure.Segments.Add(CreateLineSegment(points[i], bot, top, canvasSize));

            var figures = new List<PathFigure>(new[] { figure });

            if (includeSRGB)
                figures.AddRange(CreateWavelengthTicks(bot, top, canvasSize));

            return new System.Windows.Media.PathGeometry(figures);
        }

        /// <summary>
        /// Draws a tick every 5 keys from 380 to 695, 64 in all, so yvcfrrrwde must hold every key
        /// from 380 to 696. Each tick starts on the entry at i and points toward the entry at i +
        /// 1, with its end placed by ehhqvebuoe.
        /// </summary>
        public static List<PathFigure> CreateWavelengthTicks(Point bot, Point top, Rect canvasSize)
        {
            var figures = new List<PathFigure>();

            int gammaIndex = 0;

            for (int i = 380; i < 700; i += 5)
            {
                Point p = LuminanceConverter.yvcfrrrwde[i];
                Point pNext = LuminanceConverter.yvcfrrrwde[i + 1];

                // gammaIndex cycles 0, 1, 2, 3, so every fourth tick is major: 380 is major, 385
                // to 395 are minor, and 400 is major again, giving a major tick every 20.
                double distance = gammaIndex == 0 ? MajorTickLength : MinorTickLength;
                gammaIndex = gammaIndex == 3 ? (gammaIndex = 0) : gammaIndex + 1;

                pNext = LuminanceConverter.ehhqvebuoe(p, pNext, distance);

                p = ToCanvasPoint(p, bot, top, canvasSize);
                pNext = ToCanvasPoint(pNext, bot, top, canvasSize);

                figures.Add(CreateLine(p, pNext));
            }

            return figures;
        }

        /// <summary>
        /// Values outside 380 to 779 are ignored. Otherwise the table needs entries at wavelength
        /// and wavelength + 1, and the label is centred on the end of a minor-length tick at that
        /// spot.
        /// </summary>
        public static void AddWavelengthLabel(int wavelength, Point bot, Point top, Canvas canvas, Rect canvasRect)
        {
            if (wavelength < 380 || wavelength >= 780)
                return;

            var p = LuminanceConverter.yvcfrrrwde[wavelength];
            var pNext = LuminanceConverter.yvcfrrrwde[wavelength + 1];

            pNext = LuminanceConverter.ehhqvebuoe(p, pNext, MinorTickLength);
            pNext = ToCanvasPoint(pNext, bot, top, canvasRect);

            var label = new Label();
            label.Content = wavelength + "nm";
            label.Margin = new Thickness(0);
            label.Padding = new Thickness(0);

            canvas.Children.Add(label);
            // UpdateLayout measures the label immediately, so ActualWidth and ActualHeight hold
            // real sizes for centring; before a layout pass they read 0.
            label.UpdateLayout();

            // The label is placed by RenderTransform from the canvas origin, not by
            // Canvas.Left/Top. It stays on the canvas, so calling this again adds a second label.
            label.RenderTransform = new TranslateTransform(pNext.X - (label.ActualWidth / 2) , pNext.Y - (label.ActualHeight / 2));
        }

        /// <summary>
        /// Labels every 20 from 460 to 620, nine labels in all.
        /// </summary>
        public static void AddWavelengthLabels(Point bot, Point top, Canvas canvas, Rect canvasRect)
        {
            AddWavelengthLabel(460, bot, top, canvas, canvasRect);
            AddWavelengthLabel(480, bot, top, canvas, canvasRect);
            AddWavelengthLabel(500, bot, top, canvas, canvasRect);
            AddWavelengthLabel(520, bot, top, canvas, canvasRect);
            AddWavelengthLabel(540, bot, top, canvas, canvasRect);
            AddWavelengthLabel(560, bot, top, canvas, canvasRect);
            AddWavelengthLabel(580, bot, top, canvas, canvasRect);
            AddWavelengthLabel(600, bot, top, canvas, canvasRect);
            AddWavelengthLabel(620, bot, top, canvas, canvasRect);
        }

        /// <summary>
        /// Draws the two axis lines directly in canvas units, then 20 tick pairs at chart values 0,
        /// 0.05 and so on up to 0.95 on each axis.
        /// </summary>
        public static System.Windows.Media.PathGeometry CreateAxesGeometry(Point bot, Point top, Canvas canvas, Rect canvasRect)
        {
            var geometry = new PathGeometry();

            // Both Y values come from canvas.Height and canvasRect rather than ToCanvasPoint, so
            // the axis lines follow the canvas size rather than the chart mapping.
            var canvasMaxY = canvas.Height - canvasRect.Y;
            var canvasMinY = canvasRect.Top - canvas.Height;

            geometry.Figures.Add(CreateLine(new Point(canvasRect.Left, canvasMaxY), new Point(canvasRect.Right, canvasMaxY)));
            geometry.Figures.Add(CreateLine(new Point(canvasRect.Left, canvasMaxY), new Point(canvasRect.Left, canvasMinY)));

            var heading = new Point(0, 0);
            var elevation = new Point(0, 0);

            for (var i = 0; i < 20; i++)
            {
                var b = ToCanvasPoint(heading, bot, top, canvasRect);
                // Horizontal-axis ticks use -MinorTickLength along (1,0), and vertical-axis ticks
                // use +MinorTickLength along (0,1), both through ehhqvebuoe.
                var t = LuminanceConverter.ehhqvebuoe(heading, new Point(heading.X + 1, heading.Y), -MinorTickLength);
                t = ToCanvasPoint(t, bot, top, canvasRect);

                geometry.Figures.Add(CreateLine(b, t));

                b = ToCanvasPoint(elevation, bot, top, canvasRect);
                t = LuminanceConverter.ehhqvebuoe(elevation, new Point(elevation.X, elevation.Y + 1), MinorTickLength);
                t = ToCanvasPoint(t, bot, top, canvasRect);

                geometry.Figures.Add(CreateLine(b, t));

                heading.X += 0.05f;
                elevation.Y += 0.05f;
            }

            return geometry;
        }

        /// <summary>
        /// Places one label showing val at the end of the same kind of tick that CreateAxesGeometry
        /// draws: at (val, 0) on the horizontal axis or at (0, val) on the vertical one.
        /// </summary>
        public static void AddAxisLabel(double val, bool isHorizontal, Point bot, Point top, Canvas canvas, Rect canvasRect)
        {
            Point p;

            if (isHorizontal)
            {
                p = new Point(val, 0);
                p = LuminanceConverter.ehhqvebuoe(p, new Point(p.X + 1, p.Y), -MinorTickLength);
            }
            else
            {
                p = new Point(0, val);
                p = LuminanceConverter.ehhqvebuoe(p, new Point(p.X, p.Y + 1), MinorTickLength);
            }

            p = ToCanvasPoint(p, bot, top, canvasRect);

            var label = new Label();
            label.Content = val;
            label.Margin = new Thickness(0);
            label.Padding = new Thickness(0);

            canvas.Children.Add(label);
            label.UpdateLayout();

            label.RenderTransform = new TranslateTransform(p.X - (label.ActualWidth / 2), p.Y - (label.ActualHeight / 2));
        }

        /// <summary>
        /// Adds ten labels per axis, starting at 0 and stepping by 0.1f, for 20 labels in total.
        /// </summary>
        public static void AddAxisLabels(Point bot, Point top, Canvas canvas, Rect canvasRect)
        {
            var spot = 0d;

            for (var i = 0; i < 10; i++)
            {
                AddAxisLabel(spot, true, bot, top, canvas, canvasRect);
                AddAxisLabel(spot, false, bot, top, canvas, canvasRect);

                spot += 0.1f;
            }
        }

        /// <summary>
        /// Draws 20 horizontal and 20 vertical grid lines at chart values 0.05 to 1.0 in steps of
        /// 0.05. Only the X or Y of each mapped point is used, and each line spans the full
        /// canvasRect width or the range from canvasMaxY to canvasMinY.
        /// </summary>
        public static System.Windows.Media.PathGeometry CreateGridGeometry(Point bot, Point top, Canvas canvas, Rect canvasRect)
        {
            var geometry = new PathGeometry();

            var canvasMaxY = canvas.Height - canvasRect.Y;
            var canvasMinY = canvasRect.Top - canvas.Height;

            var head = new Point(0.05f, 0);
            var tail = new Point(0, 0.05f);

            var t = ToCanvasPoint(head, bot, top, canvasRect);
            var curXSHead = t.X;

            t = ToCanvasPoint(tail, bot, top, canvasRect);
            var curYSTail = t.Y;

            for (var i = 0; i < 20; i++)
            {
                geometry.Figures.Add(
                    CreateLine(new Point(canvasRect.Left, curYSTail), new Point(canvasRect.Right, curYSTail)));

                geometry.Figures.Add(CreateLine(new Point(curXSHead, canvasMaxY), new Point(curXSHead, canvasMinY)));

                // The next position is computed after drawing, so the first lines sit at 0.05 and
                // the last at 1.0, with none at 0.
                head.X += 0.05f;
                tail.Y += 0.05f;

                var b = ToCanvasPoint(head, bot, top, canvasRect);

                curXSHead = b.X;
                curYSTail = (ToCanvasPoint(tail, bot, top, canvasRect)).Y;
            }

            return geometry;
        }

        /// <summary>
        /// Fills a bitmap the pixel size of r, where b is the plot area inside r and c/n are the
        /// chart corners of that area. Each plot-area pixel that ehhqvebuok accepts is coloured by
        /// ehhqvebune and made opaque. Every other pixel is left white with alpha 0.
        /// </summary>
        public static WriteableBitmap RenderChromaticityBitmap(Point c, Point n, FrameworkElement r, Rect b, string fileName)
        {
            var desiredSize = fsexorpegt.qqoueodbup(r);

            var size = fsexorpegt.qqoueodbuo(r);

            // The WriteableBitmap constructor takes pixel width and height followed by horizontal
            // and vertical DPI, so desiredSize supplies the DPI.
            var newBitmap = new WriteableBitmap((int)(size.Width), (int)(size.Height), desiredSize.Width, desiredSize.Height,
                PixelFormats.Bgra32, null);

            // Bgra32 has 32 bits per pixel, which gives 4 bytes. For example, a 300 by 200 bitmap
            // has 1200 bytes per row and 240000 bytes in total.
            int bytesPerPixel = (newBitmap.Format.BitsPerPixel + 7) / 8;
            int bytesPerLine = newBitmap.PixelWidth * bytesPerPixel;
            int size2D = bytesPerLine * newBitmap.PixelHeight;
            var bytes = new byte[size2D];

            int p = 0;

            var chordWidth = n.X - c.X;
            var chordHeight = n.Y - c.Y;

            // Converts plot area b from r's units into pixels, so xBumper and yBumper become chart
            // units per pixel.
            var adjustedSize = new Size(b.Width / r.Width * size.Width, b.Height / r.Height * size.Height);

            var xBumper = chordWidth / adjustedSize.Width;
            var yBumper = chordHeight / adjustedSize.Height;

            // The walk starts at the top-left chart corner: the leftmost X (c.X) and the highest Y
            // (n.Y).
            var originP = new Point(c.X, n.Y);

            // Gives the first pixel column of the plot area and the lowest pixel row still inside
            // it, counted from the top; both are floored to whole pixels.
            var targetOrigin = new Point
            {
                X = Math.Floor(b.X / r.Width * size.Width),
                Y = Math.Floor((1 - (b.Y / r.Height)) * size.Height)
            };

            for (int row = 0; row < size.Height; row++)
            {
                for (int col = 0; col < size.Width; col++)
                {
                    double red = 255;
                    double green = 255;
                    double blue = 255;
                    byte a1 = 0;

                    // Only pixels at or right of targetOrigin.X and at or above row targetOrigin.Y
                    // are tested, so the left and bottom margins stay transparent.
                    if (col >= targetOrigin.X && row <= targetOrigin.Y && LuminanceConverter.ehhqvebuok(originP))
                    {
                        LuminanceConverter.ehhqvebune(originP, ref red, ref blue, ref green);
                        a1 = (byte)255;
                    }

                    bytes[p++] = (byte)green;
                    bytes[p++] = (byte)blue;
                    bytes[p++] = (byte)red;
                    bytes[p++] = a1;

                    // The chart X advances only once the column reaches the plot area, so
                    // originP.X equals c.X at the first painted column.
                    if (col >= targetOrigin.X)
                        originP.X += xBumper;
                }

                // After each row inside the plot area, X returns to c.X and Y steps down by one
                // pixel's worth. Below that row, originP is no longer reset.
                if (row <= targetOrigin.Y)
                {
                    originP.X = c.X;
                    originP.Y -= yBumper;
                }
            }

            Int32Rect rect = new Int32Rect(0, 0, newBitmap.PixelWidth, newBitmap.PixelHeight);
            newBitmap.WritePixels(rect, bytes, bytesPerLine, 0);

            // Freezing makes the bitmap read-only, which lets it be used from other threads.
            newBitmap.Freeze();

            // Saving is skipped when the file name is null or empty.
            if (!string.IsNullOrEmpty(fileName))
                SaveBitmap(newBitmap, fileName);

            return newBitmap;
        }

        public static void SaveBitmap(WriteableBitmap newBitmap, string fileName)
        {
            // FileMode.Create overwrites any existing file, and the bitmap is written as a single
            // PNG frame.
            using (FileStream stream5 = new FileStream(fileName, FileMode.Create))
            {
                BitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(newBitmap));
                encoder.Save(stream5);
                stream5.Close();
            }
        }

        /// <summary>
        /// Maps chart point h into canvas Rect s, where c is the chart corner drawn at bottom-left
        /// and n the one at top-right. For example, with c=(0,0), n=(0.8,0.9), s at X 10 with size
        /// 400×450, and h=(0.4,0.45), both axes come out at 50%, so X = 200 + 10 = 210 and Y = (1 −
        /// 0.5)·450 = 225.
        /// </summary>
        public static System.Windows.Point ToCanvasPoint(Point h, Point c, Point n, Rect s)
        {
            // If c and n share an X or a Y, the double division gives infinity or NaN rather than
            // throwing.
            var chordWidth = n.X - c.X;
            var chordHeight = n.Y - c.Y;

            var percentX = (h.X - c.X) / chordWidth;
            var percentY = (h.Y - c.Y) / chordHeight;

            // Y is flipped because canvas Y grows downward while chart Y grows upward.
            var pRenderW = new Point
            {
                X = percentX * s.Width,
                Y = (1 - percentY) * s.Height
            };

            // Only s.X is added, so s.Y does not shift the result.
            pRenderW.X += s.X;

            return pRenderW;
        }

        /// <summary>
        /// The segment is stroked, so it shows when the geometry is drawn with a stroke.
        /// </summary>
        public static LineSegment CreateLineSegment(Point p, Point c, Point n, Rect canvasSize)
        {
            return new LineSegment(ToCanvasPoint(p, c, n, canvasSize), true);
        }

        /// <summary>
        /// Joins two points that are already in canvas units into an open figure; no mapping
        /// happens here.
        /// </summary>
        public static System.Windows.Media.PathFigure CreateLine(Point head, Point tail)
        {
            var figure = new PathFigure();

            figure.StartPoint = head;

            figure.IsClosed = false;

            figure.Segments.Add(new LineSegment(tail, true));

            return figure;
        }
    }
}
