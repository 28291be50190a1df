using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Utils;
using Newtonsoft.Json;
using RestSharp;
using System.Linq;

namespace Oblania.Sync
{
    /// <summary>
    /// Account calls: registration, OAuth sign-in and refresh, sync reporting and the current
    /// profile.
    /// </summary>
    public class AuthClient : BaseApiClient
    {
        public AuthClient(Endpoint endpoint) : base(endpoint)
        {
        }

        /// <summary>
        /// Create a user using the Web API
        /// </summary>
        /// <param name="name">the user's name</param>
        /// <param name="email">new user's email</param>
        /// <param name="password">the password of the new user</param>
        /// <returns>request result for the creation of the user</returns>
        public ApiResult Register(string name, string email, string password)
        {
            RestRequest request = UserAgent.CreateRequest(RestSharp.Method.POST, "users");
            // Marks the body as JSON; the name, email and password parameters are otherwise added
            // exactly as in the other requests.
            request.RequestFormat = DataFormat.Json;
            request.AddParameter("name", name);
            request.AddParameter("email", email);
            request.AddParameter("password", password);
            // Registration sends only the public key; the token calls below also send the secret.
            request.AddParameter("client_id", PublicKey);
            return ExecuteAndDeserialize(request);
        }

        /// <summary>
        /// Logs in the user to the Web API
        /// </summary>
        /// <param name="email">entered email</param>
        /// <param name="password">entered password</param>
        /// <returns>user login result</returns>
        public AuthToken SignIn(string email, string password)
        {
            RestRequest request = UserAgent.CreateRawRequest(RestSharp.Method.POST, "oauth/token");
            request.AddParameter("username", email);
            request.AddParameter("password", password);
            // Resource-owner password grant: the user's credentials are exchanged directly for an
            // access and refresh token.
            request.AddParameter("grant_type", "password");
            request.AddParameter("client_id", PublicKey);
            request.AddParameter("client_secret", SecretKey);
            return ExecuteDeserialized<AuthToken>(request);
        }

        /// <summary>
        /// Use this one if you want to log in as admin
        /// </summary>
        /// <param name="email">The user's email</param>
        /// <param name="password">The user's password</param>
        /// <param name="admin">Log in as admin or not</param>
        /// <returns></returns>
        public AuthToken SignInWithScope(string email, string password, bool admin, string scope)
        {
            RestRequest request = UserAgent.CreateRawRequest(RestSharp.Method.POST, "oauth/token");
            request.AddParameter("username", email);
            request.AddParameter("password", password);
            request.AddParameter("grant_type", "password");
            request.AddParameter("client_id", PublicKey);
            request.AddParameter("client_secret", SecretKey);
            // The scope is added only when admin is true and scope is exactly "admin_user"; any
            // other value signs in with no scope, like SignIn.
            if (admin)
            {
                switch (scope)
                {
                    case "admin_user":
                        request.AddParameter("scope", "admin_user");
                        break;
                }
            }
            return ExecuteDeserialized<AuthToken>(request);
        }

        /// <summary>
        /// Refreshes the user's current OAuth token
        /// </summary>
        /// <param name="refreshToken">The user's refresh token from when the user logged in</param>
        /// <returns>Request result with the new user data</returns>
        public AuthToken RefreshToken(string refreshToken)
        {
            RestRequest request = UserAgent.CreateRawRequest(RestSharp.Method.POST, "oauth/token");
            request.AddParameter("refresh_token", refreshToken);
            // A refresh grant needs no username or password, only the stored refresh token and the
            // client keys.
            request.AddParameter("grant_type", "refresh_token");
            request.AddParameter("client_id", PublicKey);
            request.AddParameter("client_secret", SecretKey);
            return ExecuteDeserialized<AuthToken>(request);
        }

        public ApiResult SyncUserInfo(User user)
        {
            // send the last sync time to the web api
            RestRequest request = UserAgent.CreateTokenRequest(RestSharp.Method.POST, "users/syncinfo", user.AccessToken);
            // Formatted with HH and without a zone, so the server receives the local clock time as
            // stored in LastSync.
            request.AddParameter("last_sync", user.LastSync.ToString("yyyy-MM-dd HH:mm:ss"));
            if (user.CurrentWindowsAppVersion != null)
            {
                request.AddParameter("current_windows_version", user.CurrentWindowsAppVersion);
            }
            else
            {
                // A missing app version is reported as "local" so the field is always present.
                request.AddParameter("current_windows_version", "local");
            }
            return ExecuteAndDeserialize(request);
        }

        public ApiResponse<UserProfile> GetCurrentUser(User user)
        {

            RestRequest request =  UserAgent.CreateTokenRequest(RestSharp.Method.GET, "users/me", user.AccessToken);
            return ExecuteDeserialized<ApiResponse<UserProfile>>(request);
        }
        /// <summary>
        /// Profile fields returned by "users/me"; Id is numeric, unlike the Guid ids of synced
        /// items.
        /// </summary>
        public class UserProfile
        {
            private string _name;
            private string _email;
            private int _id;

            [JsonProperty("name")]
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            [JsonProperty("email")]
            public string Email
            {
                get { return _email; }
                set { _email = value; }
            }

            [JsonProperty("id")]
            public int Id
            {
                get { return _id; }
                set { _id = value; }
            }
        }

    }
}
