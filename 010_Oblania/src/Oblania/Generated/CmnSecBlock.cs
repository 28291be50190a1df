/*
 * Defines message payload types that each write their fields into a byte buffer and read them back
 * in the same order. In each type, WriteTo and ReadFrom walk the fields in one fixed sequence and
 * pass along an offset; every codec or child call returns the position just past its field, and
 * that position becomes the next start. GetSerializedSize adds up the same byte counts, so
 * Serialize can allocate a buffer of exactly the right size. Nested payloads such as device
 * addresses, network ids and station entries encode themselves at the current offset, so a
 * composite's size is the sum of its children's sizes. Some parts vary: array lengths are bounded
 * by a length or count byte and a cap, and SetKeyRequest carries extra fields only for one PEKS
 * value.
 */
using System;

namespace Oblania.Generated {
	/// <summary>
	/// Holds a version report: three leading bytes, a version string of VerLength valid bytes,
	/// three 32-bit words and six reserved 32-bit words. Only the first VerLength bytes of Version
	/// are encoded, so the encoded size depends on VerLength.
	/// </summary>
	public class VersionInfo
{
    /// <summary>
    /// Cap on the number of version bytes encoded. VerLength is a byte and can reach 255, but a
    /// value of 255 still moves only 254 bytes.
    /// </summary>
    public const UInt32 MaxVersionLength = 254u;
    /// <summary>
    /// Number of reserved 32-bit words; all of them are always encoded, which adds 24 bytes.
    /// </summary>
    public const UInt32 RsvdCount = 6u;

		private byte status;
		private byte deviceClass;
		/// <summary>
		/// Count of valid bytes in the version array. It controls the loops in WriteTo, ReadFrom,
		/// GetSerializedSize and ToString, so it must not exceed the length of the array behind
		/// Version.
		/// </summary>
		private byte verLength;
		private UInt32 ident;
		private UInt32 steppingNum;
		private UInt32 cookie;

		/// <summary>
		/// Mgmt Version Request Success
		/// </summary>
		public byte Status { get { return status; } set { status = value; } }

		/// <summary>
		/// Mgmt agent device class
		/// </summary>
		public byte DeviceClass { get { return deviceClass; } set { deviceClass = value; } }

		/// <summary>
		/// Valid length of the version string 
		/// </summary>
		public byte VerLength { get { return verLength; } set { verLength = value; } }

		/// <summary>
		/// Mgmt agent version
		/// </summary>
		public byte[] Version {
			get { return version; } // fixed length MaxVersionLength
			set { version = value; }
		}

		/// <summary>
		/// Allocated at full capacity so ReadFrom can fill it in place on a fresh instance. If the
		/// setter or the full constructor replaces it, the new array must have at least
		/// min(VerLength, 254) elements.
		/// </summary>
		private byte[] version = new byte[MaxVersionLength];

		/// <summary>
		/// Mgmt agent identification
		/// </summary>
		public UInt32 Ident { get { return ident; } set { ident = value; } }

		/// <summary>
		/// Mgmt agent version stepping number
		/// </summary>
		public UInt32 SteppingNum { get { return steppingNum; } set { steppingNum = value; } }

		/// <summary>
		/// Mgmt cookie
		/// </summary>
		public UInt32 Cookie { get { return cookie; } set { cookie = value; } }

		public UInt32[] Rsvd { get { return rsvd; } set { rsvd = value; } }
		/// <summary>
		/// Preallocated to six words for the same reason; encoding and decoding always index
		/// exactly six elements.
		/// </summary>
		private UInt32[] rsvd = new UInt32[RsvdCount];

		/// <summary>
		/// Constructors
		/// </summary>
		public VersionInfo() {}
		/// <summary>
		/// Keeps the caller's arrays by reference. Chaining to this() runs the field initializers
		/// first, and the assignments below then replace the preallocated arrays.
		/// </summary>
		public VersionInfo(byte status,byte deviceClass,byte verLength,byte[] version,UInt32 ident,UInt32 steppingNum,UInt32 cookie,UInt32[] rsvd) : this()
		{
			this.status			= status;
			this.deviceClass		= deviceClass;
			this.verLength		= verLength;
			this.version				= version;
			this.ident				= ident;
			this.steppingNum		= steppingNum;
			this.cookie			= cookie;
			this.rsvd					= rsvd;
		}

