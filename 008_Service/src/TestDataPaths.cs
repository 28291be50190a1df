/// <summary>
/// Holds the folder and file names used to locate test data; the fields are static and writable.
/// </summary>
public static class TestDataPaths {
    public static string TestDataFolder = @"P:\Common\Control System\SystemsTest\OblaniaServiceTestData";
    public static string InstallationFileName = "installation.dat";
    public static string MessageListFileName = "MessageList.dat";
}
