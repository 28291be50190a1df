using Oblania.Data.Entities;

/// <summary>
/// The device settings screen's maker of its device rows (DeviceViewModelFactory is the program's one).
/// </summary>
public abstract class DeviceFactoryBase {
  protected AppContext m_appContext;

  public abstract LampItem CreateLamp(Lamp l);

  public abstract KeypadItem CreateKeypad(Keypad k);

  public abstract SatelliteItem CreateSatellite(Satellite s);

  public abstract SatelliteCloudItem2 CreateSatelliteCloud(SatelliteCloud s);
}
