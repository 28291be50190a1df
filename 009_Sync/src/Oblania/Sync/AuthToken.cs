using Newtonsoft.Json;

namespace Oblania.Sync
{
    // used so we can deserialize the json sent back from the web app
    public class AuthToken
    {
        // OAuth token
        private string _accessToken;
        // OAuth refresh token
        private string _refreshToken;
        // how long the OAuth token expires from the time it was created
        private string _expiresIn;
        /// <summary>
        /// No JSON property maps to this field, so it holds only what client code sets after
        /// deserializing.
        /// </summary>
        private bool _isValid;

        [JsonProperty("access_token")]
        public string AccessToken
        {
            get { return _accessToken; }
            set { _accessToken = value; }
        }

        [JsonProperty("refresh_token")]
        public string RefreshToken
        {
            get { return _refreshToken; }
            set { _refreshToken = value; }
        }

        [JsonProperty("expires_in")]
        public string ExpiresIn
        {
            // Kept as a string; callers needing a duration must parse it, and it may be null if
            // the server omits it.
            get { return _expiresIn; }
            set { _expiresIn = value; }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }
    }
}
