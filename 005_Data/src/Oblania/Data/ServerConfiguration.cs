namespace Oblania.Data
{
    /// <summary>Reads the Design Studio version an installation was saved with.</summary>
    public static class ServerConfiguration
    {
        /// <summary>Parses "x.y.z[-build]"; null or empty gives the default version.</summary>
        public static FirmwareVersion ParseDSVersion(string version)
        {
            return version.ParseVersion();
        }
    }
}
