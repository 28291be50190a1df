using System;

// Singleton to manage plugin specific vars
public static class SettingsProvider
{
  private static System.Func<IBatchSource> _factory;

  public static void SetFactory(System.Func<IBatchSource> newFactory)
  {
      _factory = newFactory;
  }

  public static IBatchSource CreateSettings()
  {
    // A registered factory takes precedence; otherwise a new default object is built on every
    // call.
    if (_factory != null)
      return _factory();

    // return a local object by default
    return new DeviceDiscovery(null, true);
  }
}
