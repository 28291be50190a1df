/*
 * Bundles what a sync service needs to work with one PAN: the object store, the server URL,
 * credentials and hub capabilities. It also classifies the server URL by substring match against
 * known server names, and keeps a process-wide, lock-guarded deferred-mode flag per PAN id.
 */
using System;
using Oblania.Sync;
using System.Collections.Generic;

using com.oblania.API.Implementation;
using com.oblania.API.Utilities;

namespace com.oblania.API.Implementation
{
	internal class ServiceContext {
		#region Properties

		public ObjectRepository ObjectRepository { get; set; }

		public string ServerUrl { get; set; }

		public UserCredentials UserCredentials { get; set; }

		public HubCapabilities HubCapabilities { get; set; }

		protected static Object syncObj = new Object();
		protected static Dictionary<Guid, bool> s_deferredMode = new Dictionary<Guid, bool>();

		public static void SetDeferred(Guid PanId, bool deferred)
		{
			lock (syncObj) {
				s_deferredMode [PanId] = deferred;
			}
		}

		public bool IsRemoteConnection
		{
			get {
				// Both URL checks call Contains on ServerUrl, so they throw if it has not been
				// set.
				return ServerUrl.Contains(Strings.OcWebServer);
			}
		}

		public Endpoint RemoteEndpointType
		{
			get {
				// The test server is checked first, so a URL containing both names counts as Test.
				if (ServerUrl.Contains(Strings.OcTestServer))
					return Endpoint.Test;
				else if (ServerUrl.Contains(Strings.OcProductionServer))
					return Endpoint.Production;

				// A URL that matches neither known server falls back to Test.
				return Endpoint.Test;   // the old default
			}
		}

		#endregion Properties
	}
}
