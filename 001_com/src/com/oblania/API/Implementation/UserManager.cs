using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using System.Runtime.CompilerServices;
using XLabs.Ioc;
using Oblania.Sync;
using Oblania.Types;
using com.oblania.API.Interfaces;
using com.oblania.API.Utilities;

namespace com.oblania.API.Implementation
{
	/// <summary>
	/// Signs users in to a cloud endpoint and keeps them in the local database together with their
	/// tokens and devices. Holds the current user and the active endpoint.
	/// </summary>
	public class UserManager : IUserManager
	{
		private Endpoint _endpoint;
		private IUser _currentUser;

		public string Endpoint
		{
			get { return _endpoint.ToString(); }
			set
			{
				// On a failed parse, Enum.TryParse leaves _endpoint at the enum's default value.
				// The current user's Endpoint changes only when parsing succeeds, and it gets the
				// caller's raw string, not the normalized enum name.
				if (Enum.TryParse<Endpoint>(value, true, out _endpoint) && _currentUser != null)
				{
					_currentUser.Endpoint = value;
				}
			}
		}

		public IUser CurrentUser { get { return _currentUser; } }

		/// <summary>
		/// Get a list of users in the database
		/// </summary>
		public IEnumerable<IUser> Users { get { return Database.Instance.GetAllUsers(); } }

		/// <summary>
		/// Get a list of users that should be synced with the cloud
		/// </summary>
		public IEnumerable<IUser> SyncedUsers { get { return Users.Where(user => user.IsSynced); } }

		/// <summary>
		/// Both the endpoint and the current user are taken from shared state at construction.
		/// </summary>
		public UserManager()
		{
			_endpoint = DependencyFactory.Endpoint;
			_currentUser = Database.Instance.CurrentUser;
		}

		/// <summary>
		/// This builds an in-memory user marked as synced. Nothing here writes it to the database.
		/// </summary>
		public UserManager(int id, string name, string email, string accessToken)
		{
			_endpoint = DependencyFactory.Endpoint;
			_currentUser = new User(
				_endpoint, id, name, email, true) { AccessToken = accessToken };
		}

		/// <summary>
		/// create a new user to access resources
		/// </summary>
		/// <param name="endpoint"></param>
		/// <param name="name"></param>
		/// <param name="email"></param>
		/// <param name="password"></param>
		/// <param name="token"></param>
		public async Task CreateNewUserAsync(string endpoint, string name, string email, string password, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			// parse the endpoint and create the web helper
			Endpoint newEndpoint;
			Enum.TryParse<Endpoint>(endpoint, true, out newEndpoint);
			var deviceHelper = new WebHelper(newEndpoint);

			// make the call to request a cloud account
			var newUserReply = await deviceHelper.WriteNewAccountRequestAsync(name, email, password, token);

			// if the request failed, throw an exception
			if (!newUserReply.success)
			{
				// The cloud's error text becomes the exception message, so callers can show it
				// directly.
				throw new ArgumentException(newUserReply.error);
			}
		}

