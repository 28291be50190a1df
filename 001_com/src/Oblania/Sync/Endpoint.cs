namespace Oblania.Sync
{
    /// <summary>
    /// Picks which remote environment a sync service is bound to.
    /// </summary>
    public enum Endpoint
    {
        Test,
        Production,
        // The environments the sync and hub-cloud clients name (009, 014) and the full remote
        // notification feed (WebSocketNotificationHelper).
        Staging,
        Development,
        Full,
        Public,
        Dev,
        Local
    }
}
