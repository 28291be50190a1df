using Oblania.Data.Entities;

/// <summary>
/// Where the screens get the dimming curve a light content stands for (the lighting screen's, made when the location
/// has none yet; DefaultDimmingCurveProvider's, none). The time trigger editor calls it to keep the curve of the
/// dimming curve content its scene state holds.
/// </summary>
public interface DimmingCurveManager
{
    DimmingCurve GetDimmingCurve(LightContent content);
}
