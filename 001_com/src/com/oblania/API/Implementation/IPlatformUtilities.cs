using System.Collections.Generic;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// The platform's own services, which each platform registers through DependencyFactory.Resolver:
    /// secure storage of a user's tokens (keyed by the user id), a connectivity probe and its logs.
    /// The members are the ones the SDK's callers use (Database, User, UserManager, DeviceService, SyncClient).
    /// </summary>
    public interface IPlatformUtilities
    {
        void setupSecureStorage();

        /// <summary>The values stored under the key, or null when there are none.</summary>
        Dictionary<string, string> getSecureStorage(string key);

        void setSecureStorage(string key, Dictionary<string, string> values);

        void clearSecureStorage(string key);

        Task<bool> InternetAvailable();

        void WriteLine(string message, bool addBlankLine);

        void LogWithTimestamp(string message, bool addBlankLine);

        void LogToCrashTracking(string message, bool addBlankLine);

        void CrashLogUnhandledException(string message, bool addBlankLine);
    }
}
