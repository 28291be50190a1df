using System;

namespace Oblania.Data.Entities
{
    /// <summary>
    /// Dimming-curve channel read from a curve content: 12 curve words and 9 fixed values.
    /// </summary>
    public class DimCurveChan
    {
        public ushort[] dimmingCurve = new ushort[12];
        public ushort[] fixedValues = new ushort[9];
    }

    /// <summary>
    /// Dim-to-warm channel read from a curve content: 11 cool words, 8 warm words and 8 start values.
    /// </summary>
    public class DimDtwChan
    {
        public ushort[] dtwCurveCool = new ushort[11];
        public ushort[] dtwCurveWarm = new ushort[8];
        public ushort[] dtwStart = new ushort[8];
    }

    /// <summary>
    /// The dimming curve of a light content, as sent to an emitter.
    /// </summary>
    public class CCTDefinition
    {
        public CCTDefinition(DimCurveChan curve)
        {
            Curve = curve;
        }

        public DimCurveChan Curve { get; private set; }
    }

    /// <summary>
    /// The dim-to-warm curve of a light content, as sent to an emitter.
    /// </summary>
    public class DtwDefinition
    {
        public DtwDefinition(DimDtwChan curve)
        {
            Curve = curve;
        }

        public DimDtwChan Curve { get; private set; }
    }

    /// <summary>
    /// A dimmer's curve as spline breakpoints: X are the input levels and Y the output levels.
    /// </summary>
    public class SplineDimCurve
    {
        public SplineDimCurve(ushort[] x, ushort[] y)
        {
            X = x;
            Y = y;
        }

        public ushort[] X { get; private set; }

        public ushort[] Y { get; private set; }
    }

    /// <summary>
    /// A time of day to the minute, as the astro clamp of a time trigger carries it.
    /// </summary>
    public struct MinutesOfDay
    {
        public MinutesOfDay(byte hour, byte minute)
        {
            Hour = hour;
            Minute = minute;
        }

        public byte Hour { get; private set; }

        public byte Minute { get; private set; }

        /// <summary>Minutes since midnight.</summary>
        public ushort TotalMinutes
        {
            get { return (ushort)(Hour * 60 + Minute); }
        }
    }

    /// <summary>
    /// The earliest and latest times a sunrise and a sunset trigger may run.
    /// </summary>
    public class AstroClampData
    {
        public AstroClampData(MinutesOfDay sunriseClampMin, MinutesOfDay sunriseClampMax, MinutesOfDay sunsetClampMin, MinutesOfDay sunsetClampMax)
        {
            SunriseClampMin = sunriseClampMin;
            SunriseClampMax = sunriseClampMax;
            SunsetClampMin = sunsetClampMin;
            SunsetClampMax = sunsetClampMax;
        }

        public MinutesOfDay SunriseClampMin { get; set; }

        public MinutesOfDay SunriseClampMax { get; set; }

        public MinutesOfDay SunsetClampMin { get; set; }

        public MinutesOfDay SunsetClampMax { get; set; }
    }

    /// <summary>
    /// The ZigBee parameters of a network as a hub reports them.
    /// </summary>
    public class MqttPacketNetworkParameter
    {
        public byte ChannelRaw { get; set; }

        public byte[] NetworkKeyRaw { get; set; }

        public ushort PanIdRaw { get; set; }

        public byte[] TrustCenterRaw { get; set; }

        public byte[] ExtendedPanIdRaw { get; set; }
    }

    /// <summary>
    /// Hex text of raw bytes, as networks store their keys and addresses.
    /// </summary>
    public static class HexString
    {
        public static string ToString(byte[] bytes)
        {
            if (bytes == null)
            {
                return String.Empty;
            }

            return BitConverter.ToString(bytes).Replace("-", String.Empty);
        }
    }

    /// <summary>
    /// What a cloud hub was provisioned from (the discovery record of the hub).
    /// </summary>
    public class ProvisioningObject
    {
    }
}
