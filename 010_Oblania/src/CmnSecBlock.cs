using System;

/// <summary>
	/// Wire layout: EKS byte, 16-byte NMK, PEKS, then destination address and 16-byte DAK only when
	/// PEKS is a remote key set.
	/// </summary>
	public class SetKeyRequest
{
    public const UInt32 NmkLength = 16u;
    public const UInt32 DakLength = 16u;

		private byte eks;
		private MmeCodec.SetKeyPeks peks;

		/// <summary>
		/// Host request type for PEKS (0=No Encryption)
		/// </summary>
		public byte Eks { get { return eks; } set { eks = value; } }

		/// <summary>
		/// New common network encryption key.  All stations on network
		/// must use this.
		/// </summary>
		public byte[] Nmk {
			get { return nmk; } // fixed length NmkLength
			set { nmk = value; }
		}

		private byte[] nmk = new byte[NmkLength];

		public MmeCodec.SetKeyPeks Peks { get { return peks; } set { peks = value; } }

		public DeviceAddress DestMac {
			get { return destMac; }
			set { destMac = value; }
		}

		/// <summary>
		/// Device Access Key (DAK)
		/// </summary>
		public byte[] Dak {
			get { return dak; } // fixed length DakLength
			set { dak = value; }
		}

		private DeviceAddress destMac = new DeviceAddress();

		private byte[] dak = new byte[DakLength];

		/// <summary>
		/// Constructors
		/// </summary>
		public SetKeyRequest() {}
		public SetKeyRequest(byte eks,byte[] nmk,MmeCodec.SetKeyPeks peks,DeviceAddress destMac,byte[] dak) : this()
		{
			this.eks			= eks;
			this.nmk		= nmk;
			this.peks				= peks;
			this.destMac				= destMac;
			this.dak				= dak;
		}

		/// <summary>
		/// Methods
		/// </summary>
		public byte[] Serialize()
		{
			byte[] b = new byte[GetSerializedSize()];
			WriteTo(b, 0);
			return b;
		}

		public int WriteTo(byte[] buffer, int offset)
		{
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.Eks);
			// The NMK is always written as all 16 bytes, so Nmk must hold at least NmkLength
			// elements.
			for (int a = 0; a < NmkLength; a++) {
				offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.Nmk[a]);
			}
			offset = MmeCodec.WriteSetKeyPeks(buffer, offset, this.Peks);
			// DestMac and DAK are present only for a remote key set; for any other PEKS the
			// message ends after the PEKS field. WriteTo, ReadFrom, GetSerializedSize and ToString
			// must all test the same condition or the size and the bytes written disagree.
			if (this.Peks == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
				offset = this.DestMac.WriteTo(buffer, offset);
			}
			if (this.Peks == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
				for (int a = 0; a < SetKeyRequest.DakLength; a++) {
					offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.Dak[a]);
				}
			}
			return offset;
		}

		public static SetKeyRequest Deserialize(byte[] buffer)
		{
			return DeserializeAt(buffer, 0);
		}

		public static SetKeyRequest DeserializeAt(byte[] buffer, int offset)
		{
			SetKeyRequest outObj = new SetKeyRequest();
			outObj.ReadFrom(buffer, offset);
			return outObj;
		}

		public int ReadFrom(byte[] buffer, int offset)
		{
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.eks);
			for (int a = 0; a < NmkLength; a++) {
				offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.nmk[a]);
			}
			offset = MmeCodec.ReadSetKeyPeks(buffer, offset, out this.peks);
			if (this.Peks == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
				offset = this.DestMac.ReadFrom(buffer, offset);
			}
			if (this.Peks == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
				for (int a = 0; a < SetKeyRequest.DakLength; a++) {
					offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.dak[a]);
				}
			}
			return offset;
		}

		public int GetSerializedSize()
		{
			int nBytes = 0;
			nBytes += 1;
			// Literal 16 must stay equal to NmkLength.
			nBytes += 16;
			// Without a remote key set the size is 1 + 16 + PEKS length; a remote key set adds the
			// address length and 16 DAK bytes.
			nBytes += MmeCodec.GetSetKeyPeksLength(this.Peks);
			if (this.Peks == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
				nBytes += this.DestMac.GetSerializedSize();
			}
			if (this.Peks == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
				// Literal 16 must stay equal to DakLength.
				nBytes += 16;
			}
			return nBytes;
		}

		public override string ToString()
		{
			var res = "{";
			res += "eks: ";
			res += "0x" + this.Eks.ToString("x2");
			res += ", ";
			res += "nmk: ";
			var sep = "[";
			for (int i = 0; i < NmkLength; i++) {
			res += sep;
			res += "0x" + this.Nmk[i].ToString("x2");
			sep =", ";
			}
			res += "]";
			res += ", ";
			res += "peks: ";
			res += this.Peks.ToString();
			res += ", ";
			if (this.Peks == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
			res += "dest_mac: ";
			res += this.DestMac.ToString();
			}
			// This separator is appended whether or not the address was printed, so a non-remote
			// request prints two adjacent separators.
			res += ", ";
			if (this.Peks == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
			res += "dak: ";
			var sep1 = "[";
			for (int i = 0; i < DakLength; i++) {
			res += sep1;
			res += "0x" + this.Dak[i].ToString("x2");
			sep1 =", ";
			}
			res += "]";
			}
			res += "}\n";
			return res;
		}

	}

	/// <summary>
	/// Reply holding only the set-key status.
	/// </summary>
	public class SetKeyResponse
{
		private MmeCodec.SetKeyStatus status;

