namespace com.oblania.API.Implementation
{
	using System;
	using System.Net.Http;
	using System.Threading;
	using System.Threading.Tasks;
	using Newtonsoft.Json;

	internal class IOInterfaceSyncService : SyncService<IOInterface, Entities.IOInterfaceEntity>
	{
		#region Constructors
		/// <summary>
		/// Reuses the server URL, PAN id, credentials and capabilities of another service bound to
		/// the same hub.
		/// </summary>
		public IOInterfaceSyncService(SyncServiceBase other)
			:this(other.ServerUrl, other.Hub.PANId, other.UserCredentials, other.HubCapabilities)
		{
		}

		public IOInterfaceSyncService(String serverUrl, Guid panId, HubUser user, HubCapabilities hubcaps)
			:base(serverUrl, BuildUrl(serverUrl, String.Concat(BELRIDOR_URL_PREFIX, panId, "/IOInterfaces")), ObjectRepository.GetInstance(panId), user, hubcaps)
		{
		}
		#endregion

        #region Methods

        /// <summary>
        /// Use the buttons on a Touchpad Faceplate by doing a POST to the touchpad API.
        /// </summary>
		public async Task<SetStatePagingResult> PushTouchpadButtonAsync(TouchpadFaceplate touchpadFaceplate, int value, CancellationToken token)
		{
			// The path is built in order: "/touchpad/", faceplate Id, "/", client Id, "/", then the
			// button value. The body is always a Body<bool> holding true.
			var request = _MakeAnonymousRequest(HttpMethod.Post, String.Concat("/touchpad/", touchpadFaceplate.Id.ToString(), "/", ObjectRepository.ClientId.ToString(), "/", value), JsonConvert.SerializeObject(new Body<bool>(true)));

			var response = await _Client.SendAsync(request, token, null);

			// Called after the response arrives and before its content is deserialized.
			this._SuppressSSE(request, response);

			// The result is read from ContentPostProcess rather than the raw response content.
			return JsonConvert.DeserializeObject<SetStatePagingResult>(response.ContentPostProcess);
		}
		#endregion
	}
}
