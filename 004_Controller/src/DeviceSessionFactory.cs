public class DeviceSessionFactory
{
    // Use "local mode" connection to the Oblania controller inside the Node
    public static IDeviceController CreateSession(OblaniaClient.ConnectionMode mode, bool flag = true)
    {
        return new OblaniaClient(mode, flag, null);
    }

    // Use "local mode" connection to the Oblania controller inside the Node
    public static IDeviceController CreateDefaultSession()
    {
        // Same as CreateSession(Default, true).
        return new OblaniaClient(OblaniaClient.ConnectionMode.Default, true, null);
    }

    // Use "local mode" connection to the Oblania controller inside the Node
    public static IDeviceController CreateSessionWithFlag(bool flag)
    {
        return new OblaniaClient(OblaniaClient.ConnectionMode.Default, flag, null);
    }

    /// <summary>
    /// Delay 0 matches CreateIndexedLegacySession(0).
    /// </summary>
    public static IDeviceController CreateLegacySession()
    {            
        return new LegacyDeviceSession(0);
    }

    public static IDeviceController CreateIndexedLegacySession(int delay)
    {
        return new LegacyDeviceSession(delay);
    }
}