		/// <summary>
		/// Methods
		/// </summary>
		public byte[] Serialize()
		{
			// Sizes the buffer with GetSerializedSize and then writes from offset zero. The two
			// methods must count the same fields; if WriteTo wrote more than was counted, the
			// buffer would be too small.
			byte[] b = new byte[GetSerializedSize()];
			WriteTo(b, 0);
			return b;
		}

		/// <summary>
		/// Writes the fields in wire order starting at offset and returns the offset just past the
		/// last one, so several payloads can be chained in one buffer. The buffer needs
		/// GetSerializedSize free bytes from offset onward.
		/// </summary>
		public int WriteTo(byte[] buffer, int offset)
		{
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.Status);
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.DeviceClass);
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.VerLength);
			// Copies min(VerLength, 254) bytes. For VerLength 10, only Version[0] through
			// Version[9] are written and the rest of the array is ignored.
			for (int a = 0; a < this.VerLength && a < 254; a++) {
				offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.Version[a]);
			}
			offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.Ident);
			offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.SteppingNum);
			offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.Cookie);
			// All six reserved words are written whatever they hold, 24 bytes in total.
			for (int a = 0; a < 6; a++) {
				offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.Rsvd[a]);
			}
			return offset;
		}

		/// <summary>
		/// Reads from the start of the buffer; any bytes after the last field are left unread.
		/// </summary>
		public static VersionInfo Deserialize(byte[] buffer)
		{
			return DeserializeAt(buffer, 0);
		}

		public static VersionInfo DeserializeAt(byte[] buffer, int offset)
		{
			// The parameterless constructor provides the preallocated arrays that ReadFrom then
			// fills element by element.
			VersionInfo outObj = new VersionInfo();
			outObj.ReadFrom(buffer, offset);
			return outObj;
		}

		/// <summary>
		/// Mirrors WriteTo: it reads the fields in the same order directly into the backing fields
		/// and returns the offset after the last one. The length byte must be read before the
		/// version bytes because it decides how many of them follow.
		/// </summary>
		public int ReadFrom(byte[] buffer, int offset)
		{
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.status);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.deviceClass);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.verLength);
			// Only the first min(VerLength, 254) elements are overwritten, so version bytes past
			// the new length keep their earlier contents.
			for (int a = 0; a < this.VerLength && a < 254; a++) {
				offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.version[a]);
			}
			offset = PrimitiveCodec.ReadUInt32LittleEndian(buffer, offset, out this.ident);
			offset = PrimitiveCodec.ReadUInt32LittleEndian(buffer, offset, out this.steppingNum);
			offset = PrimitiveCodec.ReadUInt32LittleEndian(buffer, offset, out this.cookie);
			for (int a = 0; a < 6; a++) {
				offset = PrimitiveCodec.ReadUInt32LittleEndian(buffer, offset, out this.rsvd[a]);
			}
			return offset;
		}

		/// <summary>
		/// Adds up exactly what WriteTo writes: three single bytes, the capped version bytes, 12
		/// bytes for the three words and 24 for the reserved words. For VerLength 10 this gives 3 +
		/// 10 + 12 + 24 = 49 bytes; for VerLength 255 it gives 3 + 254 + 36 = 293.
		/// </summary>
		public int GetSerializedSize()
		{
			int nBytes = 0;
			nBytes += 1;
			nBytes += 1;
			nBytes += 1;
			nBytes += (int)Math.Min((int)this.VerLength, VersionInfo.MaxVersionLength);
			nBytes += 4;
			nBytes += 4;
			nBytes += 4;
			nBytes += 4 * (int)VersionInfo.RsvdCount;
			return nBytes;
		}

		/// <summary>
		/// Builds debug text with each value in lower-case hex padded to its width (two digits per
		/// byte, eight per 32-bit word). The text ends with a newline.
		/// </summary>
		public override string ToString()
		{
			var res = "{";
			res += "mstatus: ";
			res += "0x" + this.Status.ToString("x2");
			res += ", ";
			res += "mdevice_class: ";
			res += "0x" + this.DeviceClass.ToString("x2");
			res += ", ";
			res += "mverlength: ";
			res += "0x" + this.VerLength.ToString("x2");
			res += ", ";
			res += "mversion: ";
			var sep = "[";
			// Prints only the valid version bytes, using the same cap as the encoder.
			for (int i = 0; i < this.VerLength && i < MaxVersionLength; i++) {
			res += sep;
			res += "0x" + this.Version[i].ToString("x2");
			sep =", ";
			}
			res += "]";
			res += ", ";
			res += "ident: ";
			res += "0x" + this.Ident.ToString("x8");
			res += ", ";
			res += "stepping_num: ";
			res += "0x" + this.SteppingNum.ToString("x8");
			res += ", ";
			res += "cookie: ";
			res += "0x" + this.Cookie.ToString("x8");
			res += ", ";
			res += "rsvd: ";
			var sep2 = "[";
			for (int i = 0; i < RsvdCount; i++) {
			res += sep2;
			res += "0x" + this.Rsvd[i].ToString("x8");
			sep2 =", ";
			}
			res += "]";
			res += "}\n";
			return res;
		}

	}
}

	/// <summary>
	/// Request to install a network key: an EKS byte, the 16-byte NMK and a PEKS value. When PEKS
	/// is PEKS_RemoteKeySet, a destination device address and a 16-byte DAK follow. The PEKS value
	/// therefore decides both the layout and the size.
	/// </summary>
	public class SetKeyRequest
{
    /// <summary>
    /// Key length; WriteTo and ReadFrom always move exactly this many bytes, whatever the actual
    /// length of the array.
    /// </summary>
    public const UInt32 NmkLength = 16u;
    public const UInt32 DakLength = 16u;

