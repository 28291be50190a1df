namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    /// <summary>
    /// Marks the analog port's voltage slider view model (VoltageSliderView's data context, VoltageSliderViewModel);
    /// it has no members.
    /// </summary>
    public interface IVoltageSlider
    {
    }
}
