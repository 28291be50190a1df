/*
 * Small value types for colour maths (a 2D vector, a chromaticity point, byte RGB, three-double
 * CieXyz and clamped integer Hsv), plus ColorState, which holds one colour in all these forms at
 * once. Every ColorState setter stores the form it is given and recomputes the others through
 * LuminanceConverter, so the cached fields agree after each assignment; getters only read the
 * cache. Temperature, tint and brightness normally come from NearestWavelengthDetailed. When one
 * of them is set directly, the value given is restored after the recompute. Each factory builds an
 * empty state and runs one setter, or two for FromTemperatureAndTint.
 */
using System;
using LuminanceConverter = com.oblania.API.Utilities.ColorUtility.LuminanceConverter;

public struct Vector2D
{
    public Vector2D(double lX, double lY)
    {
        X = lX;
        Y = lY;
    }

    /// <summary> Dot product: a.b = ax*bx + ay*by </summary>
    public static double Dot(Vector2D lhs, Vector2D rhs) { return lhs.X * rhs.X + lhs.Y * rhs.Y; }
    /// <summary> The magnitude of this vector. Its Euclidean length, |v| = sqrt ((vx * vx) + (vy * vy)). </summary>
    public double Length { get { return Math.Sqrt(this.LengthSquared); } }
    /// <summary> The magnitude of this vector, squared.  Its Euclidean length, |v|^2 = ((vx * vx) + (vy * vy)). </summary>
    public double LengthSquared { get { return this.X * this.X + this.Y * this.Y; } }

    /// <summary>
    /// Scaling works from either side: (0.1, 0.2) * 2 and 2 * (0.1, 0.2) both give (0.2, 0.4).
    /// </summary>
    public static Vector2D operator *(Vector2D v, double s) { return new Vector2D(v.X * s, v.Y * s); }
    public static Vector2D operator *(double s, Vector2D v) { return new Vector2D(v.X * s, v.Y * s); }
    public double X;
    public double Y;
}

public struct ChromaticityPoint
{
    public ChromaticityPoint(double lX, double lY) { X = lX; Y = lY; }

    /// <summary>
    /// Gives the vector from rhs to lhs, so rhs + Subtract(lhs, rhs) lands back on lhs up to
    /// rounding: (0.4, 0.3) minus (0.3, 0.3) is (0.1, 0).
    /// </summary>
    public static Vector2D Subtract(ChromaticityPoint lhs, ChromaticityPoint rhs) { return new Vector2D(lhs.X - rhs.X, lhs.Y - rhs.Y); }

    public static ChromaticityPoint operator +(ChromaticityPoint p, Vector2D v) { return new ChromaticityPoint(p.X + v.X, p.Y + v.Y); }
    public double X;
    public double Y;
}

public struct Rgb
{
    public byte R;
    public byte G;
    public byte B;
    public static Rgb Create(byte r, byte g, byte b) { return new Rgb() { R = r, G = g, B = b }; }
    /// <summary>
    /// "#AARRGGBB" with an opaque alpha, the form LuminanceConverter.ToHexString strips to "#RRGGBB".
    /// </summary>
    public override string ToString() { return string.Format("#FF{0:X2}{1:X2}{2:X2}", R, G, B); }
}

/// <summary>
/// One colour cached in five forms plus temperature, tint and brightness; the private fields are
/// written only by the Set methods and Clone.
/// </summary>
public class ColorState
{
    private CieXyz _xyz;
    private Hsv _hsv;
    private Rgb _rgb;
    private ChromaticityPoint _chromaticity;
    private string _hexString;
    /// <summary>
    /// Holds the integer returned by NearestWavelengthDetailed, or the value given to Temperature.
    /// </summary>
    private int _temperature;    
    private double _tint;
    private double _brightness;

    /// <summary>
    /// Each access builds a new ColorState, so changing the returned state does not change what the
    /// next access returns.
    /// </summary>
    public static ColorState Black { get { return FromRgb(Rgb.Create(0, 0, 0)); } } // Black
    public static ColorState White { get { return FromRgb(Rgb.Create(255, 255, 255)); } } // White
    public static ColorState ReferenceWhite { get { return FromChromaticity(LuminanceConverter.EqualEnergyWhite); } }

