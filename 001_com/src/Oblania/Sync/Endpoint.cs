namespace Oblania.Sync
{
    /// <summary>
    /// Picks which remote environment a sync service is bound to.
    /// </summary>
    public enum Endpoint
    {
        Test,
        Production
    }
}
