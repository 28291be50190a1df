namespace Oblania.Data
{
    /// <summary>
    /// How the data layer reports exceptions. The program's settings set these at start.
    /// </summary>
    public static class LogSettings
    {
        /// <summary>
        /// When set, PersistenceService mails an exception report besides writing exceptions.log.
        /// Off unless the program turns it on.
        /// </summary>
        public static bool ExceptionEmail { get; set; }
    }
}
