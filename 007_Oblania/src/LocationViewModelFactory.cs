/*
 * Keeps the device collection, commands, location, messenger, persistence service and AppContext
 * from its constructor and hands subsets of them to a fresh view model on each Create call. The
 * returned types do not follow the method names: for example, CreateMap returns a
 * BroadcastAckViewModel and CreateScenes a LineVoltageViewModel. Nothing is cached, so two calls
 * yield two separate view models.
 */
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;

public class LocationViewModelFactory : SettingOptionFactory {
  private DeviceCollection m_devices;
  private IInstallationDetailCommands m_commands;
  private Location m_loc;
  private IMessenger m_messenger;
  private IPersistenceService m_persistence;

  public LocationViewModelFactory(DeviceCollection devices, IInstallationDetailCommands commands, Location l, AppContext context, IMessenger msg, IPersistenceService persistence) {
    m_devices = devices;
    m_commands = commands;
    m_loc = l;
    m_appContext = context;
    m_messenger = msg;
    m_persistence = persistence;
  }

  /// <summary>
  /// One of only two products given the persistence service; it is also one of two given the
  /// AppContext.
  /// </summary>
  public override HubIpSettingsViewModel CreateDeviceList() {
    return new HubIpSettingsViewModel(m_appContext, m_devices, m_loc, m_messenger, m_persistence);
  }

  public override ApiAuthenticationViewModel CreateLocationItems() {
    // The argument order differs from its siblings: commands comes before devices here.
    return new ApiAuthenticationViewModel(m_commands, m_devices, m_loc, m_messenger, m_persistence);
  }

  public override EmergencyModeViewModel CreateSettings() {
    // This one and the next two products receive the same four arguments, with no AppContext or
    // persistence.
    return new EmergencyModeViewModel(m_devices, m_commands, m_loc, m_messenger);
  }

  public override RestoreStateViewModel CreateSchedule() {
    return new RestoreStateViewModel(m_devices, m_commands, m_loc, m_messenger);
  }

  public override LineVoltageViewModel CreateScenes() {
    return new LineVoltageViewModel(m_devices, m_commands, m_loc, m_messenger);
  }

  public override BroadcastAckViewModel CreateMap() {
    // Receives the AppContext but not the persistence service.
    return new BroadcastAckViewModel(m_devices, m_commands, m_loc, m_appContext, m_messenger);
  }
}