		/// <summary>
		/// Set network encryption key status
		/// </summary>
		public MmeCodec.SetKeyStatus Status { get { return status; } set { status = value; } }

		/// <summary>
		/// Constructors
		/// </summary>
		public SetKeyResponse() {}
		public SetKeyResponse(MmeCodec.SetKeyStatus status) : this()
		{
			this.status			= status;
		}

		/// <summary>
		/// Methods
		/// </summary>
		public byte[] Serialize()
		{
			byte[] b = new byte[GetSerializedSize()];
			WriteTo(b, 0);
			return b;
		}

		public int WriteTo(byte[] buffer, int offset)
		{
			offset = MmeCodec.WriteSetKeyStatus(buffer, offset, this.Status);
			return offset;
		}

		public static SetKeyResponse Deserialize(byte[] buffer)
		{
			return DeserializeAt(buffer, 0);
		}

		public static SetKeyResponse DeserializeAt(byte[] buffer, int offset)
		{
			SetKeyResponse outObj = new SetKeyResponse();
			outObj.ReadFrom(buffer, offset);
			return outObj;
		}

		public int ReadFrom(byte[] buffer, int offset)
		{
			offset = MmeCodec.ReadSetKeyStatus(buffer, offset, out this.status);
			return offset;
		}

		/// <summary>
		/// Size comes entirely from MmeCodec for the status value.
		/// </summary>
		public int GetSerializedSize()
		{
			int nBytes = 0;
			nBytes += MmeCodec.GetSetKeyStatusLength(this.Status);
			return nBytes;
		}

		public override string ToString()
		{
			var res = "{";
			res += "status: ";
			res += this.Status.ToString();
			res += "}\n";
			return res;
		}

	}

	/// <summary>
	/// One station record within a NetworkInfo. Its size depends on DeviceAddress sizing, so
	/// NetworkInfo sizes each entry separately.
	/// </summary>
	public class StationEntry
{
		private byte tei;
		private byte avgPhyDrTx;
		private byte avgPhyDrRx;

		public DeviceAddress Addr {
			get { return addr; }
			set { addr = value; }
		}

		/// <summary>
		/// Terminal Equipment Identifier (a.k.a. index)
		/// </summary>
		public byte Tei { get { return tei; } set { tei = value; } }

		/// <summary>
		/// First beacon slot location
		/// </summary>
		public DeviceAddress FstBda {
			get { return fstBda; }
			set { fstBda = value; }
		}