		private byte eks;
		/// <summary>
		/// Decides whether the destination address and DAK are encoded, so it must be set before
		/// GetSerializedSize or Serialize is called.
		/// </summary>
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

		/// <summary>
		/// Preallocated so ReadFrom can fill it on a fresh instance; any replacement array must
		/// hold at least NmkLength bytes.
		/// </summary>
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

		/// <summary>
		/// Allocated even when PEKS leaves the address off the wire, so ReadFrom can decode into it
		/// without creating a new object.
		/// </summary>
		private DeviceAddress destMac = new DeviceAddress();

		private byte[] dak = new byte[DakLength];

		/// <summary>
		/// Constructors
		/// </summary>
		public SetKeyRequest() {}
		/// <summary>
		/// Stores the given arrays and address by reference. Null for destMac or dak only works
		/// when peks is not PEKS_RemoteKeySet, because only then do the encoding, sizing and
		/// ToString code leave them untouched.
		/// </summary>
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

		/// <summary>
		/// Writes EKS, the full key and the PEKS value, then appends the conditional fields.
		/// Returns the offset after the last byte written.
		/// </summary>
		public int WriteTo(byte[] buffer, int offset)
		{
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.Eks);
			for (int a = 0; a < NmkLength; a++) {
				offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.Nmk[a]);
			}
			// The PEKS codec returns the advanced offset, so the field's width is whatever that
			// codec uses; GetSetKeyPeksLength reports the same width in GetSerializedSize.
			offset = MmeCodec.WriteSetKeyPeks(buffer, offset, this.Peks);
			// The address comes before the DAK. Both conditions test the same value, so either
			// both fields are written or neither is.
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

		/// <summary>
		/// Decodes in the same order as WriteTo. PEKS must be read before the conditional fields
		/// because its decoded value decides whether address and DAK bytes are present; if they are
		/// absent, those fields keep their earlier contents.
		/// </summary>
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

		/// <summary>
		/// With PEKS width p and address size a, the remote case totals 1 + 16 + p + a + 16 = 33 +
		/// p + a bytes, and any other PEKS value gives 17 + p.
		/// </summary>
		public int GetSerializedSize()
		{
			int nBytes = 0;
			nBytes += 1;
			// This literal 16 matches NmkLength, and the two must change together.
			nBytes += 16;
			nBytes += MmeCodec.GetSetKeyPeksLength(this.Peks);
			if (this.Peks == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
				nBytes += this.DestMac.GetSerializedSize();
			}
			if (this.Peks == MmeCodec.SetKeyPeks.PEKS_RemoteKeySet) {
				// This literal 16 matches DakLength, and the two must change together.
				nBytes += 16;
			}
			return nBytes;
		}

		/// <summary>
		/// Prints the address and DAK only for PEKS_RemoteKeySet, which matches what the encoding
		/// carries.
		/// </summary>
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
	/// Response carrying a single set-key status. Its encoded size is whatever the status codec
	/// reports for that value.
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

		/// <summary>
		/// There is only one field, so the returned offset is the input offset plus the status
		/// width.
		/// </summary>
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
	/// One station in a network list: a device address, a TEI byte, a second device address and two
	/// rate bytes, encoded in that order. Its size is twice the address size plus 3.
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

		/// <summary>
		/// Both addresses are allocated up front because ReadFrom decodes into the existing objects
		/// and does not create new ones.
		/// </summary>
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
		/// Each address field is written by the address's own WriteTo at the current offset, so its
		/// width comes from that type.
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
			offset = this.Addr.ReadFrom(buffer, offset);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.tei);
			offset = this.FstBda.ReadFrom(buffer, offset);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.avgPhyDrTx);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.avgPhyDrRx);
			return offset;
		}

		/// <summary>
		/// Must equal the number of bytes WriteTo writes, because NetworkInfo adds this value once
		/// per station to size its buffer.
		/// </summary>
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
	/// Fixed seven-byte network identifier, copied byte for byte with no length prefix.
	/// </summary>
	public class NetworkId
{
    public const UInt32 NidLength = 7u;

