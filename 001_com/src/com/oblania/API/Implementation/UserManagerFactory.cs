using System;
using System.Threading.Tasks;
using System.Threading;

using com.oblania.API.Utilities;
using com.oblania.API.Logging;



namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Factory for UserManager.
    /// 
    /// Note that the only way to initialize a UserManager is via this factory.  This prevents us from getting a UserManager 
    /// while a database update is in progress, which could result in a database file access error since there are open SQLite 
    /// connections.
    /// </summary>
    public class UserManagerFactory : IUserManagerFactory
    {
        #region Singleton

        /// <summary>
        /// Each access returns a new factory rather than a shared instance.
        /// </summary>
        public static IUserManagerFactory Instance
        {
            get
            {
                return new UserManagerFactory();
            }
        }

        #endregion Singleton


        #region Public Methods

        /// <summary>
        /// The database must finish initialising before a UserManager exists, so no manager holds
        /// SQLite connections during a database update.
        /// </summary>
        public async Task<IUserManager> Init(CancellationToken token)
        {
            try
            {
                await Database.Instance.InitAsync(token);
            }
            catch (Exception e1)
            {
                // The failure is logged and also reported through the platform utilities before
                // being rethrown unchanged, so callers still see the original exception.
                var excMsg = "UserManagerFactory.Init: exception during XLabs Database.InitAsync:" + e1.Message;
                var logger = DependencyFactory.CreateLogger();
                logger.Error(excMsg);
                var utilities = DependencyFactory.CreatePlatformUtilities();
                utilities.SendMessageToMissionControl(excMsg, false);
                
                throw;
            }
            return new UserManager();
        }

        /// <summary>
        /// This overload skips database initialisation and ignores the token; it runs synchronously
        /// despite being async.
        /// </summary>
        public async Task<IUserManager> Init(
            int userId, 
            string userName, 
            string userEmail, 
            string userAccessToken, 
            CancellationToken token = default(CancellationToken))
        {
            return new UserManager(userId, userName, userEmail, userAccessToken);
        }
        #endregion Public Methods
    }
}
