/*
 * Holds the connection state of one cloud device. Serial number, local address, device family and
 * versions are fixed at construction, while flags, the operational address and the last-check time
 * stay writable for other code to update. The constructor turns null strings into empty ones and
 * empty id strings into Guid.Empty, so hashing and equality always see non-null identity values.
 * Equality and hashing use only the local IP address, serial number and PAN id.
 */
using System;
using Oblania.Types;

namespace com.oblania.API.Implementation {
	internal class SatelliteCloudDeviceConnectionInfo : ICloudDeviceConnectionInfo {
		public SatelliteCloudDeviceConnectionInfo(string localipaddress, string serialNumber, string panid, string installationid, bool isProvisioned, bool online, DeviceFamilyType deviceFamilyType = DeviceFamilyType.Unknown, string cpuVersion = null, string radioVersion = null) {
			LocalIpAddress = (localipaddress ?? string.Empty);
			SerialNumber = (serialNumber ?? string.Empty);
			// A null or empty id gives Guid.Empty, but any other text that is not a valid GUID
			// makes the Guid constructor throw a FormatException.
			PanId = (string.IsNullOrEmpty(panid) ? Guid.Empty : new Guid(panid));
			InstallationId = (string.IsNullOrEmpty(installationid) ? Guid.Empty : new Guid(installationid));
			IsProvisioned = isProvisioned;
			Online = online;
			DeviceFamilyType = deviceFamilyType;
			CpuVersion = cpuVersion;
			RadioVersion = radioVersion;
		}

		/// <summary>
		/// Stays at DateTime.MinValue until some caller sets it, because the constructor leaves it
		/// alone.
		/// </summary>
		public DateTime CloudLastIpConnectivityChecked {
			get {
				return _cloudLastIpConnectivityChecked;
			}
			set {
				_cloudLastIpConnectivityChecked = value;
			}
		}

		public bool EnableCommunicationHindrance {
			get {
				return _enableCommunicationHindrance;
			}
			set {
				_enableCommunicationHindrance = value;
			}
		}

		public bool EnableFormerDeviceDetection {
			get {
				return _enableFormerDeviceDetection;
			}
			set {
				_enableFormerDeviceDetection = value;
			}
		}

		public bool EnableOneWayConnectivityNotification {
			get {
				return _enableOneWayConnectivityNotification;
			}
			set {
				_enableOneWayConnectivityNotification = value;
			}
		}

		public bool Online {
			get {
				return _online;
			}
			set {
				_online = value;
			}
		}

		public string OperationalIpAddress {
			get {
				return _operationalIpAddress;
			}
			set {
				_operationalIpAddress = value;
			}
		}

		/// <summary>
		/// Set only by the constructor, so it is never null.
		/// </summary>
		public string LocalIpAddress {
			get;
			private set;
		}

		public string SerialNumber {
			get;
			private set;
		}

		public Guid PanId {
			get {
				return _panId;
			}
			set {
				_panId = value;
			}
		}

		public Guid InstallationId {
			get {
				return _installationId;
			}
			set {
				_installationId = value;
			}
		}

		public bool IsProvisioned {
			get {
				return _isProvisioned;
			}
			set {
				_isProvisioned = value;
			}
		}

		/// <summary>
		/// Reads DeviceFamilyType.Unknown when the caller passes no family.
		/// </summary>
		public DeviceFamilyType DeviceFamilyType {
			get;
			private set;
		}

		public string CpuVersion {
			get;
			private set;
		}

		public string RadioVersion {
			get;
			private set;
		}

		/// <summary>
		/// Rejects a null or differently typed object first, then compares hash codes as a quick
		/// filter, and only then compares the identity fields one by one.
		/// </summary>
		public override bool Equals(object obj) {
			SatelliteCloudDeviceConnectionInfo satelliteCloudDeviceConnectionInfo = obj as SatelliteCloudDeviceConnectionInfo;
			if (satelliteCloudDeviceConnectionInfo == null) {
				return false;
			}
			if (GetHashCode() != satelliteCloudDeviceConnectionInfo.GetHashCode()) {
				return false;
			}
			if (!LocalIpAddress.Equals(satelliteCloudDeviceConnectionInfo.LocalIpAddress, StringComparison.OrdinalIgnoreCase)) {
				return false;
			}
			if (!SerialNumber.Equals(satelliteCloudDeviceConnectionInfo.SerialNumber, StringComparison.OrdinalIgnoreCase)) {
				return false;
			}
			Guid panId = PanId;
			// The PAN id is compared through its string form rather than by Guid equality.
			return panId.ToString().Equals(satelliteCloudDeviceConnectionInfo.PanId.ToString(), StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode() {
			// Shift binds tighter than XOR, so this is (ip ^ (serial << 1)) ^ (pan << 2). Without
			// the shifts, an address and serial with equal hashes h would give h ^ h = 0. With
			// them, the value becomes h ^ (h << 1), which is not zero unless h is zero.
			int num = ((LocalIpAddress ?? string.Empty).GetHashCode() ^ (SerialNumber ?? string.Empty).GetHashCode() << 1) ^ PanId.ToString().GetHashCode() << 2;
			return num;
		}

		/// <summary>
		/// Keeps the C# defaults (false, null, Guid.Empty, DateTime.MinValue) until a setter or the
		/// constructor writes to it.
		/// </summary>
		private DateTime _cloudLastIpConnectivityChecked;

		private bool _enableCommunicationHindrance;

		private bool _enableFormerDeviceDetection;

		private bool _enableOneWayConnectivityNotification;

		private bool _online;

		private string _operationalIpAddress;

		private Guid _panId;

		private Guid _installationId;

		private bool _isProvisioned;
	}
}
