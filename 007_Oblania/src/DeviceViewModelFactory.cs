/*
 * Builds one item view model per device kind, giving each the canUpdate function and AppContext
 * captured by the constructor.
 */
using System;
using System.Collections.Generic;
using Oblania.Data.Entities;

/// <summary>
/// Creates the item view models for the devices of a location.
/// </summary>
public class DeviceViewModelFactory : DeviceFactoryBase {

  /// <summary>
  /// Maps a device to a sequence of strings; this factory never calls it and only passes it
  /// unchanged to every item it creates.
  /// </summary>
  private Func<Device, IEnumerable<string>> m_canUpdate;
  /// <summary>
  /// m_appContext is not declared here, so it is the inherited field that every Create method
  /// reads.
  /// </summary>
  public DeviceViewModelFactory(AppContext context, Func<Device, IEnumerable<string>> canUpdate) {
    m_appContext = context;
    m_canUpdate = canUpdate;
  }

  public override LampItem CreateLamp(Lamp l) { return new LampItem(l, m_canUpdate, m_appContext); }
  public override KeypadItem CreateKeypad(Keypad k) { return new KeypadItem(k, m_canUpdate, m_appContext); }
  public override SatelliteItem CreateSatellite(Satellite s) { return new SatelliteItem(s, m_canUpdate, m_appContext); }
  public override SatelliteCloudItem2 CreateSatelliteCloud(SatelliteCloud s) { return new SatelliteCloudItem2(s, m_canUpdate, m_appContext); }
}
