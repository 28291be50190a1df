/// <summary>
/// The device settings screen's maker of its option view models (LocationViewModelFactory is the program's one). The
/// method names don't match the types they return; each caller goes by the return type.
/// </summary>
public abstract class SettingOptionFactory {
  protected AppContext m_appContext;

  public abstract HubIpSettingsViewModel CreateDeviceList();

  public abstract ApiAuthenticationViewModel CreateLocationItems();

  public abstract EmergencyModeViewModel CreateSettings();

  public abstract RestoreStateViewModel CreateSchedule();

  public abstract LineVoltageViewModel CreateScenes();

  public abstract BroadcastAckViewModel CreateMap();
}
