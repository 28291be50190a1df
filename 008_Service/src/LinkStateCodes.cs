/// <summary>
/// Status codes of a hub connection (N4StatusCode) and the link states reported for keypads
/// (LinkStateValue), as the hub registry and the publisher use them.
/// </summary>
public static class LinkStateCodes
{
    public enum N4StatusCode
    {
        None,
        Ok,
        SUCCESS = Ok,
        NotApplicable,
        NotDiscovered,
        PingFailed,
        ConnectFailed,
        CONNECTION_ERROR = ConnectFailed,
        ParamsFailed,
        UNAUTHORIZED = ParamsFailed,
        Unknown,
        COMM_FAILURE = Unknown
    }

    public enum LinkStateValue
    {
        Unlinked,
        Master,
        Linked,
        LinkPending
    }
}