		/// <summary>
		/// Synchronizes all user templates in the database to the cloud
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public async Task<bool> SyncUsers(CancellationToken token = default(CancellationToken))
		{
			// get a list of users to sync from the database
			foreach (var user in SyncedUsers)
			{
				token.ThrowIfCancellationRequested();
				// Syncing stops at the first user whose sync returns false. Users later in the
				// sequence are not attempted in that call.
				if (await user.SyncTemplatesAsync(token) == false)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Log in the user to the cloud and create a user object for local sync
		/// </summary>
		/// <param name="endpoint"></param>
		/// <param name="email"></param>
		/// <param name="password"></param>
		/// <param name="token"></param>
		/// <returns></returns>
		public async Task<IUser> LoginAsync(string endpoint, string email, string password, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			// parse the endpoint and create the web helper
			Endpoint newEndpoint;
			// An unrecognized endpoint string does not throw. The parse falls back to the enum's
			// default value, and the request goes there.
			Enum.TryParse<Endpoint>(endpoint, true, out newEndpoint);
			var deviceHelper = new WebHelper(newEndpoint);

            WriteAuthTokenReply authTokenReply = null;
			
            var platformUtilities = DependencyFactory.CreatePlatformUtilities();

			// do the actual login request
			try
			{
                authTokenReply = await deviceHelper.WriteAuthTokenRequestAsync(email, password, token);
			}
			catch (System.TimeoutException ex)
            {
                platformUtilities.LogToCrashTracking("WriteAuthTokenRequest exception: " + ex.Message, false);
				throw new System.TimeoutException("Failed to connect to the cloud");
			}
			catch (RestException ex)
			{
                platformUtilities.LogToCrashTracking("WriteAuthTokenRequest exception: " + ex.Message, false);
				throw new RestException("The cloud service is currently unavailable." + Environment.NewLine + "Please try to login again later");
			}
			catch(Exception ex)
			{
                // Any other exception is logged and swallowed. authTokenReply then stays null, so
                // the caller gets a UserCreationException below instead.
                platformUtilities.LogToCrashTracking("WriteAuthTokenRequest exception: " + ex.Message, false);
			}
			// if the login was successful, add or update the user to the database

			if (authTokenReply == null)
			{
				throw new UserCreationException("Failed to login to the Oblania Cloud");
			}

			// A reply without an access token counts as a service outage, not bad credentials,
			// because nothing usable came back.
			if (authTokenReply.access_token == null)
			{
				throw new RestException("The cloud service is currently unavailable." + Environment.NewLine + "Please try to login again later");
			}
            Tuple<WebHelper.UserInfo, List<WebHelper.DeviceInfo>> Data = null;

            List<WebHelper.DeviceInfo> devices = null;
            try
            {
                // request the users information
                Data = await deviceHelper.PopulateUserAsync(authTokenReply.access_token, token);
				// Item2 holds the device list that is stored on the user below.
				devices = Data.Item2;
			}
			catch(Exception ex)
			{
                platformUtilities.LogToCrashTracking("WriteAuthTokenRequest exception: " + ex.Message, false);
				// bad result, this is likely a temporary outage, stop the login completely
				throw new WebException("The cloud service is experiencing a temporary outage. Wait a bit and try to login again. They are eager to get the service back online and are usually on the case. Reason: " + ex.Message);
			}

			// check to see if the user already exists
			User user = (User)await Database.Instance.GetUserAsync(Data.Item1.Id, token);

			// This stays false when the user already exists locally.
			bool shouldAdd = false;

			// if the user doesn't exist, then create one
			if (user == null)
			{
				shouldAdd = true;
				user = new User(
					newEndpoint,
					Data.Item1.Id,
					Data.Item1.Url,
					Data.Item1.Email,
					true);
			}

			// update all information with the new token and endpoint
            user.Endpoint = endpoint;
            user.AccessToken = authTokenReply.access_token;
            user.RefreshToken = authTokenReply.refresh_token;
			user.Name = Data.Item1.Email;
			user.Uri = Data.Item1.Url;
			user.IsSynced = true;
			user.Devices = devices;

            DateTime expires = new DateTime();
            // ExpiresIn is assigned only when created_at parses. Otherwise an existing user keeps
            // its previous value.
            if (DateTime.TryParse(authTokenReply.created_at, out expires))
            {
                user.ExpiresIn = expires;
            }

			// shouldAdd records whether the lookup missed. New users are inserted and existing
			// ones are updated in place, so each id keeps one row.
			if(shouldAdd)
				await Database.Instance.AddUserAsync(user, token);
			else 
				await Database.Instance.UpdateUserAsync(user, token);

			// set this as the current user
			await Database.Instance.SetCurrentUser(user);
			_currentUser = user;

			return user;
		}

		/// <summary>
		/// log out current user, and restore to default user account
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		public async Task LogoutAsync(CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			// The database is cleared before the field, so a failure here leaves both still
			// pointing at the old user.
			await Database.Instance.SetCurrentUser(null);

			_currentUser = null;
		}

		/// <summary>
		/// remove the user from the local database
		/// </summary>
		/// <param name="user"></param>
		/// <param name="token"></param>
		/// <returns></returns>
		public async Task RemoveUserAsync(IUser user, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			// remove the user from the database
			await Database.Instance.RemoveUserAsync(user as User, token);
		}

		/// <summary>
		/// select the user to use that has a cloud connection
		/// </summary>
		/// <param name="user"></param>
		/// <param name="token"></param>
		/// <returns></returns>
		public async Task EnableUserSync(IUser user, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			// enable sync for this user.
			user.IsSynced = true;

			// update the user in the database
			await Database.Instance.UpdateUserAsync(user as User, token);
		}

		/// <summary>
		/// unselect the user so that he is not synced with the cloud
		/// </summary>
		/// <param name="user"></param>
		/// <param name="token"></param>
		/// <returns></returns>
		public async Task DisableUserSync(IUser user, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			// disable sync for this user.
			user.IsSynced = false;

			// update the user in the database
			await Database.Instance.UpdateUserAsync(user as User, token);
		}

		/// <summary>
		/// Validate that an account exists for an email
		/// </summary>
		/// <param name="endpoint"></param>
		/// <param name="email"></param>
		/// <param name="token"></param>
		/// <returns></returns>
		public async Task ValidateEmailAsync(string endpoint, string email, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();

			// parse the endpoint and create the web helper
			Endpoint newEndpoint;
			Enum.TryParse<Endpoint>(endpoint, true, out newEndpoint);
			var deviceHelper = new WebHelper(newEndpoint);

			// send the email validation request to the endpoint
			await deviceHelper.WriteValidateEmailRequestAsync(email, token);
		}
	}
}