		public byte[] Nid { get { return nid; } set { nid = value; } }
		/// <summary>
		/// Encoding and decoding touch exactly NidLength elements, so any array assigned here must
		/// be at least that long.
		/// </summary>
		private byte[] nid = new byte[NidLength];

		/// <summary>
		/// Constructors
		/// </summary>
		public NetworkId() {}
		public NetworkId(byte[] nid) : this()
		{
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

		/// <summary>
		/// This literal 7 matches NidLength, and the two must change together.
		/// </summary>
		public int GetSerializedSize()
		{
			int nBytes = 0;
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
	/// Network status: header fields, a count byte NumStas, then that many station entries, capped
	/// at MaxStations. The station list is the only variable-length part of the encoding.
	/// </summary>
	public class NetworkInfo
{
    /// <summary>
    /// Upper limit on the entries processed. NumStas is a byte and can reach 255, but every loop
    /// stops at 100.
    /// </summary>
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

		/// <summary>
		/// Fixed-capacity array; only the first min(NumStas, 100) entries are encoded or printed.
		/// </summary>
		private StationEntry[] stas = new StationEntry[MaxStations]; // array has max MaxStations

		/// <summary>
		/// Fills all 100 slots with empty entries so ReadFrom can decode into Stas[a] in place
		/// without allocating.
		/// </summary>
		public NetworkInfo()
		{
			for (int a=0; a < this.Stas.Length; a++) {
				Stas[a] = new StationEntry();
			}
		}
		/// <summary>
		/// Calls this() first, which allocates 100 entries, and then replaces the array with the
		/// caller's. That array must hold at least min(numStas, 100) non-null entries for encoding
		/// and sizing to work.
		/// </summary>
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

		/// <summary>
		/// Writes the header fields and the count byte, then the counted stations back to back.
		/// Returns the offset after the last station.
		/// </summary>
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
			// For NumStas 3, this writes Stas[0], Stas[1] and Stas[2] and ignores the remaining
			// slots.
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

		/// <summary>
		/// The count must be decoded before the list because it decides how many entries to read.
		/// Entries are decoded into the existing StationEntry objects, and slots past the count
		/// keep their earlier contents.
		/// </summary>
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
			for (int a = 0; a < this.NumStas && a < NetworkInfo.MaxStations; a++) {
				offset = this.Stas[a].ReadFrom(buffer, offset);
			}
			return offset;
		}

		/// <summary>
		/// The header is 1 + NID size (7) + 1 + 1 + role width + CCo address size + 1 + 1 bytes,
		/// followed by one StationEntry size per counted station. For NumStas 3, that adds three
		/// entry sizes, each twice the address size plus 3.
		/// </summary>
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
			// Prints only the counted stations, and each entry's text includes its own trailing
			// newline.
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

	/// <summary>
	/// Key-exchange request: request type, key type, seven-byte network id, 32-bit nonce, protocol
	/// id byte, 16-bit run number and message number byte. The two enum fields take whatever width
	/// their codecs report; everything else is fixed.
	/// </summary>
	public class KeyRequest
{
		private MmeCodec.KeyRequestType requestType;
		private MmeCodec.KeyType requestedKeyType;
		private UInt32 nonce;
		private byte protocolId;
		private UInt16 protocolRunNum;
		private byte protocolMessageNum;

		public MmeCodec.KeyRequestType RequestType { get { return requestType; } set { requestType = value; } }

		public MmeCodec.KeyType RequestedKeyType { get { return requestedKeyType; } set { requestedKeyType = value; } }

		public NetworkId Nid {
			get { return nid; }
			set { nid = value; }
		}
		private NetworkId nid = new NetworkId();

		public UInt32 Nonce { get { return nonce; } set { nonce = value; } }

		public byte ProtocolId { get { return protocolId; } set { protocolId = value; } }

		/// <summary>
		/// Protocol run number (starts at 0x0001).
		/// Shall be 0x0000 for prefatory request transaction.
		/// 0xFFFF for the CCo Key Ready
		/// </summary>
		public UInt16 ProtocolRunNum { get { return protocolRunNum; } set { protocolRunNum = value; } }

		/// <summary>
		/// Protocol message number (starts at 0x01)
		/// </summary>
		public byte ProtocolMessageNum { get { return protocolMessageNum; } set { protocolMessageNum = value; } }

		/// <summary>
		/// Constructors
		/// </summary>
		public KeyRequest() {}
		public KeyRequest(MmeCodec.KeyRequestType requestType,MmeCodec.KeyType requestedKeyType,NetworkId nid,UInt32 nonce,byte protocolId,UInt16 protocolRunNum,byte protocolMessageNum) : this()
		{
			this.requestType			= requestType;
			this.requestedKeyType			= requestedKeyType;
			this.nid			= nid;
			this.nonce			= nonce;
			this.protocolId			= protocolId;
			this.protocolRunNum			= protocolRunNum;
			this.protocolMessageNum			= protocolMessageNum;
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
		/// This field order defines the wire layout, and ReadFrom and GetSerializedSize follow the
		/// same sequence.
		/// </summary>
		public int WriteTo(byte[] buffer, int offset)
		{
			offset = MmeCodec.WriteKeyRequestType(buffer, offset, this.RequestType);
			offset = MmeCodec.WriteKeyType(buffer, offset, this.RequestedKeyType);
			offset = this.Nid.WriteTo(buffer, offset);
			offset = PrimitiveCodec.WriteUInt32LittleEndian(buffer, offset, this.Nonce);
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.ProtocolId);
			offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, this.ProtocolRunNum);
			offset = PrimitiveCodec.WriteByteLittleEndian(buffer, offset, this.ProtocolMessageNum);
			return offset;
		}

		public static KeyRequest Deserialize(byte[] buffer)
		{
			return DeserializeAt(buffer, 0);
		}

		public static KeyRequest DeserializeAt(byte[] buffer, int offset)
		{
			KeyRequest outObj = new KeyRequest();
			outObj.ReadFrom(buffer, offset);
			return outObj;
		}

		/// <summary>
		/// Decodes the network id into the existing Nid object created by the parameterless
		/// constructor.
		/// </summary>
		public int ReadFrom(byte[] buffer, int offset)
		{
			offset = MmeCodec.ReadKeyRequestType(buffer, offset, out this.requestType);
			offset = MmeCodec.ReadKeyType(buffer, offset, out this.requestedKeyType);
			offset = this.Nid.ReadFrom(buffer, offset);
			offset = PrimitiveCodec.ReadUInt32LittleEndian(buffer, offset, out this.nonce);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.protocolId);
			offset = PrimitiveCodec.ReadUInt16LittleEndian(buffer, offset, out this.protocolRunNum);
			offset = PrimitiveCodec.ReadByteLittleEndian(buffer, offset, out this.protocolMessageNum);
			return offset;
		}

		/// <summary>
		/// Size is the two enum widths plus 15 fixed bytes: 7 for the network id, 4 for the nonce,
		/// then 1, 2 and 1 for the protocol fields.
		/// </summary>
		public int GetSerializedSize()
		{
			int nBytes = 0;
			nBytes += MmeCodec.GetKeyRequestTypeLength(this.RequestType);
			nBytes += MmeCodec.GetKeyTypeLength(this.RequestedKeyType);
			nBytes += this.Nid.GetSerializedSize();
			nBytes += 4;
			nBytes += 1;
			nBytes += 2;
			nBytes += 1;
			return nBytes;
		}

		public override string ToString()
		{
			var res = "{";
			res += "request_type: ";
			res += this.RequestType.ToString();
			res += ", ";
			res += "requested_key_type: ";
			res += this.RequestedKeyType.ToString();
			res += ", ";
			res += "nid: ";
			res += this.Nid.ToString();
			res += ", ";
			res += "nonce: ";
			res += "0x" + this.Nonce.ToString("x8");
			res += ", ";
			res += "protocol_id: ";
			res += "0x" + this.ProtocolId.ToString("x2");
			res += ", ";
			res += "protocol_run_num: ";
			res += "0x" + this.ProtocolRunNum.ToString("x4");
			res += ", ";
			res += "protocol_message_num: ";
			res += "0x" + this.ProtocolMessageNum.ToString("x2");
			res += "}\n";
			return res;
		}

	
    // The same length as GetSerializedSize.
    public int GetSize() { return GetSerializedSize(); }
}
