using Oblania.Data.Entities;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// A switch dimmer's publish (PublishingExtensions.CreateDimmerMessages): its port's triac settings on
/// its device (a keypad's or a distributed controller's dimmer), as 010's distributed controller
/// configuration (SetDistributedControllerConfig, the triac case): the phase mode (detected), the
/// curve's id (the dimmer's curve) and spline (its 24 knots and 21 coefficients), the brightness, the
/// high and low trims over 0-65535, then the same as the factory's (full brightness, no trims, the
/// default Oblania curve).
/// </summary>
public static class DimmerCurveBuilder
{
    public static CommandPublisher BuildCurves(Dimmer dimmer)
    {
        SplineDimCurve curve = dimmer.GetSplineDimCurve();
        SplineDimCurve factoryCurve = new Dimmer { DimCurve = DimCurveType.Oblania }.GetSplineDimCurve();
        var settings = new TriacConfig(EnumCodec.TTriacPhaseMode.kTriacConfig_phaseModeAutomatic, (ushort)dimmer.DimCurve,
            new WideLookupPair(curve.X, curve.Y), new ShortId(ushort.MaxValue), new ShortId(ushort.MaxValue),
            ToLevel(dimmer.HighTrim), ToLevel(dimmer.LowTrim), ushort.MaxValue, 0, new WideLookupPair(factoryCurve.X, factoryCurve.Y));
        var config = new ControllerConfig(EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_TriacConfig_ver1,
            new TriacChannelConfig(dimmer.PortNumber, settings));

        var publisher = new CommandPublisher();
        publisher.Queue(dimmer.Device, DeviceExtensions.DimmerControlTarget(dimmer).Command(Opcode.kOpcodeType_SetDistributedControllerConfig, new ReferenceRecord(config)));
        return publisher;
    }

    /// <summary>
    /// A trim in percent (0 to 100) over the 16-bit range: 50 gives 32767.
    /// </summary>
    private static ushort ToLevel(uint percent)
    {
        return (ushort)(percent * ushort.MaxValue / 100);
    }
}
