using System.Windows;
using Oblania.Data.Entities;

/// <summary>
/// The colour a lamp check shows (LightingService2.CheckStatusAsync): the CIE 1931 x, y point the
/// checked lamp is set to. Default is the white point new content starts from.
/// </summary>
public class ColorSettings
{
    public static readonly ColorSettings Default = new ColorSettings(new ChromaticityPoint(DefaultContent.DefaultWhite.X, DefaultContent.DefaultWhite.Y));

    public ColorSettings(ChromaticityPoint defaultColor)
    {
        DefaultColor = defaultColor;
    }

    public ChromaticityPoint DefaultColor { get; }

    /// <summary>
    /// The default white point (a device's configuration light state).
    /// </summary>
    public static ColorSettings PointDefaults { get { return Default; } }

    public ChromaticityPoint SpatialCoordinates { get { return DefaultColor; } }

    /// <summary>
    /// The white point as the colour a provisioned device starts in, the one devices
    /// found by route discovery are set to, and a lamp's known state before its triac mode changes.
    /// </summary>
    public static ColorSettings ProvisionDefaults { get { return Default; } }

    public static ColorSettings RouteDefaults { get { return Default; } }

    public static ColorSettings TriacDefaults { get { return Default; } }

    public ChromaticityPoint Origin { get { return DefaultColor; } }

    public Point OriginPoint { get { return new Point(DefaultColor.X, DefaultColor.Y); } }
}

/// <summary>
/// The colour points lamp control starts from: White is the white point new content starts from.
/// </summary>
public static class ColorDefaults
{
    public static readonly Point White = new Point(DefaultContent.DefaultWhite.X, DefaultContent.DefaultWhite.Y);
}
