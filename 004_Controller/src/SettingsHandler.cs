public partial class SettingsHandler : ResponseHandler {

    public RecordData2 Record { get; private set; }

    /// <summary>
    /// Record and Settings both start as new instances, so neither is null before the first
    /// response. Only Record is replaced when a reply is handled.
    /// </summary>
    public SettingsHandler() {
        Record = new RecordData2();
        Settings = new SettingsReply();
    }

    internal override void HandleResponse(ResponseHeader header, RecordData2 response) {
        Record = response;
        UpdateStatus(SuccessStatus);
    }
}
