/*
 * Holds JSON-serializable Wi-Fi access point data: an SSID, a channel and security types, each
 * pairing a protocol with an encryption.
 */
using System.Collections;
using System.Collections.Generic;
using com.oblania.API.Interfaces;
using Oblania.Types;
using Newtonsoft.Json;
using Oblania.Sync;

namespace com.oblania.API.Implementation
{
	[JsonObject]
	public class WiFiAccessPointSecurityType : IWiFiAccessPointSecurityType
	{
		private SecurityProtocol _Protocol;
		private SecurityEncryption _Encryption;
		public SecurityProtocol Protocol { get => _Protocol; set => _Protocol = value; }
		public SecurityEncryption Encryption { get => _Encryption; set => _Encryption = value; }
		public WiFiAccessPointSecurityType() : base() { }
	}

	[JsonObject]
	public class WiFiAccessPoint : IWiFiAccessPoint
	{
		// The ssid
		private string _SSID;
		private int _Channel;

		public string SSID { get => _SSID; set => _SSID = value; }

		public int Channel { get => _Channel; set => _Channel = value; }

		/// <summary>
		/// The concrete array type lets Newtonsoft deserialize the entries, and the JSON key
		/// matches the interface property's name.
		/// </summary>
		[JsonProperty(PropertyName = "SecurityTypes")]
		public WiFiAccessPointSecurityType[] SecurityTypeArray { get; set; }
		/// <summary>
		/// Kept out of JSON so the same key is not written twice.
		/// </summary>
		[JsonIgnore]
		public IEnumerable<IWiFiAccessPointSecurityType> SecurityTypes => SecurityTypeArray;


		public WiFiAccessPoint() : base() { }
	}

}
