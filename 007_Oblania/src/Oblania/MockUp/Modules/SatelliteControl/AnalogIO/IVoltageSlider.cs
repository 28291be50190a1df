namespace Oblania.MockUp.Modules.SatelliteControl.AnalogIO
{
    /// <summary>
    /// Marks the analog port's voltage slider view model (VoltageSliderView's data context); the callers name it
    /// only in VoltageSliderViewModel's base list.
    /// </summary>
    public interface IVoltageSlider
    {
    }
}
