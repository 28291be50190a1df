/*
 * Hands out IItemSource instances from the delegate given to SetFactory, or, when none is set, a
 * DeviceScanner with default settings.
 */
using System;

public static class ScannerFactory
{
    private static Func<IItemSource> factory;

    public static void SetFactory(Func<IItemSource> newFactory)
    {
        factory = newFactory;
    }

    public static IItemSource CreateScanner()
    {
        if (factory != null)
        {
            return factory.Invoke();
        }
        return new DeviceScanner();
    }
}
