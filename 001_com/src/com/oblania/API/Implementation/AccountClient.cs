/*
 * Account operations against an HTTP API: each method builds a request through inherited factory
 * methods and sends it through inherited helpers that return deserialized replies. Nested classes
 * map the JSON replies to properties. Registration, login and token refresh add named form
 * parameters plus two inherited values. Email, name and password changes post a JSON body with an
 * access token. GetAccountAsync makes two requests, one after the other, and merges the results,
 * keeping only active installations.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.IoC;
using Oblania.Sync;

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Endpoint handling, the request factories and the send helpers all come from the base class,
    /// which receives the Endpoint passed to the constructor.
    /// </summary>
    public class AccountClient : mgucsencix
    {
        /// <summary>
        /// Used only to deserialize the password-reset reply, which the caller never sees.
        /// </summary>
        internal class SuccessResponse
        {
            [JsonProperty("success")]
            public bool Success { get; set; }
        }

        /// <summary>
        /// Returned by the three change methods, so the caller can read Success and Content itself.
        /// </summary>
        public class UpdateResponse
        {
            [JsonProperty("success")]
            public bool Success { get; set; }

            [JsonProperty("content")]
            public string Content { get; set; }
        }

        /// <summary>
        /// The JSON keys differ from the property names, so the properties can be renamed freely
        /// but the keys must keep matching the server.
        /// </summary>
        public class AccountInfo
        {
            [JsonProperty("qslanikbkl")]
            public string Name { get; set; }

            [JsonProperty("qslanikbkm")]
            public string Email { get; set; }

            [JsonProperty("qslanikbkn")]
            public int UserId { get; set; }
        }

        public enum NetworkKind
        { 
            Standard, 
            Extended 
        }

        /// <summary>
        /// OptIn means only properties carrying JsonProperty take part in serialization; a new
        /// property without the attribute is silently ignored.
        /// </summary>
        [JsonObject(MemberSerialization.OptIn)]
        public class Installation : tlqtfpqycs
        {
            /// <summary>
            /// Guid is not nullable, so Ignore only matters when reading: a null id in the JSON is
            /// skipped instead of failing conversion.
            /// </summary>
            [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
            public Guid Id { get; set; }

            [JsonProperty("title")]
            public string Title { get; set; }

            [JsonProperty("is_active")]
            public bool IsActive { get; set; }

            [JsonProperty("is_secure_installation")]
            public bool IsSecureInstallation { get; set; }

            [JsonProperty("created_at")]
            public DateTime CreatedAt { get; set; }

            [JsonProperty("updated_at")]
            public DateTime UpdatedAt { get; set; }

            /// <summary>
            /// Nullable, so a missing or null network_type leaves this null rather than defaulting
            /// to Standard.
            /// </summary>
            [JsonProperty("network_type")]
            public NetworkKind? NetworkType { get; set; }

            [JsonProperty("remote_access_enabled", NullValueHandling = NullValueHandling.Ignore)]
            public virtual bool RemoteAccessEnabled { get; set; }
        }

        public AccountClient(Endpoint endpoint)
            : base(endpoint)
        {
        }

        public async Task<mgucsenciv> RegisterAsync(string name, string email, string password, CancellationToken token)
        {
            // Throws OperationCanceledException before any request is built if the token is
            // already cancelled.
            token.ThrowIfCancellationRequested();
            tlqtfpqyeo httpRequestWrapper = huvolbejcs.jhatxxllit(HttpMethod.Post, mgucsenckh.tltxtsnygx(14429));
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14427), name);
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14416), email);
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14446), password);
            // The inherited value huvolbejco is sent with registration, login and refresh alike.
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14439), huvolbejco);

            // Uses the non-generic send helper, whose reply type is fixed to mgucsenciv.
            return await pvcclqwtdx(httpRequestWrapper, token);
        }

        public async Task<mgucsenciw> LoginAsync (string email, string password, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            tlqtfpqyeo httpRequestWrapper = huvolbejcs.jhatxxlliu(HttpMethod.Post, mgucsenckh.tltxtsnygx(14457));
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14477), email);
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14446), password);
            // The value reuses the same lookup as the password parameter's name, so the two must
            // stay in step.
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14470), mgucsenckh.tltxtsnygx(14446));
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14439), huvolbejco);
            // huvolbejcp goes only with login and refresh, not with registration.
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14489), huvolbejcp);

            return await pvcclqwtdy<mgucsenciw>(httpRequestWrapper, token);
        }

        /// <summary>
        /// Posts to the same path as LoginAsync, swapping email and password for the refresh token
        /// and the matching type value.
        /// </summary>
        public async Task<mgucsenciw> RefreshTokenAsync(string refreshToken, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            tlqtfpqyeo httpRequestWrapper = huvolbejcs.jhatxxlliu(HttpMethod.Post, mgucsenckh.tltxtsnygx(14457));
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14511), refreshToken);
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14470), mgucsenckh.tltxtsnygx(14511));
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14439), huvolbejco);
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14489), huvolbejcp);

            return await pvcclqwtdy<mgucsenciw>(httpRequestWrapper, token);
        }

        public async Task RequestPasswordResetAsync(string email, CancellationToken token)
        {
            tlqtfpqyeo httpRequestWrapper = huvolbejcs.jhatxxllis(HttpMethod.Post, mgucsenckh.tltxtsnygx(14525));
            // The body is serialized to a JSON string here and tagged as Json, so the request
            // wrapper receives text rather than an object.
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14673), JsonConvert.SerializeObject(new ik<string>(email)), RequestParameterType.Json);

            // The reply is deserialized but discarded, so its Success flag is not checked here.
            await pvcclqwtdy<SuccessResponse>(httpRequestWrapper, token);
        }

        /// <summary>
        /// All three change methods post to the same path with the user's access token and differ
        /// only in the wrapper type around the new value.
        /// </summary>
        public async Task<UpdateResponse> ChangeEmailAsync(User user, string newEmail, CancellationToken token)
        {
            tlqtfpqyeo httpRequestWrapper = huvolbejcs.jhatxxlliv(HttpMethod.Post, mgucsenckh.tltxtsnygx(14515), user.AccessToken);
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14673), JsonConvert.SerializeObject(new ik<string>(newEmail)), RequestParameterType.Json);

            return await pvcclqwtdy<UpdateResponse>(httpRequestWrapper, token);
        }

        public async Task<UpdateResponse> ChangeNameAsync(User user, string newName, CancellationToken token)
        {
            tlqtfpqyeo httpRequestWrapper = huvolbejcs.jhatxxlliv(HttpMethod.Post, mgucsenckh.tltxtsnygx(14515), user.AccessToken);
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14673), JsonConvert.SerializeObject(new il<string>(newName)), RequestParameterType.Json);

            return await pvcclqwtdy<UpdateResponse>(httpRequestWrapper, token);
        }

        public async Task<UpdateResponse> ChangePasswordAsync(User user, string newPassword, CancellationToken token)
        {
            tlqtfpqyeo httpRequestWrapper = huvolbejcs.jhatxxlliv(HttpMethod.Post, mgucsenckh.tltxtsnygx(14515), user.AccessToken);
            httpRequestWrapper.mntsuyonjg(mgucsenckh.tltxtsnygx(14673), JsonConvert.SerializeObject(new im<string>(newPassword)), RequestParameterType.Json);

            return await pvcclqwtdy<UpdateResponse>(httpRequestWrapper, token);
        }

        public async Task<mgucsenciu<List<Installation>>> GetInstallationsAsync(string accessToken, CancellationToken token)
        {
            tlqtfpqyeo httpRequestWrapper = huvolbejcs.jhatxxlliv(HttpMethod.Get, mgucsenckh.tltxtsnygx(14528), accessToken);

            return await pvcclqwtdy<mgucsenciu<List<Installation>>>(httpRequestWrapper, token);
        }

        public async Task<Tuple<AccountInfo, List<Installation>>> GetAccountAsync(User user, CancellationToken token)
        {
            return await GetAccountAsync(user.AccessToken, token);
        }

        /// <summary>
        /// The two requests run in sequence; the installations request starts only after the
        /// account info reply arrives.
        /// </summary>
        public async Task<Tuple<AccountInfo, List<Installation>>> GetAccountAsync(string accessToken, CancellationToken token)
        {
            tlqtfpqyeo httpRequestWrapper = huvolbejcs.jhatxxlliv(HttpMethod.Get, mgucsenckh.tltxtsnygx(14554), accessToken);
            var info = await pvcclqwtdy<mgucsenciu<AccountInfo>>(httpRequestWrapper, token);

            var trackers = await GetInstallationsAsync(accessToken, token);

            // A null installations reply yields an empty list. Otherwise inactive entries are
            // dropped: three installations with one inactive give a list of two.
            return new Tuple<AccountInfo, List<Installation>>
                (info.quqsnwgjsh, 
                trackers != null ? trackers.quqsnwgjsh.Where(s => s.IsActive).Select(s => s).ToList() : new List<Installation>());
        }
    }
}
