/*
 * Keeps users in a SQLite table and their access and refresh tokens in platform secure storage,
 * keyed by the user's id as a string. One shared instance opens the connection and sets up secure
 * storage when it is built, and InitAsync must run before CurrentUser holds the stored active
 * user. Writes go through UpsertUser, which moves the tokens into secure storage and blanks them
 * on the row. Reads go through LoadUserCredentials, which puts them back. A one-slot semaphore
 * makes these methods take turns on the table.
 */
using com.oblania.API.DataTypes;
using Oblania.Types;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
    class Database
    {
        
        /// <summary>
        /// One slot, so only one database operation runs at a time. It is not reentrant, so code
        /// that holds it must not call another method here that waits on it.
        /// </summary>
        static SemaphoreSlim _dbSemaphore = new SemaphoreSlim(1,1);
        private static Database _instance = null;

        private SQLiteAsyncConnection _dbConn;
        private IPlatformUtilities _utils;

        private bool _initialized = false;
        private User _currentUser = null;

        public static Database Instance
        {
            get
            {
                // Created on first access; the constructor opens the connection and prepares
                // secure storage.
                if (_instance == null)
                {
                    _instance = new Database();
                }
                return _instance;
            }
        }

        public User CurrentUser
        {
            get { return _currentUser; }
        }




        /// <summary>
        /// Switching to a different user, or clearing to null, deletes the previous user's row and
        /// stored tokens. Setting an id whose row is already stored updates that row.
        /// </summary>
        public async Task SetCurrentUser(User user)
        {
            User oldUser = this.CurrentUser;

            // Example: with current id 5, a new id 7 removes row 5 and its tokens. A new id 5
            // keeps them, and the row is replaced below. Null removes row 5 and leaves no current
            // user.
            if (user == null || (oldUser != null && user._id != oldUser._id))
            {
                if (oldUser != null)
                {
                    await RemoveUserAsync(oldUser);
                }

            }

           
            if (user != null)
            {

                // InitAsync looks for this flag to pick the current user on the next start.
                user.active = true;
                await UpsertUser(user, new CancellationToken(), (u, t) => _dbConn.InsertOrReplaceAsync(u));
            }

            _currentUser = user;
        }

        private Database()
        {
            _dbConn = DependencyFactory.CreateSQLiteProvider().CreateConnection();
            _utils = DependencyFactory.CreatePlatformUtilities();
            _utils.setupSecureStorage();
        }

        public async Task InitAsync(CancellationToken token = new CancellationToken())
        {
            await _dbSemaphore.WaitAsync(token);
            try
            {
                // The flag is checked under the semaphore, so repeated or concurrent calls create
                // the table and load the active user only once.
                if (!_initialized)
                {
                    await _dbConn.CreateTableAsync<User>();

                    User activeUser = await _dbConn.Table<User>().Where(u => u.active == true).FirstOrDefaultAsync();
                    // Null when no row is active, or when the active user's tokens are missing
                    // from secure storage.
                    _currentUser = this.LoadUserCredentials(activeUser);
                    _initialized = true;
                }
            }
            finally
            {
                _dbSemaphore.Release();
            }
        }
        public SQLiteAsyncConnection Connection
        {
            get
            {
                return _dbConn;
            }
        }

        public async Task UpdateUserAsync(User user, CancellationToken token = new CancellationToken())
        {
            await UpsertUser(user, token, (u, t) => _dbConn.UpdateAsync(u));
        }
        public IEnumerable<User> GetAllUsers()
        {
            _dbSemaphore.Wait();
            try
            {
                // Waits synchronously on the async query, so the calling thread is held until it
                // finishes.
                var users = _dbConn.Table<User>().ToListAsync();
                users.Wait();
                foreach (var u in users.Result)
                {
                    LoadUserCredentials(u);
                }
                return users.Result;
            }
            finally
            {
                _dbSemaphore.Release();
            }
        }


        public async Task<User> GetUserAsync(int userId, CancellationToken token)
        {
            await _dbSemaphore.WaitAsync();
            try
            {

                User qResult = await _dbConn.Table<User>().Where(u => u._id == userId).FirstOrDefaultAsync();
                User user = qResult;
                LoadUserCredentials(user);
               
                return user;
            }
            finally
            {
                _dbSemaphore.Release();
            }
        }


        public async Task RemoveUserAsync(User user, CancellationToken token = new CancellationToken())
        {
            // Secure storage is cleared before the row is deleted, and outside the semaphore.
            _utils.clearSecureStorage(user._id.ToString());
            await RunOperationWithSemaphore(() => _dbConn.DeleteAsync(user));
        }


        public async Task AddUserAsync(User user, CancellationToken token = new CancellationToken())
        {
            await UpsertUser(user, token, (u, t) => _dbConn.InsertAsync(u));
        }

        /// <summary>
        /// Fills the tokens in place from secure storage. With no stored entry, the row is deleted
        /// and null is returned, so a stored user always has its tokens beside it.
        /// </summary>
        private User LoadUserCredentials(User user)
        {

            if (user != null)
            {
                Dictionary<string, string> credentials = _utils.getSecureStorage(user._id.ToString());
                if (credentials == null)
                {
                    _dbConn.DeleteAsync(user);
                    user = null;
                }
                else
                {
                    user.AccessToken = credentials[CredentialKeys.ACCESS_TOKEN_KEY];
                    user.RefreshToken = credentials[CredentialKeys.REFRESH_TOKEN_KEY];
                }
            }
            return user;
        }

        private async Task UpsertUser(User user, CancellationToken token, Func<User, CancellationToken, Task> operation )
        {

            // The tokens are saved to secure storage before the lock is taken. They are then
            // blanked, so the row the operation writes holds empty strings instead of tokens.
            Dictionary<string, string> credentialData = new Dictionary<string, string>();
            credentialData.Add(CredentialKeys.ACCESS_TOKEN_KEY, user.AccessToken);
            credentialData.Add(CredentialKeys.REFRESH_TOKEN_KEY, user.RefreshToken);
            _utils.setSecureStorage(user._id.ToString(), credentialData);
            user.AccessToken = user.RefreshToken = "";

            await _dbSemaphore.WaitAsync();
            try
            {
                await operation(user, token);
            }
            finally
            {
                // Restored in finally, so the caller's object keeps its tokens even if the
                // operation throws.
                user.AccessToken = credentialData[CredentialKeys.ACCESS_TOKEN_KEY];
                user.RefreshToken = credentialData[CredentialKeys.REFRESH_TOKEN_KEY];
                _dbSemaphore.Release();
            }
        }

        /// <summary>
        /// Runs an operation under the semaphore for callers that need no token handling.
        /// </summary>
        private async Task RunOperationWithSemaphore(Func<Task> operation)
        {
            await _dbSemaphore.WaitAsync();
            try
            {
                await operation();
            }
            finally
            {
                _dbSemaphore.Release();
            }

        }



    }
}