		/// <summary>
		/// Average PHY Rate between station and CCo
		/// </summary>
		public byte AvgPhyDrTx { get { return avgPhyDrTx; } set { avgPhyDrTx = value; } }

		/// <summary>
		/// Average PHY Rate between CCo and station
		/// </summary>
		public byte AvgPhyDrRx { get { return avgPhyDrRx; } set { avgPhyDrRx = value; } }

		private DeviceAddress addr = new DeviceAddress();
		private DeviceAddress fstBda = new DeviceAddress();

		/// <summary>
		/// Constructors
		/// </summary>
		public StationEntry() {}
		public StationEntry(DeviceAddress addr,byte tei,DeviceAddress fstBda,byte avgPhyDrTx,byte avgPhyDrRx) : this()
		{
			this.addr			= addr;
			this.tei			= tei;
			this.fstBda			= fstBda;
			this.avgPhyDrTx			= avgPhyDrTx;
			this.avgPhyDrRx			= avgPhyDrRx;
		}

		/// <summary>
		/// Methods
		/// </summary>
		public byte[] Serialize()
		{
			byte[] b = new byte[GetSerializedSize()];
			WriteTo(b, 0);
			return b;
		}

		/// <summary>
		/// Field order is address, TEI, first beacon address, then the two rate bytes; ReadFrom and
		/// GetSerializedSize follow the same order.
		/// </summary>
		public int WriteTo(byte[] buffer, int offset)
		{
			offset = this.Addr.WriteTo(buffer, offset);
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.Tei);
			offset = this.FstBda.WriteTo(buffer, offset);
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.AvgPhyDrTx);
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.AvgPhyDrRx);
			return offset;
		}

		public static StationEntry Deserialize(byte[] buffer)
		{
			return DeserializeAt(buffer, 0);
		}

		public static StationEntry DeserializeAt(byte[] buffer, int offset)
		{
			StationEntry outObj = new StationEntry();
			outObj.ReadFrom(buffer, offset);
			return outObj;
		}

		public int ReadFrom(byte[] buffer, int offset)
		{
			// Reads into the existing Addr and FstBda objects, so a constructor-supplied null
			// address fails here.
			offset = this.Addr.ReadFrom(buffer, offset);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.tei);
			offset = this.FstBda.ReadFrom(buffer, offset);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.avgPhyDrTx);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.avgPhyDrRx);
			return offset;
		}

		public int GetSerializedSize()
		{
			int nBytes = 0;
			nBytes += this.Addr.GetSerializedSize();
			nBytes += 1;
			nBytes += this.FstBda.GetSerializedSize();
			nBytes += 1;
			nBytes += 1;
			return nBytes;
		}

		public override string ToString()
		{
			var res = "{";
			res += "addr: ";
			res += this.Addr.ToString();
			res += ", ";
			res += "tei: ";
			res += "0x" + this.Tei.ToString("x2");
			res += ", ";
			res += "fstBDA: ";
			res += this.FstBda.ToString();
			res += ", ";
			res += "avg_phy_dr_tx: ";
			res += "0x" + this.AvgPhyDrTx.ToString("x2");
			res += ", ";
			res += "avg_phy_dr_rx: ";
			res += "0x" + this.AvgPhyDrRx.ToString("x2");
			res += "}\n";
			return res;
		}

	}

	/// <summary>
	/// Fixed 7-byte network identifier, written byte for byte with no length prefix.
	/// </summary>
	public class NetworkId
{
    public const UInt32 NidLength = 7u;

		public byte[] Nid { get { return nid; } set { nid = value; } }
		private byte[] nid = new byte[NidLength];

		/// <summary>
		/// Constructors
		/// </summary>
		public NetworkId() {}
		public NetworkId(byte[] nid) : this()
		{
			// Keeps the caller's array reference; the default seven-byte buffer is dropped.
			this.nid			= nid;
		}

		/// <summary>
		/// Methods
		/// </summary>
		public byte[] Serialize()
		{
			byte[] b = new byte[GetSerializedSize()];
			WriteTo(b, 0);
			return b;
		}

