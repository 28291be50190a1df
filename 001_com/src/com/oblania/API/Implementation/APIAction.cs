using System;
using System.Threading.Tasks;
using com.oblania.API.Drivers;
using System.Threading;
using System.Collections.Generic;
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Interfaces;
using System.Linq;

namespace com.oblania.API.Implementation {
	/// <summary>
	/// Exposes a stored API action entity; custom headers live in a working list that is copied
	/// back to the entity only on save.
	/// </summary>
	internal class APIAction : BaseObject<APIActionEntity>, IAPIAction {

		private SyncService<APIAction> _syncService;
		private List<string> _customHeaders;

		public APIAction(APIActionEntity entity, SyncService<APIAction> syncService) : base(entity)
        {
            _syncService = syncService;
			// A null header array from the entity becomes an empty list, so CustomHeaders is never
			// null.
			_customHeaders = new List<string>(entity.CustomHeaders ?? new string[] { });
		}

		override public void SetSyncService(SyncService svc)
		{ 
			// A service of any other type leaves the field null, and later save, refresh or delete
			// calls would then throw.
			_syncService = svc as SyncService<APIAction>;
		}


		#region Basic properties
		public string Name
		{
			get
			{
				return _entity.Name;
			}
			set
			{
				_entity.Name = value;
			}
		}

		/// <summary>
		/// Configurable description of what this API action does.
		/// </summary>
		public string Description
		{
			get
			{
				return _entity.Description;
			}
			set
			{
				_entity.Description = value;
			}
		}

		/// <summary>
		/// Enabled is recommended to be checked each time an API action is called.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return _entity.Enabled;
			}
			set
			{
				_entity.Enabled = value;
			}
		}

		override public string ToString()
		{
			return this.Name;
		}
		#endregion

		/// <summary>
		/// Get or Set a value indicating what type of HTTP request this action should make.
		/// </summary>
		public HttpMethodType MethodType
		{
			get
			{
				return _entity.MethodType;
			}
			set
			{
				_entity.MethodType = value;
			}
		}

		/// <summary>
		/// Get or Set the URL (Uniform Resource Locator) that this action should point to.
		/// </summary>
		public string URL
		{
			get
			{
				return _entity.URL;
			}
			set
			{
				_entity.URL = value;
			}
		}

		/// <summary>
		/// Get or Set an image or text to include with the HTTP request.
		/// </summary>
		public string Body
		{
			get
			{
				return _entity.Body;
			}
			set
			{
				_entity.Body = value;
			}
		}

		/// <summary>
		/// Get or Set a MIME type describing the body content (if any).
		/// </summary>
		public string ContentType
		{
			get
			{
				return _entity.ContentType;
			}
			set
			{
				_entity.ContentType = value;
			}
		}

		/// <summary>
		/// Edits to this list reach the entity only when SaveAsync copies it back; RefreshAsync
		/// replaces the list, so held references go stale.
		/// </summary>
		public IList<string> CustomHeaders
		{
			get {
				return _customHeaders;
			}
		}
        /// <summary>
        /// Gets or sets a value indicating whether this 
        /// <see cref="com.oblania.API.Interfaces.IAPIAction"/> is basic auth.
        /// </summary>
        /// <value><c>true</c> if basic auth; otherwise, <c>false</c>.</value>
        public bool BasicAuth
        {
            get
            {
                return _entity.UseBasicAuth;
            }
            set
            {
                _entity.UseBasicAuth = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the basic auth user.
        /// </summary>
        /// <value>The name of the basic auth user.</value>
        public string BasicAuthUserName
        {
            get
            {
                return _entity.BasicAuthUserName;
            }
            set
            {
                _entity.BasicAuthUserName = value;
            }
        }

        /// <summary>
        /// Gets or sets the basic auth password.
        /// </summary>
        /// <value>The basic auth password.</value>
        public string BasicAuthPassword
        {
            get
            {
                return _entity.BasicAuthPassword;
            }
            set
            {
                _entity.BasicAuthPassword = value;
            }
        }

		public IScene LinkedScene
		{
			get { 
				// Looked up in this action's own PAN repository, so a scene from another PAN will
				// not be found here.
				return ObjectRepository.GetInstance(this.PANId).GetItem<Scene>(_entity.LinkedSceneId);
			}
			set {
				// Only the scene id is stored; a null value throws here.
				_entity.LinkedSceneId = value.SceneId;
			}
		}

		/// <summary>
		/// Pushes changes to this OBJECT to the database and thus the cloud.
		/// </summary>
		async public Task SaveAsync(CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			// Headers must be copied into the entity before the update, or list edits would not be
			// sent.
			_entity.CustomHeaders = _customHeaders.ToArray();
			await _syncService.UpdateItemAsync(this, token);
		}

		/// <summary>
		/// Pulls the latest values for this API action from the database and updates its property values.
		/// </summary>
		async public Task RefreshAsync(CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			await _syncService.RefreshItemAsync(this, token);
			// Rebuilt after the refresh so the list matches the newly pulled entity; null again
			// becomes empty.
			_customHeaders = new List<string>(_entity.CustomHeaders ?? new string[] { });
		}

		/// <summary>
		/// Removes this OBJECT from the collection and
		/// Deletes it from the database and thus the cloud.
		/// </summary>
		async public Task DeleteAsync(CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			await _syncService.DeleteItemAsync(this, token);
		}
	}
}