    /// <summary>
    /// Preset points go through FromChromaticity, so their temperature, tint and brightness are
    /// derived rather than given.
    /// </summary>
    public static ColorState DaylightWhite { get { return FromChromaticity(0.45987001061439514, 0.41065001487731934); } }

    public static ColorState CoolWhite { get { return FromChromaticity(0.259, 0.254); } }

    public static ColorState GreenTint { get { return FromChromaticity(0.291, 0.545); } }

    public static ColorState MagentaTint { get { return FromChromaticity(0.192, 0.112); } }

    public static ColorState RedPrimary { get { return FromChromaticity(0.64, 0.33); } }

    public static ColorState BluePrimary { get { return FromChromaticity(0.289, 0.173); } }

    /// <summary>
    /// Setting any of these recomputes every other cached form; reading only returns the cache.
    /// </summary>
    public CieXyz Xyz { get{ return  _xyz;} set{ SetXyz(value); } }
    public Hsv Hsv { get{ return  _hsv;} set{ SetHsv(value); } }
    public Rgb Rgb { get{ return  _rgb; } set { SetRgb(value); } }
    public ChromaticityPoint Chromaticity { get{ return  _chromaticity; } set { SetChromaticity(value); } }
    public int Temperature{ get{ return  _temperature; } set { SetTemperature(value); } }
    public double Tint
    {
        get
        {
            // Values within ±0.00001 read as exactly 0.0 (0.000004 reads 0.0), while the stored
            // field keeps the small value.
            return (_tint >= -0.00001f && _tint <= 0.00001f) ? 0.0 : _tint;
        }
        set{ SetTint(value); }
    }
    public double Brightness
    {
        get
        {
            return (_brightness >= -0.00001f && _brightness <= 0.00001f) ? 0.0 : _brightness;
        }
        set{ SetBrightness(value); }
    }

    /// <summary>
    /// Copies the cached fields without running a setter, so nothing is recomputed. Tint and
    /// brightness are read through their getters, so near-zero values become 0.0 in the copy.
    /// </summary>
    public static ColorState Clone(ColorState rgb)
    {
        var retVal = new ColorState();
        retVal._temperature = rgb._temperature;
        retVal._chromaticity = rgb.Chromaticity;
        retVal._hsv = rgb.Hsv;
        retVal._xyz = rgb.Xyz;
        retVal._rgb = rgb.Rgb;
        retVal._tint = rgb.Tint;
        retVal._brightness = rgb.Brightness;

        return retVal;
    }
    /// <summary>
    /// r, g and b become X, Y and Z of the CieXyz.
    /// </summary>
    public static ColorState FromXyz(double r, double g, double b)
    {
        ColorState retVal = new ColorState();
        retVal.Xyz = CieXyz.Create(r, g, b);

        return retVal;
    }
    public static ColorState FromXyz(CieXyz rgb)
    {
        ColorState retVal = new ColorState();
        retVal.Xyz = rgb;

        return retVal;
    }
    /// <summary>
    /// Hsv.Create clamps, so (400, -5, 300) is stored as hue 359, saturation 0 and value 255 before
    /// conversion.
    /// </summary>
    public static ColorState FromHsv(int h, int s, int v)
    {
        ColorState retVal = new ColorState();
        retVal.Hsv = Hsv.Create(h, s, v);

        return retVal;
    }
    public static ColorState FromHsv(Hsv hsv)
    {
        ColorState retVal = new ColorState();
        retVal.Hsv = hsv;

        return retVal;
    }
    public static ColorState FromRgb(byte r, byte g, byte b)
    {
        ColorState retVal = new ColorState();
        retVal.Rgb = Rgb.Create(r, g, b);

        return retVal;
    }
    public static ColorState FromRgb(Rgb rgb)
    {
        ColorState retVal = new ColorState();
        retVal.Rgb = rgb;

        return retVal;
    }
    public static ColorState FromChromaticity(double x, double y)
    {
        ColorState retVal = new ColorState();
        retVal.Chromaticity = new ChromaticityPoint(x, y);

        return retVal;
    }
    public static ColorState FromChromaticity(ChromaticityPoint xy)
    {
        ColorState retVal = new ColorState();
        retVal.Chromaticity = xy;

        return retVal;
    }
    /// <summary>
    /// A new state has tint 0, so the chromaticity is computed from the given value with no offset.
    /// </summary>
    public static ColorState FromTemperature(int luminance)
    {
        ColorState retVal = new ColorState();
        retVal.Temperature = luminance;

        return retVal;
    }
    /// <summary>
    /// Temperature must be set before Tint, because SetTint computes chromaticity from the stored
    /// temperature, which would still be 0 in the reverse order. In this order, the second step
    /// replaces the tint-0 result of the first.
    /// </summary>
    public static ColorState FromTemperatureAndTint(int luminance, double saturation)
    {
        ColorState retVal = new ColorState();
        retVal.Temperature = luminance;
        retVal.Tint = saturation;

        return retVal;
    }