		public int WriteTo(byte[] buffer, int offset)
		{
			// Always exactly seven bytes, so an assigned Nid array shorter than NidLength throws
			// here.
			for (int a = 0; a < NidLength; a++) {
				offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.Nid[a]);
			}
			return offset;
		}

		public static NetworkId Deserialize(byte[] buffer)
		{
			return DeserializeAt(buffer, 0);
		}

		public static NetworkId DeserializeAt(byte[] buffer, int offset)
		{
			NetworkId outObj = new NetworkId();
			outObj.ReadFrom(buffer, offset);
			return outObj;
		}

		public int ReadFrom(byte[] buffer, int offset)
		{
			for (int a = 0; a < NidLength; a++) {
				offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.nid[a]);
			}
			return offset;
		}

		public int GetSerializedSize()
		{
			int nBytes = 0;
			// Literal 7 must stay equal to NidLength.
			nBytes += 7;
			return nBytes;
		}

		public override string ToString()
		{
			var res = "{";
			res += "nid: ";
			var sep = "[";
			for (int i = 0; i < NidLength; i++) {
			res += sep;
			res += "0x" + this.Nid[i].ToString("x2");
			sep =", ";
			}
			res += "]";
			res += "}\n";
			return res;
		}

	}

	/// <summary>
	/// Wire layout: avalanche count, 7-byte NID, SNID, TEI, station role, CCo address, CCo TEI,
	/// station count, then that many station entries.
	/// </summary>
	public class NetworkInfo
{
    public const UInt32 MaxStations = 100u;

		private byte numAvlns;
		private byte snid;
		private byte tei;
		private MmeCodec.StationRole stationRole;
		private byte ccoTei;
		private byte numStas;

		/// <summary>
		/// Number of avalanche requests required to join network.
		/// </summary>
		public byte NumAvlns { get { return numAvlns; } set { numAvlns = value; } }

		/// <summary>
		/// Current network identifier in use.
		/// </summary>
		public NetworkId Nid {
			get { return nid; }
			set { nid = value; }
		}
		private NetworkId nid = new NetworkId();

		/// <summary>
		/// Sub network identifier in use.
		/// </summary>
		public byte Snid { get { return snid; } set { snid = value; } }

		/// <summary>
		/// Terminal Equipment Identifier
		/// </summary>
		public byte Tei { get { return tei; } set { tei = value; } }

		/// <summary>
		/// Network station role
		/// </summary>
		public MmeCodec.StationRole StationRole { get { return stationRole; } set { stationRole = value; } }

		/// <summary>
		/// Network central coordinator (CCo) MAC Address
		/// </summary>
		public DeviceAddress CcoAddr {
			get { return ccoAddr; }
			set { ccoAddr = value; }
		}
		private DeviceAddress ccoAddr = new DeviceAddress();

		/// <summary>
		/// Network central coordinator (CCo) Terminal Equipment Identifier
		/// </summary>
		public byte CcoTei { get { return ccoTei; } set { ccoTei = value; } }

		/// <summary>
		/// Number of station nodes on network
		/// </summary>
		public byte NumStas { get { return numStas; } set { numStas = value; } }

		/// <summary>
		/// Array of all station nodes on network
		/// </summary>
		public StationEntry[] Stas {
			get { return stas; }
			set { stas = value; }
		}

		private StationEntry[] stas = new StationEntry[MaxStations]; // array has max MaxStations

		public NetworkInfo()
		{
			// Pre-creates every entry so ReadFrom can fill entries in place for any NumStas up to
			// the cap.
			for (int a=0; a < this.Stas.Length; a++) {
				Stas[a] = new StationEntry();
			}
		}
		public NetworkInfo(byte numAvlns,NetworkId nid,byte snid,byte tei,MmeCodec.StationRole stationRole,DeviceAddress ccoAddr,byte ccoTei,byte numStas,StationEntry[] stas) : this()
		{
			this.numAvlns			= numAvlns;
			this.nid			= nid;
			this.snid			= snid;
			this.tei			= tei;
			this.stationRole			= stationRole;
			this.ccoAddr			= ccoAddr;
			this.ccoTei			= ccoTei;
			this.numStas			= numStas;
			// Replaces the pre-filled array; the caller's array must supply the entries the
			// NumStas count needs.
			this.stas			= stas;
		}

