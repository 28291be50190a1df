using Oblania.Data.Entities;

/// <summary>
/// A dimming curve manager that never supplies a curve.
/// </summary>
public class DefaultDimmingCurveProvider : DimmingCurveManager
{
    /// <summary>
    /// Gets the dimming curve for the specified light content.
    /// </summary>
    /// <param name="content">The light content.</param>
    /// <returns>Always null.</returns>
    public DimmingCurve GetDimmingCurve(LightContent content)
    {
        // Callers receive no curve for any content, so they must handle a null result rather than
        // assume one exists.
        return null;
    }
}