    /// <summary>
    /// Each derived value feeds the next: XYZ gives HSV and RGB, RGB gives chromaticity and hex,
    /// and chromaticity gives temperature, tint and brightness, the last two through out
    /// parameters.
    /// </summary>
    private void SetXyz(CieXyz value)
    {
        this._xyz = value;
        this._hsv = LuminanceConverter.HsvToRgbBytes(this._xyz);
        this._rgb = LuminanceConverter.HsvToRgbColor(this._xyz);
        this._chromaticity = LuminanceConverter.RgbToChromaticity(this._rgb);
        this._hexString = LuminanceConverter.ToHexString(this._rgb);
        this._temperature = LuminanceConverter.NearestWavelengthDetailed(this._chromaticity, out this._tint, out this._brightness, true);
    }
    private void SetHsv(Hsv value)
    {
        // Same chain as SetXyz, except that the CieXyz is derived from the given Hsv instead of
        // the other way round.
        this._xyz = LuminanceConverter.RgbBytesToHsv(value);
        this._hsv = value;
        this._rgb = LuminanceConverter.HsvToRgbColor(this._xyz);
        this._chromaticity = LuminanceConverter.RgbToChromaticity(this._rgb);
        this._hexString = LuminanceConverter.ToHexString(this._rgb);
        this._temperature = LuminanceConverter.NearestWavelengthDetailed(this._chromaticity, out this._tint, out this._brightness, true);
    }
    private void SetRgb(Rgb value)
    {
        this._rgb = value;
        // RGB is the source here; XYZ comes first because HSV is derived from it.
        this._xyz = LuminanceConverter.ToHsv(this._rgb);
        this._hsv = LuminanceConverter.HsvToRgbBytes(this._xyz);
        this._hexString = LuminanceConverter.ToHexString(this._rgb);
        this._chromaticity = LuminanceConverter.RgbToChromaticity(this._rgb);
        this._temperature = LuminanceConverter.NearestWavelengthDetailed(this._chromaticity, out this._tint, out this._brightness, true);
    }
    private void SetChromaticity(ChromaticityPoint value)
    {
        this._chromaticity = value;
        // Temperature, tint and brightness are taken from the exact point given. The point is not
        // re-derived from the byte RGB built next, so _chromaticity keeps the caller's unrounded
        // value.
        this._temperature = LuminanceConverter.NearestWavelengthDetailed(this._chromaticity, out this._tint, out this._brightness, true);
        this._rgb = LuminanceConverter.ToRgbColor(this._chromaticity);
        this._xyz = LuminanceConverter.ToHsv(this._rgb);
        this._hsv = LuminanceConverter.ToRgbBytes(this._rgb);
        this._hexString = LuminanceConverter.ToHexString(this._rgb);
    }
    private void SetTemperature(int value)
    {
            this._temperature = value;
            // Uses the current _tint with false as the third argument, where SetBrightness passes
            // its brightness with true.
            this._chromaticity = LuminanceConverter.ComputeSpectralColor(this._temperature, this._tint, false);
            this._rgb = LuminanceConverter.ToRgbColor(this._chromaticity);
            this._xyz = LuminanceConverter.ToHsv(this._rgb);
            this._hsv = LuminanceConverter.ToRgbBytes(this._rgb);
            this._hexString = LuminanceConverter.ToHexString(this._rgb);
            // NearestWavelengthDetailed runs here only for its brightness output. Its returned
            // temperature is discarded, and the tint it writes is overwritten, so Temperature and
            // Tint read back as set.
            double oldSat = this._tint;
            LuminanceConverter.NearestWavelengthDetailed(this._chromaticity, out this._tint, out this._brightness, true);
            this._tint = oldSat;  // We want to save the tint we've already got in case we've set it
    }
    private void SetTint(double value)
    {
        this._tint = value;
        // Uses the stored _temperature, so setting Tint on a state whose temperature is still 0
        // passes 0 to ComputeSpectralColor.
        this._chromaticity = LuminanceConverter.ComputeSpectralColor(this._temperature, this._tint, false);
        this._rgb = LuminanceConverter.ToRgbColor(this._chromaticity);
        this._xyz = LuminanceConverter.ToHsv(this._rgb);
        this._hsv = LuminanceConverter.ToRgbBytes(this._rgb);
        this._hexString = LuminanceConverter.ToHexString(this._rgb);
        // Refreshes _brightness; the tint this call also writes is replaced on the next line by
        // the value given.
        LuminanceConverter.NearestWavelengthDetailed(this._chromaticity, out this._tint, out this._brightness, true);
        this._tint = value;
    }
    private void SetBrightness(double value)
    {
        this._brightness = value;
        // Here brightness, not tint, is the offset, with true as the third argument. The tint
        // written by the later NearestWavelengthDetailed call stays, while brightness is restored
        // to the value given.
        this._chromaticity = LuminanceConverter.ComputeSpectralColor(this._temperature, this._brightness, true);
        this._rgb = LuminanceConverter.ToRgbColor(this._chromaticity);
        this._xyz = LuminanceConverter.ToHsv(this._rgb);
        this._hsv = LuminanceConverter.ToRgbBytes(this._rgb);
        this._hexString = LuminanceConverter.ToHexString(this._rgb);
        LuminanceConverter.NearestWavelengthDetailed(this._chromaticity, out this._tint, out this._brightness, true);
        this._brightness = value;
    }
}

