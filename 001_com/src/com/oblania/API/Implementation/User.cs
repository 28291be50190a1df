using com.oblania.API.Implementation.Entities;
using com.oblania.API.Interfaces;
using com.oblania.API.Interfaces.Entities;
using Oblania.Sync;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Model a Oblania User Model.
    /// </summary>
    /// <seealso cref="com.oblania.API.Interfaces.Entities.IUser" />
    public class User : IUser 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="User"/> class.
        /// </summary>
        /// <param name="endpoint">Endpoint of the user.</param>
        /// <param name="id">Id of the user.</param>
        /// <param name="name">Name of the user.</param>
        /// <param name="email">Email of the user.</param>
        /// <param name="loggedIn">Indicates whether the user is logged in.</param>
        public User(Endpoint endpoint, int id, string name, string email, bool loggedIn = false) : this()
        {
            // Goes through the string setter, so the enum value round-trips through ToString and a
            // case-insensitive parse.
            Endpoint = endpoint.ToString();
            Id = id;
            FullName = name;
            Email = email;
            IsLoggedIn = loggedIn;
        }

        private int id;
        private String name;
        private String phone;
        private String email;
        private bool loggedIn;

        /// <summary>
        /// The factory endpoint is the default until the Endpoint setter or constructor overrides
        /// it.
        /// </summary>
        private Endpoint _endpoint = DependencyFactory.Endpoint;

        /// <summary>
        /// Holds every auth token returned by the service, not only installations; the
        /// Installations getter filters by role.
        /// </summary>
        private List<_UserAPIClient.UserAuthToken> _installations = new List<_UserAPIClient.UserAuthToken>();

        /// <summary>
        /// Initializes a new instance of the <see cref="User"/> class.
        /// </summary>
        public User()
        {

        }

        public string Endpoint
        {
            get
            {
                return _endpoint.ToString();
            }
            set
            {
                // An unparseable string leaves _endpoint at its default enum value rather than
                // throwing, so a bad stored value silently selects another endpoint.
                Enum.TryParse(value, true, out _endpoint);
            }
        }

        /// <summary>
        /// Gets or sets the uid of the user.
        /// </summary>
        /// <value>
        /// The uid of the user.
        /// </value>
        [PrimaryKey, MaxLength(32)]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        [MaxLength(128)]
        public string FullName
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the phone of the user.
        /// </summary>
        /// <value>
        /// The phone.
        /// </value>
        [MaxLength(1000000)]
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }

        /// <summary>
        /// Gets or sets the email of the user.
        /// </summary>
        /// <value>
        /// The email of the user.
        /// </value>
        [MaxLength(256)]
        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        /// <value>
        /// The access token.
        /// </value>
        public String AccessToken { get; set; }

        public string RefreshToken { get; set; }

        public DateTime ExpiresIn { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this user is logged in.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is logged in; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoggedIn
        {
            get { return loggedIn; }
            set { loggedIn = value; }
        }

        /// <summary>
        /// Gets or sets the last device serial number.
        /// </summary>
        /// <value>
        /// The last device serial number.
        /// </value>
        [MaxLength(32)]
        public string LastDeviceSerialNumber { get; set; }

        /// <summary>
        /// Serializable installations.
        /// </summary>
        /// <value>
        /// The installation jso.
        /// </value>
        public string InstallationsJSON
        {
            get
            {
                // This is the column SQLite stores, since Installations itself is ignored by the
                // mapper.
                return JsonConvert.SerializeObject(_installations);
            }
            set
            {
                // A null column keeps the current list, so a row without installations never
                // leaves _installations null.
                if (value != null)
                {
                    _installations = JsonConvert.DeserializeObject<List<_UserAPIClient.UserAuthToken>>(value);
                }
            }
        }

        /// <summary>
        /// Gets an enumerable containing installations.
        /// </summary>
        /// <value>
        /// The installations.
        /// </value>
        [Ignore]
        public IEnumerable<IInstallation> Installations
        {
            get
            {
                // Tokens with no role or another role are hidden here but still kept and
                // serialized.
                return _installations.Where(i => i.Role.HasValue && i.Role.Value == _UserAPIClient.Role.GENERAL_INSTALLATION);
            }
            set
            {
                // Items that are not UserAuthToken are dropped silently, so assigning other
                // IInstallation types yields an empty list.
                _installations = value.OfType<_UserAPIClient.UserAuthToken>().ToList();
            }
        }

        /// <summary>
        /// Asynchronously updates the email of the user.
        /// </summary>
        /// <param name="newEmail">The new email.</param>
        /// <param name="token">The cancellation token.</param>
        /// <returns>
        /// task
        /// </returns>
        /// <exception cref="System.ArgumentException"></exception>
        public async Task UpdateEmailAsync(string newEmail, CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();

            _UserAPIClient userAPI = new _UserAPIClient(_endpoint);

            // The server must accept the change before anything local is touched; a failed call
            // leaves Email and the database unchanged.
            _UserAPIClient.ServerResult result = await userAPI.PutUserEmailAsync(this, newEmail, token);

            if (!result.Success)
            {
                // Server rejections surface as ArgumentException carrying the server message.
                throw new ArgumentException(result.Message);
            }

            // The local copy and database row change only after server success, so a cancelled
            // save can leave the server ahead of the local row.
            this.Email = newEmail;

            await Database.Instance.UpdateUserAsync(this, token);
        }

        /// <summary>
        /// Asynchronously updates the name of the user.
        /// </summary>
        /// <param name="newName">The new name.</param>
        /// <param name="token">The cancellation token</param>
        /// <returns>
        /// task
        /// </returns>
        /// <exception cref="System.ArgumentException"></exception>
        public async Task UpdateNameAsync(string newName, CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();

            _UserAPIClient userAPI = new _UserAPIClient(_endpoint);

            _UserAPIClient.ServerResult result = await userAPI.PutUserNameAsync(this, newName, token);

            if (!result.Success)
            {
                throw new ArgumentException(result.Message);
            }

            this.FullName = newName;

            await Database.Instance.UpdateUserAsync(this, token);
        }

        /// <summary>
        /// Unlike the email and name updates, nothing is stored locally; only the server is
        /// changed.
        /// </summary>
        public async Task UpdatePasswordAsync(string newPassword, CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();

            _UserAPIClient userAPI = new _UserAPIClient(_endpoint);

            _UserAPIClient.ServerResult result = await userAPI.PutUserPasswordAsync(this, newPassword, token);

            if (!result.Success)
            {
                throw new ArgumentException(result.Message);
            }
        }

        /// <summary>
        /// Asynchronously updates the user. 
        /// </summary>
        /// <returns>
        /// task
        /// </returns>
        public async Task<bool> UpdateAsync(CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();

            IPlatformUtilities platformUtilities = DependencyFactory.CreatePlatformUtilities();

            // Being offline is reported as false, not as an exception, so callers cannot tell it
            // apart from a failed fetch.
            if (!await platformUtilities.InternetAvailable())
            {
                return false;
            }

            // Checked again because the connectivity probe awaited and may have taken time.
            token.ThrowIfCancellationRequested();

            _UserAPIClient userAPI = new _UserAPIClient(_endpoint);

            _UserAPIClient.UserInfo result = null;
            List<_UserAPIClient.UserAuthToken> authTokens = null;

            try
            {
                Tuple<_UserAPIClient.UserInfo, List<_UserAPIClient.UserAuthToken>> results = await userAPI.GetUsersAsync(this, token);

                result = results.Item1;
                authTokens = results.Item2;

            }
            catch (Exception ex)
            {
                // Any fetch error, including cancellation, is logged and turned into false instead
                // of propagating.
                platformUtilities.WriteLine("Error getting user data: " + ex.Message, false);
                return false;
            }

            // Backing fields are written directly, bypassing the property setters.
            name = result.name;
            id = result.id;
            email = result.email;
            
            // The whole list is replaced, so installations missing from the reply are dropped
            // locally.
            _installations = authTokens;

            // The database is initialised before the write, so this works even if nothing opened
            // it earlier.
            await Database.Instance.InitAsync(token);
            await Database.Instance.UpdateUserAsync(this, token);

            return true;
        }

        /// <summary>
        /// Gets the credentials of the user.
        /// </summary>
        public IUserCredentials Credentials
        {
            get
            {
                UserCredentials credentials = new UserCredentials();
                // UserId is the decimal text of Id, for example 42 becomes "42".
                credentials.UserId = Id.ToString();
                credentials.AccessToken = AccessToken;
                return credentials;
            }
        }

        public override string ToString()
        {
            return string.Concat(new object[]
            {
                StringTable.Get(10477), Id,
                StringTable.Get(10468), FullName,
                StringTable.Get(10468), Email,
                StringTable.Get(10468), IsLoggedIn ? StringTable.Get(10490) : StringTable.Get(10471),
                StringTable.Get(12044), _endpoint
            });
        }
    }
}