		/// <summary>
		/// Methods
		/// </summary>
		public byte[] Serialize()
		{
			byte[] b = new byte[GetSerializedSize()];
			WriteTo(b, 0);
			return b;
		}

		public int WriteTo(byte[] buffer, int offset)
		{
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.NumAvlns);
			offset = this.Nid.WriteTo(buffer, offset);
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.Snid);
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.Tei);
			offset = MmeCodec.WriteStationRole(buffer, offset, this.StationRole);
			offset = this.CcoAddr.WriteTo(buffer, offset);
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.CcoTei);
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.NumStas);
			// Only the first NumStas entries are written, capped at MaxStations (100). Stas must
			// then have at least min(NumStas, 100) non-null entries; the default constructor fills
			// all 100, but an array passed to the constructor replaces them.
			for (int a = 0; a < this.NumStas && a < NetworkInfo.MaxStations; a++) {
				offset = this.Stas[a].WriteTo(buffer, offset);
			}
			return offset;
		}

		public static NetworkInfo Deserialize(byte[] buffer)
		{
			return DeserializeAt(buffer, 0);
		}

		public static NetworkInfo DeserializeAt(byte[] buffer, int offset)
		{
			NetworkInfo outObj = new NetworkInfo();
			outObj.ReadFrom(buffer, offset);
			return outObj;
		}

		public int ReadFrom(byte[] buffer, int offset)
		{
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.numAvlns);
			offset = this.Nid.ReadFrom(buffer, offset);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.snid);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.tei);
			offset = MmeCodec.ReadStationRole(buffer, offset, out this.stationRole);
			offset = this.CcoAddr.ReadFrom(buffer, offset);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.ccoTei);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.numStas);
			// Reads into the existing StationEntry objects rather than creating new ones. This
			// relies on Stas holding at least NumStas non-null entries, which the default
			// constructor supplies.
			for (int a = 0; a < this.NumStas && a < NetworkInfo.MaxStations; a++) {
				offset = this.Stas[a].ReadFrom(buffer, offset);
			}
			return offset;
		}

		public int GetSerializedSize()
		{
			int nBytes = 0;
			nBytes += 1;
			nBytes += this.Nid.GetSerializedSize();
			nBytes += 1;
			nBytes += 1;
			nBytes += MmeCodec.GetStationRoleLength(this.StationRole);
			nBytes += this.CcoAddr.GetSerializedSize();
			nBytes += 1;
			nBytes += 1;
			// Station entries contribute only up to the same NumStas and 100 cap as WriteTo, so a
			// NumStas of 120 still sizes just 100 entries.
			for (int a = 0; a < this.NumStas && a < NetworkInfo.MaxStations; a++) {
				nBytes += this.Stas[a].GetSerializedSize();
			}
			return nBytes;
		}

		public override string ToString()
		{
			var res = "{";
			res += "num_avlns: ";
			res += "0x" + this.NumAvlns.ToString("x2");
			res += ", ";
			res += "nid: ";
			res += this.Nid.ToString();
			res += ", ";
			res += "snid: ";
			res += "0x" + this.Snid.ToString("x2");
			res += ", ";
			res += "tei: ";
			res += "0x" + this.Tei.ToString("x2");
			res += ", ";
			res += "station_role: ";
			res += this.StationRole.ToString();
			res += ", ";
			res += "cco_addr: ";
			res += this.CcoAddr.ToString();
			res += ", ";
			res += "cco_tei: ";
			res += "0x" + this.CcoTei.ToString("x2");
			res += ", ";
			res += "num_stas: ";
			res += "0x" + this.NumStas.ToString("x2");
			res += ", ";
			res += "stas: ";
			var sep = "[";
			for (int i = 0; i < this.NumStas && i < MaxStations; i++) {
			res += sep;
			res += this.Stas[i].ToString();
			sep =", ";
			}
			res += "]";
			res += "}\n";
			return res;
		}

	}