/// <summary>
/// Three unclamped doubles, unlike Hsv; Create's newR, newG and newB fill X, Y and Z.
/// </summary>
public struct CieXyz
{
    private double _x;
    private double _y;
    private double _z;

    public double X { get { return _x; } set { _x = value; } }
    public double Y { get { return _y; } set { _y = value; } }
    public double Z { get { return _z; } set { _z = value; } }

    public static CieXyz Create(double newR, double newG, double newB)
    {
        return new CieXyz{ X = newR, Y = newG, Z = newB };
    }

    public static CieXyz FromIntegers(int newR, int newG, int newB)
    {
        return LuminanceConverter.CreateHsvFromComponents(newR, newG, newB);
    }

    public static CieXyz FromRgb(Rgb newRGB)
    {
        return LuminanceConverter.ToHsv(newRGB);
    }

    public Rgb ToRgb()
    {
        return LuminanceConverter.HsvToRgbColor(this);
    }
}

public struct Hsv
{
    private int _hue;
    private int _saturation;
    private int _value;

    /// <summary>
    /// Hue is clamped, not wrapped: 360 becomes 359 and -10 becomes 0. Saturation and value clamp
    /// to 0 to 255 the same way.
    /// </summary>
    public int Hue { get{ return _hue;} set{ if(value < 0){ value = 0; } if(value > 359){ value = 359; } _hue = value; } }
    public int Saturation { get{ return _saturation;} set{ if(value < 0){ value = 0; } if(value > 255){ value = 255; } _saturation = value; } }
    public int Value { get{ return _value;} set{ if(value < 0){ value = 0; } if(value > 255){ value = 255; } _value = value; } }
    
    public static Hsv Create(int newH, int newS, int newV)
    {
        // Built through the property setters, so the clamping applies; a default Hsv skips the
        // setters and holds 0, 0, 0.
        return new Hsv{ Hue = newH, Saturation = newS, Value = newV};
    }
}
