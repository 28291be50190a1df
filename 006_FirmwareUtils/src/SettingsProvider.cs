using System;

// Singleton to manage plugin specific vars
public static class SettingsProvider
{
  private static System.Func<IBatchSource> _emacscallback;

  public static void SetFactory(System.Func<IBatchSource> emacscb)
  {
      _emacscallback = emacscb;
  }

  public static IBatchSource CreateSettings()
  {
    // A registered factory takes precedence; otherwise a new default object is built on every
    // call.
    if (_emacscallback != null)
      return _emacscallback();

    // return a local object by default
    return new DeviceDiscovery(null, true);
  }
}
