/// <summary>
/// Addresses of the test-bench devices that 006's tools talk to.
/// </summary>
public static class FwUtils
{
    /// <summary>
    /// The rack controller's JSON API, which takes its configuration, and with ?p=(pallet index)
    /// a pallet's power state, at the root of the host's web server.
    /// </summary>
    public static string GetControllerJsonURL(string host)
    {
        return "http://" + host + "/";
    }
}
