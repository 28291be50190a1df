using System.Linq;
using Oblania.Data.Entities;

/// <summary>
/// A lamp state as the service layer builds it (DeviceExtensions, LightingService2, the
/// provisioner; not 010's LampStateCommand, the
/// network-addressed record): chromaticity, intensity, white spectrum and power, the parts of 010's
/// LightSettings.
/// </summary>
public class ServiceLampState
{
    public ServiceLampState()
    {
    }

    public ServiceLampState(Coordinates chromaticity, Brightness intensity, ShortValue whiteSpectrum, PowerStateRecord power)
    {
        stateChromaticity = chromaticity;
        stateIntensity = intensity;
        stateWhiteSpectrum = whiteSpectrum;
        statePowerState = power;
    }

    public Coordinates stateChromaticity { get; set; }
    public Brightness stateIntensity { get; set; }
    public ShortValue stateWhiteSpectrum { get; set; }
    public PowerStateRecord statePowerState { get; set; }

    public Brightness Intensity { get { return stateIntensity; } set { stateIntensity = value; } }

    public PowerStateRecord IsOn { get { return statePowerState; } set { statePowerState = value; } }

    /// <summary>
    /// The state as 010's lamp state block (LampStateRequest's CodecBlock, laid out as LightSettings): the
    /// chromaticity's x and y as its range, the brightness, the white level and the power; a part left unset
    /// is sent as its zero state.
    /// </summary>
    public CodecBlock ToCodecBlock()
    {
        return new CodecBlock(stateChromaticity == null ? new Range() : new Range(stateChromaticity.X, stateChromaticity.Y),
            new ShortId(stateIntensity == null ? (ushort)0 : stateIntensity.Level),
            new Counter(stateWhiteSpectrum == null ? (ushort)0 : stateWhiteSpectrum.Value),
            new PowerStatus(statePowerState == null ? EnumCodec.PowerState.kPowerStateType_PowerOff : statePowerState.State));
    }
}

/// <summary>
/// An emitter's channel settings (DeviceExtensions.ToCurveSettings): its dimming curve ids and
/// curves, or the plain light state of an emitter without curve content. Emitters whose settings
/// match share a channel (EmitterGroupPlanner).
/// </summary>
public class CurveSettings
{
    public CurveSettings(ushort dimId, ushort dtwId, ushort curveId, CurveDefinition curve)
    {
        DimId = dimId;
        DtwId = dtwId;
        CurveId = curveId;
        Curve = curve;
    }

    public CurveSettings(ServiceLampState state)
    {
        State = state;
    }

    public ushort DimId { get; private set; }
    public ushort DtwId { get; private set; }
    public ushort CurveId { get; private set; }
    public CurveDefinition Curve { get; private set; }
    public ServiceLampState State { get; private set; }

    public bool Matches(CurveSettings other)
    {
        if (other == null || DimId != other.DimId || DtwId != other.DtwId || CurveId != other.CurveId)
            return false;
        if (State != null || other.State != null)
            return State != null && other.State != null
                && State.ToCodecBlock().ToBytes().SequenceEqual(other.State.ToCodecBlock().ToBytes());
        return Curve.Matches(other.Curve);
    }
}

/// <summary>
/// The curves of a curve content (dim-to-warm and dimming) with its default white spectrum and intensity.
/// </summary>
public class CurveDefinition
{
    public CurveDefinition(DimDtwChan dtwCurve, DimCurveChan dimCurve, ShortValue whiteSpectrum, Brightness intensity)
    {
        DtwCurve = dtwCurve;
        DimCurve = dimCurve;
        WhiteSpectrum = whiteSpectrum;
        Intensity = intensity;
    }

    public DimDtwChan DtwCurve { get; private set; }
    public DimCurveChan DimCurve { get; private set; }
    public ShortValue WhiteSpectrum { get; private set; }
    public Brightness Intensity { get; private set; }

    public bool Matches(CurveDefinition other)
    {
        return other != null && WhiteSpectrum.Value == other.WhiteSpectrum.Value && Intensity.Level == other.Intensity.Level
            && DtwCurve.dtwCurveCool.SequenceEqual(other.DtwCurve.dtwCurveCool) && DtwCurve.dtwCurveWarm.SequenceEqual(other.DtwCurve.dtwCurveWarm)
            && DtwCurve.dtwStart.SequenceEqual(other.DtwCurve.dtwStart) && DimCurve.dimmingCurve.SequenceEqual(other.DimCurve.dimmingCurve)
            && DimCurve.fixedValues.SequenceEqual(other.DimCurve.fixedValues);
    }
}
