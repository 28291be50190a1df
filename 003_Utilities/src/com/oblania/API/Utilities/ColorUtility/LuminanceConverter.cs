/*
 * Converts between chromaticity coordinates, spectral wavelengths and colour encodings, using
 * lazily built tables read from embedded resources in the assembly. A binary resource of
 * three-double records becomes a chain of linked spectral nodes keyed by truncated wavelength. A
 * tab-separated table becomes an xy chromaticity dictionary keyed by integer index, and a second
 * tab file fills two point lists. Dominant-wavelength, gamut and clamping methods cast rays from
 * the equal-energy white point against consecutive chromaticity-table entries, while the
 * nearest-wavelength and spectral-colour methods scan or walk the node chain. The remaining
 * helpers convert xy to XYZ and gamma-encoded 0–255 RGB and back, and between RGB and HSV-style
 * triples.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

namespace com.oblania.API.Utilities.ColorUtility
{
    // The value types this converter works in are the global namespace's types under other names.
    using HsvColor = global::CieXyz;
    using RgbBytes = global::Hsv;
    using RgbColor = global::Rgb;
    using SpectralNode = global::PathNode;
    using TristimulusEntry = global::SampleRange;
    using BlackbodySpectrum = global::Curve;
    using PlanarVector = global::Vector2D;

    public static class LuminanceConverter
    {
        /// <summary>
        /// Appears only as a divisor inside the blackbody exponent in ComputeBlackbodySpectrum.
        /// </summary>
        private const Double Boltzmann = 1.380658e-23;
        private const Double PlanckConstant = 6.62606957e-34;
        private const Double SpeedOfLight = 2.99792458e8;

        /// <summary>
        /// Filled on first read of Wavelengths, then shared by every BlackbodySpectrumAt call.
        /// </summary>
        private static double[] _wavelengths;
        public static double[] Wavelengths { get { return _wavelengths ?? (_wavelengths = WavelengthsInit()); } }

        private static Dictionary<int, ChromaticityPoint> _chroma;
        public static Dictionary<int, ChromaticityPoint> ChromaticityByWavelength
        {
            get
            {
                // BuildChromaticityTable enumerates TristimulusTable, so a missing tristimulus
                // resource surfaces here as a NullReferenceException rather than an empty table.
                return _chroma ?? (_chroma = BuildChromaticityTable());
            }
        }


        private static Dictionary<int, SpectralNode> _curve;
        public static Dictionary<int, SpectralNode> SpectralLocus
        {
            get
            {
                // When the resource is missing, CurveInit returns null. The field stays null, so
                // every read retries the lookup, and callers that enumerate or index the result
                // throw NullReferenceException.
                return _curve ?? (_curve = CurveInit());
            }
        }

        /// <summary>
        /// Both lists come from one LoadPointColumns pass. Each getter checks only its own field.
        /// The loader assigns both fields new lists before it can return, so reading one property
        /// never triggers a second load through the other.
        /// </summary>
        private static List<ChromaticityPoint> _standard1Lines, _standard2Lines;
        public static List<ChromaticityPoint> FirstColumnPoints
        {
            get
            {
                if (_standard1Lines == null)
                {
                    LoadPointColumns(out _standard1Lines, out _standard2Lines);
                }
                return _standard1Lines;
            }
        }

        public static List<ChromaticityPoint> SecondColumnPoints
        {
            get
            {
                if (_standard2Lines == null)
                {
                    LoadPointColumns(out _standard1Lines, out _standard2Lines);
                }
                return _standard2Lines;
            }
        }

        private static List<TristimulusEntry> _standard1Points;
        public static List<TristimulusEntry> TristimulusTable
        {
            get
            {
                return _standard1Points ?? (_standard1Points = LoadTristimulusTable());
            }
        }

        private static double[] WavelengthsInit()
        {
            var wavelengths = new List<double>();

            // The range 380 to 780 inclusive in 0.5 steps gives 801 values. Because 0.5 is exact
            // in binary, the running sum lands exactly on 780 without drift.
            for (Double w = 380; w <= 780; w += .5)
            {
                wavelengths.Add(w);
            }
            return wavelengths.ToArray();
        }

        public static Dictionary<int, ChromaticityPoint> BuildChromaticityTable()
        {
            var colorSpaceVals = new Dictionary<int, ChromaticityPoint>();
            Double r, g, b;
            ChromaticityPoint val;
            // Start, End and Step are read as three components a, b, c, giving x = a/(a+b+c) and y
            // = b/(a+b+c). For example, a=1, b=2, c=1 gives (0.25, 0.5). An entry summing to zero
            // yields NaN, and a repeated Index makes Dictionary.Add throw.
            foreach (var item in TristimulusTable)
            {
                r = item.Start;
                g = item.End;
                b = item.Step;
                val = new ChromaticityPoint() { X = r / (r + g + b), Y = g / (r + g + b) };

                colorSpaceVals.Add(item.Index, val);
            }
            return colorSpaceVals;
        }

        private static Dictionary<int, SpectralNode> CurveInit()
        {
            var curveVals = new Dictionary<int, SpectralNode>();

            var assembly = typeof(LuminanceConverter).GetTypeInfo().Assembly;
            // The resource name is this class's namespace plus ".Curve", so moving the class to
            // another namespace changes which resource is looked up.
            Stream s = assembly.GetManifestResourceStream(typeof(LuminanceConverter).Namespace + ".Curve");
            if (s == null) { return null; }
            var br = new BinaryReader(s);

            // Each record is three 8-byte doubles (wavelength and two coordinates), so length/24
            // counts whole records. Any trailing bytes short of a record are ignored.
            var count = s.Length / 24;
            SpectralNode previous = null;
            for (Int64 i = 0; i < count; i++)
            {
                Double wavelength = br.ReadDouble();
                Double u = br.ReadDouble();
                Double w = br.ReadDouble();

                var curveNode = new SpectralNode(wavelength, u, w, null, null);
                // Nodes are linked in stream order: Begin is the previous record and End the next.
                // The first node has no Begin and the last has no End, and ComputeSpectralColor
                // depends on these links to find a neighbour.
                if (previous != null)
                {
                    curveNode.Begin = previous;
                    previous.End = curveNode;
                }
                // The key truncates the wavelength toward zero, so 500.7 is stored under 500. Two
                // records truncating to the same integer make Add throw ArgumentException.
                curveVals.Add((Int32)wavelength, curveNode);
                previous = curveNode;
            }

            return curveVals;
        }


        public static void LoadPointColumns(out List<ChromaticityPoint> line1, out List<ChromaticityPoint> line2)
        {
            line1 = new List<ChromaticityPoint>();
            line2 = new List<ChromaticityPoint>();

            var assembly = typeof(LuminanceConverter).GetTypeInfo().Assembly;
            Stream stream = assembly.GetManifestResourceStream(typeof(LuminanceConverter).Namespace + ".Standard1Lines");
            if (stream == null) { return; }
            using (var sr = new StreamReader(stream))
            {
                // The first line is a header and is discarded.
                sr.ReadLine();

                var line = sr.ReadLine();
                while (line != null)
                {
                    var vals = line.Split('\t');
                    ChromaticityPoint std = new ChromaticityPoint();
                    try
                    {
                        std.X = Convert.ToDouble(vals[1]);
                        std.Y = Convert.ToDouble(vals[2]);
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    line1.Add(std);

                    try
                    {
                        std.X = Convert.ToDouble(vals[3]);
                        std.Y = Convert.ToDouble(vals[4]);
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    line2.Add(std);

                    line = sr.ReadLine();
                }
            }
        }

        public static List<TristimulusEntry> LoadTristimulusTable()
        {
            var assembly = typeof(LuminanceConverter).GetTypeInfo().Assembly;
            Stream stream = assembly.GetManifestResourceStream(typeof(LuminanceConverter).Namespace + ".Standard1Points");
            // A missing resource gives null rather than an empty list. TristimulusTable then
            // retries on each read, and BuildChromaticityTable fails.
            if (stream == null) { return null; }
            var sr = new StreamReader(stream);
            var points = new List<TristimulusEntry>();
            string line;
            // Unlike LoadPointColumns, this skips no header line, and every line needs at least
            // four tab fields. int.Parse and double.Parse use the current culture and throw on bad
            // text, so the load fails as a whole instead of returning a partial list.
            while ((line = sr.ReadLine()) != null)
            {
                string[] vals = line.Split('\t');
                TristimulusEntry std = new TristimulusEntry()
                {
                    Index = int.Parse(vals[0]),
                    Start = double.Parse(vals[1]),
                    End = double.Parse(vals[2]),
                    Step = double.Parse(vals[3])
                };

                points.Add(std);
            }

            return points;
        }

        public static bool TryGetDominantWavelength(ChromaticityPoint xy, out Double dom, out Double purity)
        {
            ChromaticityPoint alpha;
            return TryGetDominantWavelengthAndPoint(xy, out dom, out purity, out alpha);
        }

        /// <summary>
        /// Casts a ray from EqualEnergyWhite through xy and tests it against each consecutive pair
        /// of chromaticity-table entries, in the order the dictionary yields its keys. It stops at
        /// the first segment the ray crosses.
        /// </summary>
        public static bool TryGetDominantWavelengthAndPoint(ChromaticityPoint xy, out Double dom, out Double purity, out ChromaticityPoint alpha)
        {
            dom = 0;
            purity = 0;
            alpha = new ChromaticityPoint(0, 0);
            var white = EqualEnergyWhite;

            var keys = ChromaticityByWavelength.Keys.ToArray();
            for (int i = 0; i < keys.Length - 1; i++)
            {
                var xyA = ChromaticityByWavelength[keys[i]];
                var xyB = ChromaticityByWavelength[keys[i + 1]];

                var xA = new ChromaticityPoint(xyA.X, xyA.Y);
                var xB = new ChromaticityPoint(xyB.X, xyB.Y);

                // The hit is white + r·(xy − white) with r > 0. It can therefore lie before xy (r
                // < 1) or beyond it, but never behind the white point.
                var intersect = IntersectSegments(white, xy, xA, xB);
                if (intersect != null)
                {
                    var distA = Dist(xA, intersect.Value);
                    var distB = Dist(xB, intersect.Value);

                    // The dominant wavelength snaps to the key of the nearer segment endpoint
                    // rather than being interpolated, and alpha is that endpoint itself.
                    dom = distA < distB ? (Double)keys[i] : (Double)keys[i + 1];
                    alpha = distA < distB ? xA : xB;

                    // Purity equals |white→xy| / |white→hit|, which is 1/r. A point halfway from
                    // white to the locus gives r = 2 and purity 0.5. A point past the locus gives
                    // purity above 1, which IsInGamut and ClampToGamut use as their out-of-range
                    // test.
                    purity = Dist(white, xy) / Dist(white, intersect.Value);
                    break;
                }
            }

            // Success is judged by dom being non-zero. A ray that crosses no segment returns false
            // with dom 0, purity 0 and alpha (0,0).
            return dom != 0;
        }

        /// <summary>
        /// With d = −2x + 12y + 3, X = 4x/d and Y = 6y/d. The white point (1/3, 1/3) gives d ≈
        /// 6.333 and (0.2105, 0.3158).
        /// </summary>
        public static ChromaticityPoint XyToUvPrime(ChromaticityPoint xy)
        {
            return new ChromaticityPoint()
            {
                X = 4 * xy.X / (-2 * xy.X + 12 * xy.Y + 3),
                Y = 6 * xy.Y / (-2 * xy.X + 12 * xy.Y + 3)
            };
        }

        public static ChromaticityPoint XyToUv1960(ChromaticityPoint xy)
        {
            ChromaticityPoint uv = XyToUvPrime(xy);
            return UvPrimeToUv1960(uv);
        }

        /// <summary>
        /// This is the exact inverse of XyToUvPrime. For (0.2105, 0.3158) the divisor is about
        /// 1.895, which returns (1/3, 1/3).
        /// </summary>
        public static ChromaticityPoint Uv1960ToXy(ChromaticityPoint uv)
        {
            var U = uv.X;
            var V = uv.Y;

            return new ChromaticityPoint()
            {
                X = 3 * U / (2 * U - 8 * V + 4),
                Y = 2 * V / (2 * U - 8 * V + 4),
            };
        }

        /// <summary>
        /// This inverts XyToUvPrime once its Y has been scaled by 1.5. For (0.2105, 0.4737) the
        /// divisor is about 5.684, which returns (1/3, 1/3).
        /// </summary>
        public static ChromaticityPoint UvPrimeToXy(ChromaticityPoint uvp)
        {
            var U = uvp.X;
            var V = uvp.Y;
            return new ChromaticityPoint()
            {
                X = 9 * U / (6 * U - 16 * V + 12),
                Y = 4 * V / (6 * U - 16 * V + 12)
            };
        }

        public static ChromaticityPoint UvPrimeToUv1960(ChromaticityPoint uv)
        {
            // Scaling Y by 1.5 here and by 2/3 in Uv1960ToUvPrime are exact inverses, so a round
            // trip restores the point up to rounding.
            return new ChromaticityPoint(uv.X, uv.Y * 1.5);
        }

        public static ChromaticityPoint Uv1960ToUvPrime(ChromaticityPoint uv)
        {
            return new ChromaticityPoint(uv.X, uv.Y * (2d / 3));
        }

        public static int NearestWavelength(ChromaticityPoint xy)
        {
            Double dom, purity;
            return NearestWavelengthDetailed(xy, out dom, out purity, false);
        }

        public static int NearestWavelengthWithDistance(ChromaticityPoint xy, out Double Y)
        {
            Double purity;
            return NearestWavelengthDetailed(xy, out Y, out purity, false);
        }

        /// <summary>
        /// Scans every spectral node and measures plain Euclidean distance from XyToUvPrime(xy) to
        /// each node's Location. A later node must be strictly nearer to replace the current best,
        /// so ties keep the first node enumerated.
        /// </summary>
        public static int NearestWavelengthDetailed(ChromaticityPoint xy, out Double dom, out Double domC, bool scalePurity = true)
        {
            domC = 0;
            var uv = XyToUvPrime(xy);

            var DomWL = 0;
            var Dif = double.MaxValue;
            var tmpAbove = true;

            var DomST = new ChromaticityPoint(0, 0);
            foreach (var UWupair in SpectralLocus)
            {
                var lineND = UWupair.Value;
                var DomDif = Math.Sqrt(Math.Pow(uv.X - lineND.Location.X, 2) + Math.Pow(uv.Y - lineND.Location.Y, 2));
                if (DomDif < Dif)
                {
                    Dif = DomDif;
                    // The sign flag is true only when the input lies strictly above the winning
                    // node in Y. An equal Y counts as below and makes the outputs negative.
                    tmpAbove = uv.Y > lineND.Location.Y;
                    DomWL = UWupair.Key;
                    DomST = lineND.Location;
                }
            }
            // domC is measured only when scalePurity is true, after stretching both points' Y by
            // 1.5; otherwise it stays 0. NearestWavelength and NearestWavelengthWithDistance pass
            // false, so they always get domC = 0.
            if (scalePurity)
            {
                // Get Scaled UV data
                var tmpScaledUV = UvPrimeToUv1960(uv);
                var tmpScaledST = UvPrimeToUv1960(DomST);
                domC = Math.Sqrt(Math.Pow(tmpScaledUV.X - tmpScaledST.X, 2) + Math.Pow(tmpScaledUV.Y - tmpScaledST.Y, 2));
            }

            dom = Dif;
            if (!tmpAbove)
            {
                dom = dom * -1;
                if (scalePurity)
                {
                    domC = domC * -1;
                }
            }
            // With an empty locus, the result is key 0 and dom stays double.MaxValue.
            return DomWL;
        }

        public static ChromaticityPoint ColorAtWavelength(int wavelength, out int locusWavelength)
        {
            return ColorAtNearestWavelength(wavelength, 0, false, out locusWavelength);
        }

        public static ChromaticityPoint ColorAtWavelengthWithPurity(int wavelength, Double purity, out int locusWavelength)
        {
            return ColorAtNearestWavelength(wavelength, purity, false, out locusWavelength);
        }

        public static ChromaticityPoint ColorAtWavelengthAdjusted(int wavelength, Double purity, out int locusWavelength)
        {
            return ColorAtNearestWavelength(wavelength, purity, true, out locusWavelength);
        }

        /// <summary>
        /// When the exact key is missing, picks the key with the smallest absolute difference,
        /// keeping the first on ties. For example, keys 500 and 505 with a request of 502 give 500.
        /// With an empty locus, locusWavelength stays Int32.MaxValue and ComputeSpectralColor
        /// returns a default point.
        /// </summary>
        public static ChromaticityPoint ColorAtNearestWavelength(int wavelength, Double purity, bool scalePurity, out int locusWavelength)
        {
            locusWavelength = wavelength;
            if (!SpectralLocus.ContainsKey(wavelength))
            {
                var waveLengths = SpectralLocus.Keys.ToArray();
                locusWavelength = Int32.MaxValue;
                foreach (var l in waveLengths)
                {
                    var tmpDif = Math.Abs(l - wavelength);
                    if (tmpDif < Math.Abs(locusWavelength - wavelength))
                    {
                        locusWavelength = l;
                    }
                }
            }

            return ComputeSpectralColor(locusWavelength, purity, scalePurity);
        }

        /// <summary>
        /// Runs the same nearest-key search as ColorAtNearestWavelength but does not report which
        /// key was chosen.
        /// </summary>
        public static ChromaticityPoint ColorAtNearestWavelengthWithPurity(int wavelength, Double purity, bool scalePurity)
        {
            var locusWavelength = wavelength;
            if (!SpectralLocus.ContainsKey(wavelength))
            {
                var waveLengths = SpectralLocus.Keys.ToArray();
                locusWavelength = Int32.MaxValue;
                foreach (var l in waveLengths)
                {
                    var tmpDif = Math.Abs(l - wavelength);
                    if (tmpDif < Math.Abs(locusWavelength - wavelength))
                    {
                        locusWavelength = l;
                    }
                }
            }

            return ComputeSpectralColor(locusWavelength, purity, scalePurity);
        }

        public static ChromaticityPoint SpectralColor(int wavelength)
        {
            return ComputeSpectralColor(wavelength, 0, false);
        }

        public static ChromaticityPoint SpectralColorWithPurity(int wavelength, Double purity)
        {
            return ComputeSpectralColor(wavelength, purity, false);
        }

        public static ChromaticityPoint SpectralColorAdjusted(int wavelength, Double purity)
        {
            return ComputeSpectralColor(wavelength, purity, true);
        }

        public static ChromaticityPoint ComputeSpectralColor(int wavelength, Double purity, bool scalePurity)
        {
            // An unknown wavelength yields a default-constructed point rather than an exception.
            if (!SpectralLocus.ContainsKey(wavelength))
            {
                return new ChromaticityPoint();
            }

            SpectralNode node = SpectralLocus[wavelength];

            if (purity == 0)
            {
                // With purity 0, the node's Location is passed straight through Uv1960ToXy with no
                // neighbour lookup.
                return Uv1960ToXy(node.Location);
            }

            ChromaticityPoint one;
            ChromaticityPoint two;

            // The pair always points back along the chain: (node, previous), or (next, node) for
            // the first node. This keeps the perpendicular on the same side for every wavelength.
            // For the first node, the offset starts from the next node's location, and a node with
            // no neighbours returns a default point.
            if (node.Begin != null)
            {
                one = node.Location;
                two = node.Begin.Location;
            }
            else if (node.End != null)
            {
                one = node.End.Location;
                two = node.Location;
            }
            else
            {
                return new ChromaticityPoint();
            }

            // With scalePurity, the purity distance is measured in a space with Y stretched by
            // 1.5, then the stretch is undone before the conversion to xy.
            if (scalePurity)
            {
                one = UvPrimeToUv1960(one);
                two = UvPrimeToUv1960(two);
            }

            // The point is offset from `one` by the purity amount along the unit perpendicular to
            // (two − one). A negative purity moves it to the opposite side.
            ChromaticityPoint result = OffsetPerpendicular(one, two, purity);
            if (scalePurity)
            {
                result = Uv1960ToUvPrime(result);
            }

            return Uv1960ToXy(result);
        }

        public static BlackbodySpectrum BlackbodySpectrumAt(Double temperature)
        {
            return ComputeBlackbodySpectrum(temperature, Wavelengths);
        }

        /// <summary>
        /// Each sample is constant/λ⁵ multiplied by 1/(exp(constant/(λ·k·T)) − 1), with λ in metres
        /// and k taken from Boltzmann. At T = 0 the exponent becomes infinite and every sample is
        /// 0.
        /// </summary>
        public static BlackbodySpectrum ComputeBlackbodySpectrum(Double temperature, Double[] waveLengths)
        {
            var Spectrum = new Double[waveLengths.Length];

            for (var n = 0; n < Spectrum.Length; n++)
            {
                // Input wavelengths are in nanometres; multiplying by 1e-9 converts them to
                // metres.
                Double lambda = waveLengths[n] * 1e-9;
                Double firstCal = 3.741771524664128e-16 / Math.Pow(lambda, 5);
                Double secondCal = (1 / (Math.Exp(1.9864456832693028e-25 / (lambda * Boltzmann * temperature)) - 1));
                Spectrum[n] = firstCal * secondCal;
            }
            var c = new BlackbodySpectrum(waveLengths, Spectrum);

            return c;
        }

        public static RgbColor ToRgbColor(ChromaticityPoint xyz)
        {
            Double R, G, B;
            ChromaticityToSrgb(xyz, out R, out G, out B);
            // XyzToSrgb already clamps each channel to 0–255, so the byte casts fit and simply
            // truncate, turning 254.9 into 254.
            return RgbColor.Create((byte)R, (byte)G, (byte)B);
        }

        public static void ChromaticityToSrgb(ChromaticityPoint xy, out Double r, out Double g, out Double b)
        {
            XyToSrgb(xy.X, xy.Y, out r, out g, out b);
        }

        public static void XyToSrgb(Double x, Double y, out Double r, out Double g, out Double b)
        {
            // Builds XYZ with Y fixed at 1, so X = x/y and Z = (1 − x − y)/y. A y of 0 divides by
            // zero.
            var X = x / y;
            Double Y = 1;
            var Z = (1 - x - y) / y;
            var normalize = 1 / Y;

            // If X or Z exceeds 1 and dominates the other, all three components are rescaled so
            // that component hits its bound. For x=0.64, y=0.33, X ≈ 1.939 and Z ≈ 0.091, so the
            // factor 0.95047/1.939 ≈ 0.490 also brings Y to 0.490. Otherwise the factor is 1.
            if (X > 1 && X > Z)
                normalize = 0.95047 / X; // D65 Standard Illuminant Whitepoint
            if (Z > 1 && Z > X)
                normalize = 1.08883 / Z;
            X *= normalize;
            var normY = Y * normalize;
            Z *= normalize;
            XyzToSrgb(X, normY, Z, out r, out g, out b);
        }

        /// <summary>
        /// The ×100 scale inside SrgbToXyz cancels in the chromaticity ratio, so only the channel
        /// proportions matter here.
        /// </summary>
        public static ChromaticityPoint RgbToChromaticity(RgbColor xyz)
        {
            Double X, Y, Z;
            SrgbToXyz(xyz.R, xyz.G, xyz.B, out X, out Y, out Z);
            return XyzToChromaticity(X, Y, Z);
        }

        public static string StripAlphaFromHex(string rgba, bool removeAlpha)
        {
            // A 9-character "#AARRGGBB" string loses the two alpha digits after '#' when
            // removeAlpha is true. Any other length, or removeAlpha set to false, returns the
            // input unchanged.
            return !removeAlpha || rgba.Length != 9 ? rgba : rgba.Remove(1, 2);
        }

        public static string ToHexString(RgbColor rgba)
        {
            // The result has alpha removed only when RgbColor.ToString produces nine characters.
            return StripAlphaFromHex(rgba.ToString(), true);
        }

        public static RgbBytes ToRgbBytes(RgbColor rgba)
        {
            // Goes through HSV, so hue is truncated to a whole degree and saturation and value to
            // integer steps of 1/255.
            var hsv = ToHsv(rgba);
            return HsvToRgbBytes(hsv);
        }

        public static HsvColor ToHsv(RgbColor rgbaString)
        {
            // The B-before-G order matches RgbToHsv's (R, B, G) parameter order, so each channel
            // reaches the intended parameter.
            return RgbToHsv(rgbaString.R, rgbaString.B, rgbaString.G);
        }


        /// <summary>
        /// V = max/255 and S = delta/max, with the hue sector chosen by the largest channel and
        /// multiplied by 60. For R=255, G=128, B=0: delta is 255, H = 128/255·60 ≈ 30.1°, S = 1 and
        /// V = 1. Gray input has S = 0 and returns hue 0 early, which avoids dividing by delta.
        /// </summary>
        public static HsvColor RgbToHsv(Int32 R, Int32 B, Int32 G)
        {
            Double H = 0;
            Double min = Math.Min(Math.Min(R, B), G);
            Double max = Math.Max(Math.Max(R, B), G);
            var delta = max - min;
            var s = max == 0 ? 0 : delta / max;
            if (s == 0)
            {
                H = 0;
                return HsvColor.Create(H, s, max / 255d);
            }
            if (R == max)
            {
                H = (Double)(G - B) / delta;
            }
            else if (G == max)
            {
                H = 2 + (Double)(B - R) / delta;
            }
            else if (B == max)
            {
                H = 4 + (Double)(R - G) / delta;
            }
            H = H * 60;
            if (H < 0)
            {
                H += 360;
            }
            return HsvColor.Create(H, s, max / 255d);
        }

        public static void XyzToSrgb(Double R, Double G, Double B, out Double r, out Double g, out Double b)
        {
            // The parameters carry X, Y and Z despite their names. Each row of the 3×3 matrix
            // gives a linear channel, and the white input (0.95047, 1, 1.08883) gives r ≈ 3.0801 −
            // 1.5372 − 0.5429 ≈ 1.0.
            r = R * 3.2406 + G * -1.5372 + B * -0.4986;
            // Piecewise gamma encoding: linear values up to 0.0031308 are multiplied by 12.92, and
            // larger ones become 1.055·v^(1/2.4) − 0.055. Negative linear values take the 12.92
            // branch and are clamped to 0 later.
            if (r > 0.0031308)
            {
                r = 1.055 * Math.Pow(r, 1 / 2.4) - 0.055;
            }
            else
            {
                r = 12.92 * r;
            }

            g = R * -0.9689 + G * 1.8758 + B * 0.0415;
            if (g > 0.0031308)
            {
                g = 1.055 * Math.Pow(g, 1 / 2.4) - 0.055;
            }
            else
            {
                g = 12.92 * g;
            }

            b = R * 0.0557 + G * -0.204 + B * 1.057;
            if (b > 0.0031308)
            {
                b = 1.055 * Math.Pow(b, 1 / 2.4) - 0.055;
            }
            else
            {
                b = 12.92 * b;
            }

            // scale
            r = r * 255;
            g = g * 255;
            b = b * 255;

            // The clamp runs after scaling, so out-of-range colours saturate at 0 or 255 per
            // channel instead of failing.
            if (r > 255) { r = 255; }
            if (r < 0) { r = 0; }
            if (g > 255) { g = 255; }
            if (g < 0) { g = 0; }
            if (b > 255) { b = 255; }
            if (b < 0) { b = 0; }
        }

        public static void SrgbToXyz(Double R, Double G, Double B, out Double x, out Double y, out Double z)
        {
            // This reverses XyzToSrgb's gamma with threshold 0.04045 on 0–1 values. White
            // (255,255,255) becomes 1.0 in each channel.
            R /= 255.0;
            G /= 255.0;
            B /= 255.0;

            if (R > 0.04045)
            {
                R = Math.Pow((R + 0.055) / 1.055, 2.4);
            }
            else
            {
                R /= 12.92;
            }

            if (G > 0.04045)
            {
                G = Math.Pow((G + 0.055) / 1.055, 2.4);
            }
            else
            {
                G /= 12.92;
            }

            if (B > 0.04045)
            {
                B = Math.Pow((B + 0.055) / 1.055, 2.4);
            }
            else
            {
                B /= 12.92;
            }

            // The ×100 scale makes white come out as about (95.05, 100, 108.9). XyzToChromaticity
            // turns that into (0.3127, 0.3290).
            R *= 100.0;
            G *= 100.0;
            B *= 100.0;

            x = R * 0.4124 + G * 0.3576 + B * 0.1805;
            y = R * 0.2126 + G * 0.7152 + B * 0.0722;
            z = R * 0.0193 + G * 0.1192 + B * 0.9505;

            return;
        }

        public static ChromaticityPoint XyzToChromaticity(Double X, Double Y, Double Z)
        {
            // A zero sum, as for black from SrgbToXyz, produces NaN for both coordinates.
            return new ChromaticityPoint() { X = X / (X + Y + Z), Y = Y / (X + Y + Z) };
        }

        public static HsvColor RgbBytesToHsv(RgbBytes bytes)
        {
            return CreateHsvFromComponents(bytes.Hue, bytes.Saturation, bytes.Value);
        }

        public static HsvColor CreateHsvFromComponents(int hue, int saturation, int value)
        {
            // Hue passes through unchanged, while Y and Z reduce to saturation/255 and value/255.
            // For example, saturation 128 gives about 0.502.
            return new HsvColor() { X = hue, Y = 1 - (255 - saturation) / 255d, Z = 1 - (255 - value) / 255d };
        }

        public static RgbBytes HsvToRgbBytes(HsvColor hsv)
        {
            return CreateRgbBytes(hsv.X, hsv.Y, hsv.Z);
        }

        public static RgbBytes CreateRgbBytes(Double hue, Double saturation, Double value)
        {
            // The casts truncate toward zero, so a round trip through CreateHsvFromComponents can
            // come back one step lower.
            return new RgbBytes() { Hue = (int)hue, Saturation = (int)(saturation * 255), Value = (int)(value * 255) };
        }

        public static RgbColor RgbBytesToColor(RgbBytes bytes)
        {
            var hsv = RgbBytesToHsv(bytes);
            return HsvToRgbColor(hsv);
        }

        public static RgbColor HsvToRgbColor(HsvColor hsv)
        {
            return HsvComponentsToRgbColor(hsv.X, hsv.Y, hsv.Z);
        }

        /// <summary>
        /// Splits hue into one of six 60° sectors and blends V, P, rr and tt. For H=30, S=1, V=1:
        /// H/60 = 0.5, I = 0 and F = 0.5, giving (1, 0.5, 0), which rounds to (255, 128, 0).
        /// </summary>
        public static RgbColor HsvComponentsToRgbColor(Double H, Double S, Double V)
        {
            Double r, g, b;
            if (S == 0)
            {
                r = V;
                g = V;
                b = V;
                return RgbColor.Create((byte)Math.Round(r * 255), (byte)Math.Round(g * 255), (byte)Math.Round(b * 255));
            }
            // Exactly 360 maps to sector 0. Any other hue is divided by 60 to give a sector index
            // plus fraction.
            if (H == 360)
            {
                H = 0;
            }
            else
            {
                H /= 60;
            }
            var I = (int)Math.Truncate(H);
            var F = H - I;

            var P = V * (1 - S);
            var rr = V * (1 - S * F);
            var tt = V * (1 - S * (1 - F));

            if (I == 0)
            {
                r = V;
                g = tt;
                b = P;
            }
            else if (I == 1)
            {
                r = rr;
                g = V;
                b = P;
            }
            else if (I == 2)
            {
                r = P;
                g = V;
                b = tt;
            }
            else if (I == 3)
            {
                r = P;
                g = rr;
                b = V;
            }
            else if (I == 4)
            {
                r = tt;
                g = P;
                b = V;
            }
            else
            {
                // Sector 5, and any index above it from hues over 360, fall through to this
                // branch.
                r = V;
                g = P;
                b = rr;
            }
            return RgbColor.Create((byte)Math.Round(r * 255), (byte)Math.Round(g * 255), (byte)Math.Round(b * 255));
        }

        public static ChromaticityPoint Normalize(ChromaticityPoint point)
        {
            // A zero-length vector divides by zero and yields NaN components.
            var length = Math.Sqrt(point.X * point.X + point.Y * point.Y);
            return new ChromaticityPoint() { X = point.X / length, Y = point.Y / length };
        }


        /// <summary>
        /// Despite its name, this returns true only when v1 lies strictly inside the triangle v2,
        /// v3, v4. It uses barycentric-style s and t scaled by twice the signed area abc, and the
        /// sign factor makes the test work for either vertex winding.
        /// </summary>
        private static Boolean AreClockwise(ChromaticityPoint v1, ChromaticityPoint v2, ChromaticityPoint v3, ChromaticityPoint v4)
        {
            var abc = 0.5 * (-v3.Y * v4.X + v2.Y * (-v3.X + v4.X) + v2.X * (v3.Y - v4.Y) + v3.X * v4.Y);
            var sign = abc < 0 ? -1 : 1;
            var s = (v2.Y * v4.X - v2.X * v4.Y + (v4.Y - v2.Y) * v1.X + (v2.X - v4.X) * v1.Y) * sign;
            var t = (v2.X * v3.Y - v2.Y * v3.X + (v2.Y - v3.Y) * v1.X + (v3.X - v2.X) * v1.Y) * sign;
            return s > 0 && t > 0 && (s + t) < 2 * abc * sign;
        }

        private static Double Dist(ChromaticityPoint P1, ChromaticityPoint P2)
        {
            return Math.Sqrt(Math.Pow(P1.X - P2.X, 2) + Math.Pow(P1.Y - P2.Y, 2));
        }

        /// <summary>
        /// r places the hit along the first line from p1End toward p1Start, and s along the second.
        /// The hit is returned only when r &gt; 0 and s falls within the second segment.
        /// </summary>
        public static ChromaticityPoint? IntersectSegments(ChromaticityPoint p1End, ChromaticityPoint p1Start, ChromaticityPoint p2End, ChromaticityPoint p2Start)
        {
            Double r, s;
            GetLineIntersection(p1End, p1Start, p2End, p2Start, out r, out s);
            // The slight tolerance past 0 and 1 keeps a hit landing on the shared vertex of two
            // adjacent segments from slipping between them.
            if (s >= -.00000001 && s <= 1.000000001 && r > 0)
            {
                return new ChromaticityPoint(p1End.X + (p1Start.X - p1End.X) * r, p1End.Y + (p1Start.Y - p1End.Y) * r);
            }
            return null;
        }

        private static void GetLineIntersection(ChromaticityPoint p1End, ChromaticityPoint p1Start, ChromaticityPoint p2End, ChromaticityPoint p2Start, out Double r, out Double s)
        {
            // (p2Start.Y − p2End.Y) is a divisor in both terms, so the second segment must not be
            // horizontal.
            r = (p2End.X - p1End.X + ((p1End.Y - p2End.Y) * (p2Start.X - p2End.X) / (p2Start.Y - p2End.Y))) / (p1Start.X - p1End.X - ((p1Start.Y - p1End.Y) * (p2Start.X - p2End.X) / (p2Start.Y - p2End.Y)));
            s = (p1End.Y - p2End.Y + r * (p1Start.Y - p1End.Y)) / (p2Start.Y - p2End.Y);
        }

        public static Double CrossProduct(ChromaticityPoint start, ChromaticityPoint end, ChromaticityPoint location)
        {
            // The result is positive when location is counterclockwise (left) of the start→end
            // direction. For example, start (0,0), end (1,0) and location (0,1) give 1.
            return ((end.X - start.X) * (location.Y - start.Y)) - ((end.Y - start.Y) * (location.X - start.X));
        }

        public static ChromaticityPoint OffsetPerpendicular(ChromaticityPoint one, ChromaticityPoint two, Double percentage)
        {
            var line = new ChromaticityPoint();
            // (−dy, dx) rotates the segment direction 90° counterclockwise. For one (0,0), two
            // (1,0) and percentage 0.1, the result is (0, 0.1).
            line.X = -1 * (two.Y - one.Y);
            line.Y = two.X - one.X;

            line = Normalize(line);
            line.X = line.X * percentage;
            line.Y = line.Y * percentage;

            line.X = line.X + one.X;
            line.Y = line.Y + one.Y;

            return line;
        }

        public static List<ChromaticityPoint> OffsetPolygon(List<ChromaticityPoint> points, Double offset)
        {
            if (points == null || points.Count < 2)
            {
                return null;
            }

            var result = new List<ChromaticityPoint>();
            for (int i = 0; i < points.Count; i++)
            {
                var isLast = i + 1 >= points.Count;
                var current = points[i];
                // The last point has no next neighbour, so it uses the previous one with the
                // offset negated. This keeps its shift on the same side as the others.
                var neighbour = isLast ? points[i - 1] : points[i + 1];
                var shifted = OffsetPerpendicular(current, neighbour, isLast ? -1 * offset : offset);
                result.Add(shifted);
            }
            return result;
        }

        public static List<ChromaticityPoint> FilterWithinDistance(List<ChromaticityPoint> points, ChromaticityPoint center, Double maxDist)
        {
            var result = new List<ChromaticityPoint>();
            foreach (var p in points)
            {
                if (IsWithinDistance(p, center, maxDist))
                {
                    result.Add(p);
                }
            }
            return result;
        }

        public static Boolean IsWithinDistance(ChromaticityPoint p1, ChromaticityPoint center, Double maxDist)
        {
            // The comparison is inclusive, so points exactly maxDist away count as within.
            return Dist(p1, center) <= maxDist;
        }

        public static Boolean IsInsidePolygon(ChromaticityPoint point, List<ChromaticityPoint> bounds)
        {
            // Even-odd ray casting: j trails i and starts at the last vertex, so the closing edge
            // is tested too. Each edge crossed to the right of the point flips isIn.
            var i = 0;
            var j = bounds.Count() - 1;
            var isIn = false;
            for (; i < bounds.Count(); j = i++)
            {
                // The straddle test guarantees that bounds[i].Y and bounds[j].Y differ, so the
                // division that follows never has a zero denominator.
                if (((bounds[i].Y >= point.Y) != (bounds[j].Y >= point.Y)) &&
                    (point.X <= (bounds[j].X - bounds[i].X) * (point.Y - bounds[i].Y) / (bounds[j].Y - bounds[i].Y) + bounds[i].X))
                {
                    isIn = !isIn;
                }
            }
            return isIn;
        }

        public static ChromaticityPoint ClosestPointOnSegment(ChromaticityPoint point, List<ChromaticityPoint> perpendicularLine)
        {
            // The segment must be exactly two points; any other count yields (0,0).
            if (perpendicularLine.Count() != 2) return new ChromaticityPoint(0, 0);

            var xDelta = ChromaticityPoint.Subtract(perpendicularLine[1], perpendicularLine[0]);
            var xPoint = ChromaticityPoint.Subtract(point, perpendicularLine[0]);
            double dotX = PlanarVector.Dot(xPoint, xDelta);
            // Projects the point onto the segment and clamps to the endpoints. For segment
            // (0,0)–(2,0) and point (1,5): dot = 2, squared length = 4 and the fraction 0.5 gives
            // (1,0).
            if (dotX <= 0)
            {
                return perpendicularLine[0];
            }

            double lenSqX = PlanarVector.Dot(xDelta, xDelta);
            if (lenSqX <= dotX)
            {
                return perpendicularLine[1];
            }

            double lerpAmt = dotX / lenSqX;
            ChromaticityPoint result = perpendicularLine[0] + lerpAmt * xDelta;
            return result;
        }

        public static Boolean IsInGamut(ChromaticityPoint point)
        {
            var p0 = new ChromaticityPoint(0.6399999856948853, 0.33000001311302185);
            var p1 = new ChromaticityPoint(0.30000001192092896, 0.6000000238418579);
            var p2 = new ChromaticityPoint(0.15000000596046448, 0.05999999865889549);
            // Any point strictly inside this fixed triangle is accepted immediately, before any
            // table lookup.
            if (AreClockwise(point, p0, p1, p2)) return true;

            // Keys 380 and 780 must exist in the chromaticity table, or the indexer throws
            // KeyNotFoundException.
            var lambdaPoint = ChromaticityByWavelength[380];
            var lambdaPointEnd = ChromaticityByWavelength[780];
            // Points right of the line from the 380 entry to the 780 entry, and then of the line
            // from the 780 entry to (0,1), are rejected.
            if (CrossProduct(lambdaPoint, lambdaPointEnd, point) < 0) return false;

            lambdaPoint = ChromaticityByWavelength[780];
            lambdaPointEnd = new ChromaticityPoint(0, 1);
            if (CrossProduct(lambdaPoint, lambdaPointEnd, point) < 0) return false;

            // if outside the boundaries of the perimeter
            Double purity, domWl;
            // If no locus segment is hit, purity stays 0 and the point is accepted.
            TryGetDominantWavelength(point, out domWl, out purity);
            if (purity > 1) return false;


            return true;
        }

        public static ChromaticityPoint ColorFromCct(int wavelength, Double purity, int insertWavelength)
        {
            // Wavelength is clamped to insertWavelength first and then capped at 10000, so an
            // insertWavelength above 10000 still ends at 10000.
            if (wavelength < insertWavelength)
            {
                wavelength = insertWavelength;
            }
            if (wavelength > 10000)
            {
                wavelength = 10000;
            }
            // These are float literals, so the bounds are 0.04 rounded to single precision when
            // compared with the double.
            if (purity < -.04f)
            {
                purity = -.04f;
            }
            if (purity > .04f)
            {
                purity = .04f;
            }
            // Below 2000, positive purity is dropped to 0. For example, (1500, 0.03) becomes
            // (1500, 0).
            if (wavelength < 2000 && purity > 0)
            {
                purity = 0;
            }
            // The out argument overwrites wavelength with the locus key actually used. The
            // fallback point below is then built from that same key.
            var xUv = ColorAtNearestWavelength(wavelength, purity, false, out wavelength);

            if (IsInGamut(xUv))
            {
                return xUv;
            }
            // The segment direction runs from the out-of-gamut point toward the same key at purity
            // −0.04. The first chromaticity-table segment that ray crosses replaces the point; if
            // none is crossed, the point is returned unchanged.
            var futurepoint = SpectralColorWithPurity(wavelength, -.04f);
            var ret = IntersectLocus(xUv, futurepoint);
            if (ret != null)
            {
                xUv = ret.Value;
            }
            return xUv;
        }

        public static ChromaticityPoint ClampToPolygon(ChromaticityPoint point, List<ChromaticityPoint> bounds)
        {
            if (IsInsidePolygon(point, bounds))
            {
                return point;
            }

            ChromaticityPoint closestPoint = new ChromaticityPoint(0, 0);
            Double minDist = -1.0;

            // The last index wraps to bounds[0], so the closing edge is tested as well.
            for (int i = 0; i < bounds.Count(); i++)
            {
                ChromaticityPoint p0 = bounds[i];
                ChromaticityPoint p1 = i == bounds.Count() - 1 ? bounds[0] : bounds[i + 1];

                ChromaticityPoint closest = ClosestPointOnSegment(point, new List<ChromaticityPoint>() { p0, p1 });
                Double dist = Dist(closest, point);

                // −1 marks that no edge has been measured yet, and strict < keeps the first edge
                // on ties. Empty bounds return (0,0).
                if (minDist == -1.0 || dist < minDist)
                {
                    closestPoint = closest;
                    minDist = dist;
                }
            }
            return closestPoint;
        }

        public static ChromaticityPoint? IntersectLocus(ChromaticityPoint uv1, ChromaticityPoint uv2)
        {
            int[] keys = ChromaticityByWavelength.Keys.ToArray();
            for (var i = 0; i < keys.Length - 1; i++)
            {
                var xyA = ChromaticityByWavelength[keys[i]];
                var xyB = ChromaticityByWavelength[keys[i + 1]];

                var xyValue1 = new ChromaticityPoint(xyA.X, xyA.Y);
                var xyValue2 = new ChromaticityPoint(xyB.X, xyB.Y);

                // Only r > 0 is required, so the hit can lie beyond uv2 along the same direction.
                // The segments are tried in dictionary key order and the first hit is returned.
                var intersect = IntersectSegments(uv1, uv2, xyValue1, xyValue2);
                if (intersect != null)
                {
                    return intersect;
                }
            }
            return null;
        }

        public static ChromaticityPoint ClampToGamut(ChromaticityPoint point)
        {
            Double purity, domWavelength;

            ChromaticityPoint intersect;
            TryGetDominantWavelengthAndPoint(point, out domWavelength, out purity, out intersect);
            // Purity below 1 means the point lies between white and the locus and is kept as is.
            if (domWavelength != 0 && purity < 1)
            {
                return point;
            }

            if (domWavelength != 0 && purity > 1)
            {
                // Above 1, this returns alpha, the nearer endpoint of the crossed locus segment,
                // rather than the exact crossing point. A purity of exactly 1 falls through to the
                // line test below.
                return intersect;
            }

            var lambdaPoint = ChromaticityByWavelength[380];
            var lambdaPointEnd = ChromaticityByWavelength[780];

            // When no locus segment was hit, a point right of the 380–780 line is projected onto
            // that segment. Any other point is returned unchanged.
            if (CrossProduct(lambdaPoint, lambdaPointEnd, point) < 0)
            {
                var pointStart = new List<ChromaticityPoint>() { lambdaPoint, lambdaPointEnd };
                return ClosestPointOnSegment(point, pointStart);
            }
            return point;
        }

        /// <summary>
        /// (1/3, 1/3), the white reference from which the dominant-wavelength rays are cast.
        /// </summary>
        public readonly static ChromaticityPoint EqualEnergyWhite = new ChromaticityPoint(0.3333333333333333, 0.3333333333333333);
    }


}
