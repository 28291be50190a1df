/*
 * Holds one management message as a header (a version byte, a message type, then either a 16-bit
 * fmi value or a three-byte OUI) followed by one of thirteen body objects, and converts it to and
 * from a byte array. The message type decides everything. GetSize, WriteTo, ReadFrom and ToString
 * each run the same two switches on it: the first picks the header slot, the second picks the
 * body. Only the members matching the type ever reach the wire or the string. ToBytes sizes its
 * buffer with GetSize before calling WriteTo, while Parse and ParseAt build a fresh instance and
 * fill it through ReadFrom. Fields that don't match the current type are kept but ignored.
 */
using System.Linq;


// MMHeader 
public class MmeMessage
{
	/// <summary>
	/// Byte count of the OUI header slot, matching the three bytes that the header loops below
	/// write, read and print and the 3 that GetSize adds.
	/// </summary>
	public const uint OuiSize = 3u;

	// byte offset 0
	private byte mmv;
	// byte offset 1
	private MmeCodec.MmeType mmtype;
	/// <summary>
	/// The four fmi fields share one two-byte little-endian header slot, and exactly one is used,
	/// chosen by type: Fmi1 for CM_GET_KEY, Fmi2 for CM_GET_KEY_CNF, Fmi3 for CM_NW_INFO_REQ and
	/// Fmi4 for CM_NW_INFO_CNF.
	/// </summary>
	private ushort fmi1;
	private ushort fmi2;
	private ushort fmi3;
	private ushort fmi4;
	/// <summary>
	/// Starts as three zero bytes. ReadFrom fills this same array in place, so any replacement set
	/// through Oui or a constructor needs at least three elements for the header loops to index.
	/// </summary>
	private byte[] oui = new byte[3];
	// vendor specific
	private CookieMessage vs_sw_ver = new CookieMessage ();
	/// <summary>
	/// Every body starts as an empty instance, so ReadFrom can decode into it directly without
	/// allocating; per message only the one matching MessageType is sized, written, read or
	/// printed.
	/// </summary>
	private Oblania.Generated.VersionInfo vs_sw_ver_cnf = new Oblania.Generated.VersionInfo ();
	private SetKeyRequest vs_set_key = new SetKeyRequest ();
	private SetKeyResponse vs_set_key_cnf = new SetKeyResponse ();
	private NetworkInfo vs_nw_info_cnf = new NetworkInfo ();
	private KeyRequest cm_get_key = new KeyRequest ();
	private KeyExchangeMessage cm_get_key_cnf = new KeyExchangeMessage ();
	private LinkControlMessage vs_link_stats = new LinkControlMessage ();
	private LinkStatusMessage vs_link_stats_cnf = new LinkStatusMessage ();
	private ModOperation vs_module_operation = new ModOperation ();
	private ModOperationResponse vs_module_operation_cnf = new ModOperationResponse ();
	/// <summary>
	/// Body for CM_NW_INFO_CNF. CM_NW_INFO_REQ has no body case in any switch, so a message of that
	/// type carries only its header.
	/// </summary>
	private NetworkInfoSet cm_nw_info_cnf = new NetworkInfoSet ();
	private HostActionMessage vs_host_action = new HostActionMessage ();

	public byte MmeVersion
	{
		get { return mmv; }
		set { mmv = value; }
	}

	public MmeCodec.MmeType MessageType
	{
		get { return mmtype; }
		set { mmtype = value; }
	}

	public ushort Fmi1
	{
		get { return fmi1; }
		set { fmi1 = value; }
	}

	public ushort Fmi2
	{
		get { return fmi2; }
		set { fmi2 = value; }
	}

	public ushort Fmi3
	{
		get { return fmi3; }
		set { fmi3 = value; }
	}

	public ushort Fmi4
	{
		get { return fmi4; }
		set { fmi4 = value; }
	}

	/// <summary>
	/// The setter keeps the caller's array reference as given, with no copy and no length check;
	/// the header loops then index elements 0 to 2 directly.
	/// </summary>
	public byte[] Oui
	{
		get { return oui; }
		set { oui = value; }
	}

	/// <summary>
	/// Setting any body to null makes WriteTo, GetSize and ToString throw NullReferenceException
	/// once MessageType selects that body; ReadFrom likewise calls into whatever instance the field
	/// holds.
	/// </summary>
	public CookieMessage SwVerBody
	{
		get { return vs_sw_ver; }
		set { vs_sw_ver = value; }
	}

	public Oblania.Generated.VersionInfo SwVerCnfBody
	{
		get { return vs_sw_ver_cnf; }
		set { vs_sw_ver_cnf = value; }
	}

	public SetKeyRequest SetKeyBody
	{
		get { return vs_set_key; }
		set { vs_set_key = value; }
	}

	public SetKeyResponse SetKeyCnfBody
	{
		get { return vs_set_key_cnf; }
		set { vs_set_key_cnf = value; }
	}

	public NetworkInfo NwInfoCnfBody
	{
		get { return vs_nw_info_cnf; }
		set { vs_nw_info_cnf = value; }
	}

	public KeyRequest CmGetKeyBody
	{
		get { return cm_get_key; }
		set { cm_get_key = value; }
	}

	public KeyExchangeMessage CmGetKeyCnfBody
	{
		get { return cm_get_key_cnf; }
		set { cm_get_key_cnf = value; }
	}

	public LinkControlMessage LnkStatsBody
	{
		get { return vs_link_stats; }
		set { vs_link_stats = value; }
	}

	public LinkStatusMessage LnkStatsCnfBody
	{
		get { return vs_link_stats_cnf; }
		set { vs_link_stats_cnf = value; }
	}

	public ModOperation ModuleOperationBody
	{
		get { return vs_module_operation; }
		set { vs_module_operation = value; }
	}

	public ModOperationResponse ModuleOperationCnfBody
	{
		get { return vs_module_operation_cnf; }
		set { vs_module_operation_cnf = value; }
	}

	public NetworkInfoSet CmNwInfoCnfBodyProperty
	{
		get { return cm_nw_info_cnf; }
		set { cm_nw_info_cnf = value; }
	}

	public HostActionMessage HostActionBody
	{
		get { return vs_host_action; }
		set { vs_host_action = value; }
	}

	// Constructor
	public MmeMessage ()
	{
	}

	/// <summary>
	/// Each fmi overload stores its number only in Fmi1, and WriteTo emits Fmi1 only for
	/// CM_GET_KEY. For CM_GET_KEY_CNF, CM_NW_INFO_REQ or CM_NW_INFO_CNF the header slot comes from
	/// Fmi2, Fmi3 or Fmi4, still zero here, and for every other type from the OUI bytes, also still
	/// zero.
	/// </summary>
	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, ushort fmi1, CookieMessage body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.fmi1 = fmi1;
		this.vs_sw_ver = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, ushort fmi1, Oblania.Generated.VersionInfo body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.fmi1 = fmi1;
		this.vs_sw_ver_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, ushort fmi1, SetKeyRequest body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.fmi1 = fmi1;
		this.vs_set_key = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, ushort fmi1, SetKeyResponse body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.fmi1 = fmi1;
		this.vs_set_key_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, ushort fmi1, NetworkInfo body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.fmi1 = fmi1;
		this.vs_nw_info_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, ushort fmi1, KeyRequest body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.fmi1 = fmi1;
		this.cm_get_key = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, ushort fmi1, KeyExchangeMessage body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.fmi1 = fmi1;
		this.cm_get_key_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, ushort fmi1, LinkControlMessage body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.fmi1 = fmi1;
		this.vs_link_stats = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, ushort fmi1, LinkStatusMessage body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.fmi1 = fmi1;
		this.vs_link_stats_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, ushort fmi1, ModOperation body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.fmi1 = fmi1;
		this.vs_module_operation = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, ushort fmi1, ModOperationResponse body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.fmi1 = fmi1;
		this.vs_module_operation_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, ushort fmi1, NetworkInfoSet body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.fmi1 = fmi1;
		this.cm_nw_info_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, ushort fmi1, HostActionMessage body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.fmi1 = fmi1;
		this.vs_host_action = body;
	}

	/// <summary>
	/// The OUI overloads keep the array reference as passed. The overload only chooses which field
	/// holds the body; mmtype alone decides what is serialized, so mmtype must name the body's type
	/// for that body to be sized and written.
	/// </summary>
	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, byte[] oui, CookieMessage body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.oui = oui;
		this.vs_sw_ver = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, byte[] oui, Oblania.Generated.VersionInfo body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.oui = oui;
		this.vs_sw_ver_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, byte[] oui, SetKeyRequest body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.oui = oui;
		this.vs_set_key = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, byte[] oui, SetKeyResponse body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.oui = oui;
		this.vs_set_key_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, byte[] oui, NetworkInfo body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.oui = oui;
		this.vs_nw_info_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, byte[] oui, KeyRequest body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.oui = oui;
		this.cm_get_key = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, byte[] oui, KeyExchangeMessage body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.oui = oui;
		this.cm_get_key_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, byte[] oui, LinkControlMessage body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.oui = oui;
		this.vs_link_stats = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, byte[] oui, LinkStatusMessage body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.oui = oui;
		this.vs_link_stats_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, byte[] oui, ModOperation body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.oui = oui;
		this.vs_module_operation = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, byte[] oui, ModOperationResponse body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.oui = oui;
		this.vs_module_operation_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, byte[] oui, NetworkInfoSet body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.oui = oui;
		this.cm_nw_info_cnf = body;
	}

	public MmeMessage (byte mmv, MmeCodec.MmeType mmtype, byte[] oui, HostActionMessage body) : this()
	{
		this.mmv = mmv;
		this.mmtype = mmtype;
		this.oui = oui;
		this.vs_host_action = body;
	}

	/* Object to byte array.
	 * @brief Serializes the object into a byte array
	 * @detail Get a byte array representing the current object.
	 * @return A Byte array
	 */
	public byte[] ToBytes ()
	{
		// create byte array
		byte[] buffer = new byte[GetSize()];

		// The end index WriteTo returns is dropped because GetSize sized the buffer to exactly
		// what WriteTo writes.
		WriteTo (buffer, 0);
		return buffer;
	}
	/* Object into byte array
	 * @brief Serializes the object into the supplied byte array.
	 * @detail This method will fill the supplied byte array with the
	 * data from this object's variables, starting at the given index.
	 * The method returns the next byte array index after filling.
	 * @param buffer The byte array reference you want filled 
	 * @param index The index to start filling
	 * @return The next available index
	 */
	public int WriteTo (byte[] buffer, int index)
	{

		// add fields to the buffer
		index = PrimitiveCodec.WriteByteLittleEndian (buffer, index, this.MmeVersion); 
		// MmeCodec decides how many bytes the type takes. GetSize adds the same GetMmeTypeLength,
		// so the buffer from ToBytes fits.
		index = MmeCodec.WriteMmeType (buffer, index, this.MessageType); 

		int i;
		// Header slot: two fmi bytes for the four CM types listed, three OUI bytes for every other
		// type, including types with no body case.
		switch (this.MessageType) {
		case MmeCodec.MmeType.CM_GET_KEY:
			index = PrimitiveCodec.WriteUInt16LittleEndian (buffer, index, this.Fmi1); 
			break;
		case MmeCodec.MmeType.CM_GET_KEY_CNF:
			index = PrimitiveCodec.WriteUInt16LittleEndian (buffer, index, this.Fmi2); 
			break;
		case MmeCodec.MmeType.CM_NW_INFO_REQ:
			index = PrimitiveCodec.WriteUInt16LittleEndian (buffer, index, this.Fmi3); 
			break;
		case MmeCodec.MmeType.CM_NW_INFO_CNF:
			index = PrimitiveCodec.WriteUInt16LittleEndian (buffer, index, this.Fmi4); 
			break;
		default:
			// Oui[0] to Oui[2] are indexed directly, so a shorter replacement array throws
			// IndexOutOfRangeException here and a null one throws NullReferenceException.
			for (i = 0; i < 3; i++)
				index = PrimitiveCodec.WriteByteLittleEndian (buffer, index, this.Oui [i]); 
			break;
		}

		// Each body type has its own name for its write method. Adding a message type therefore
		// means adding matching cases here, in ReadFrom, in GetSize and in ToString. Types with no
		// case, such as CM_NW_INFO_REQ, end after the header.
		switch (this.MessageType) {
		case MmeCodec.MmeType.VS_SW_VER:
			index = this.SwVerBody.Serialize (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_SW_VER_CNF:
			index = this.SwVerCnfBody.WriteTo (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_SET_KEY:
			index = this.SetKeyBody.WriteTo (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_SET_KEY_CNF:
			index = this.SetKeyCnfBody.WriteTo (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_NW_INFO_CNF:
			index = this.NwInfoCnfBody.WriteTo (buffer, index); 
			break;
		case MmeCodec.MmeType.CM_GET_KEY:
			index = this.CmGetKeyBody.WriteTo (buffer, index); 
			break;
		case MmeCodec.MmeType.CM_GET_KEY_CNF:
			index = this.CmGetKeyCnfBody.Write (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_LNK_STATS:
			index = this.LnkStatsBody.Write (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_LNK_STATS_CNF:
			index = this.LnkStatsCnfBody.Write (buffer, index); 
			break;
		case MmeCodec.MmeType.CM_NW_INFO_CNF:
			index = this.CmNwInfoCnfBodyProperty.Serialize (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_MODULE_OPERATION:
			index = this.ModuleOperationBody.SerializeTo (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_MODULE_OPERATION_CNF:
			index = this.ModuleOperationCnfBody.SerializeTo (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_HOST_ACTION:
			index = this.HostActionBody.Serialize (buffer, index); 
			break;
		}
		// Returning the index just past the body lets callers place further data after this
		// message in the same buffer.
		return index;
	}
	/* Gets the object from byte array.
	 * @brief Creates an object filled with byte array data.
	 * @param buffer The Byte Array to fill in with
	 * @return The Object   
	 */
	public static MmeMessage Parse (byte[] buffer)
	{
		// Parse and ParseAt both drop the end index that ReadFrom returns; call ReadFrom on an
		// instance when the number of consumed bytes matters.
		return ParseAt (buffer, 0);
	}
	/* Gets the object from byte array.
	 * @brief Creates an object filled with byte array data.
	 * @param buffer The buffer to deserialize into the object
	 * @param index where the buffer should start
	 * @return A MmeMessage object
	 */
	public static MmeMessage ParseAt(byte[] buffer, int index)
	{
		// A fresh instance guarantees a three-byte Oui array and unused body objects for ReadFrom
		// to fill.
		MmeMessage retframe = new MmeMessage ();
		retframe.ReadFrom(buffer, index);
		return retframe;
	}
	/* Reads the object from a byte array.
	 * @brief Fills in the object with byte array data.
	 * @detail Fills in the current object's variables with the
	 * data from the byte array supplied as a parameter and returns
	 * the index after the data that was read.
	 * @param buffer The buffer to deserialize into the object
	 * @param index where the buffer should start
	 * @return the array index after deserialization
	 */
	public int ReadFrom (byte[] buffer, int index)
	{
		// The fields rather than the properties are passed, because a property cannot be an out
		// argument; the codecs write straight into mmv and mmtype.
		index = PrimitiveCodec.ReadByteLittleEndian (buffer, index, out this.mmv); 
		index = MmeCodec.ReadMmeType (buffer, index, out this.mmtype); 

		// The type just read sets the rest of the layout: it decides whether two or three header
		// bytes follow and which body reader runs, so a different type value shifts every later
		// offset.
		switch (this.MessageType) {
		case MmeCodec.MmeType.CM_GET_KEY:
			index = PrimitiveCodec.ReadUInt16LittleEndian (buffer, index, out this.fmi1); 
			break;
		case MmeCodec.MmeType.CM_GET_KEY_CNF:
			index = PrimitiveCodec.ReadUInt16LittleEndian (buffer, index, out this.fmi2); 
			break;
		case MmeCodec.MmeType.CM_NW_INFO_REQ:
			index = PrimitiveCodec.ReadUInt16LittleEndian (buffer, index, out this.fmi3); 
			break;
		case MmeCodec.MmeType.CM_NW_INFO_CNF:
			index = PrimitiveCodec.ReadUInt16LittleEndian (buffer, index, out this.fmi4); 
			break;
		default:
			// Each byte lands in the existing oui array in place, so that array must already hold
			// at least three elements when ReadFrom runs.
			int i;
			for(i=0; i<3; i++)
				index = PrimitiveCodec.ReadByteLittleEndian (buffer, index, out this.oui [i]); 
			break;
		}


		// The body is decoded into the object already held in the matching field. On a reused
		// instance, bodies of other types and fmi fields not chosen above keep whatever they held
		// before; nothing is reset.
		switch (this.MessageType) {
		case MmeCodec.MmeType.VS_SW_VER:
			index = this.SwVerBody.Deserialize (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_SW_VER_CNF:
			index = this.SwVerCnfBody.ReadFrom (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_SET_KEY:
			index = this.SetKeyBody.ReadFrom (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_SET_KEY_CNF:
			index = this.SetKeyCnfBody.ReadFrom (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_NW_INFO_CNF:
			index = this.NwInfoCnfBody.ReadFrom (buffer, index); 
			break;
		case MmeCodec.MmeType.CM_GET_KEY:
			index = this.CmGetKeyBody.ReadFrom (buffer, index); 
			break;
		case MmeCodec.MmeType.CM_GET_KEY_CNF:
			index = this.CmGetKeyCnfBody.Read (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_LNK_STATS:
			index = this.LnkStatsBody.Read (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_LNK_STATS_CNF:
			index = this.LnkStatsCnfBody.Read (buffer, index); 
			break;
		case MmeCodec.MmeType.CM_NW_INFO_CNF:
			index = this.CmNwInfoCnfBodyProperty.Deserialize (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_MODULE_OPERATION:
			index = this.ModuleOperationBody.DeserializeFrom (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_MODULE_OPERATION_CNF:
			index = this.ModuleOperationCnfBody.DeserializeFrom (buffer, index); 
			break;
		case MmeCodec.MmeType.VS_HOST_ACTION:
			index = this.HostActionBody.Deserialize (buffer, index); 
			break;
		}
		// For a type with no body case, the returned index sits right after the header.
		return index;
	}
	/* The size in bytes of the object.
	 * @detail Returns the number of bytes the object occupies
	 * when serialized.
	 * @return byte size of the object
	 */
	public int GetSize()
	{
		int size = 0;
		// count up byte sizes of the header fields and the body
		size++;
		// This mirrors WriteTo step by step: one byte for mmv, the type length from MmeCodec, then
		// 2 or 3 header bytes. For example, if GetMmeTypeLength returned 2 for VS_HOST_ACTION and
		// its body reported 10 bytes, the total would be 1 + 2 + 3 + 10 = 16.
		size += MmeCodec.GetMmeTypeLength (this.MessageType);
		// These cases must match WriteTo's first switch exactly, or ToBytes allocates a buffer of
		// the wrong length.
		switch (this.MessageType) {
		case MmeCodec.MmeType.CM_GET_KEY:
			size += 2;
			break;
		case MmeCodec.MmeType.CM_GET_KEY_CNF:
			size += 2;
			break;
		case MmeCodec.MmeType.CM_NW_INFO_REQ:
			size += 2;
			break;
		case MmeCodec.MmeType.CM_NW_INFO_CNF:
			size += 2;
			break;
		default:
			size += 3;
			break;
		}

		// Body lengths come from each body's own size method. If one disagrees with what its write
		// method emits, ToBytes either leaves trailing zero bytes in the new array or writes past
		// its end.
		switch (this.MessageType) {
		case MmeCodec.MmeType.VS_SW_VER:
			size += this.SwVerBody.GetSerializedLength (); 
			break;
		case MmeCodec.MmeType.VS_SW_VER_CNF:
			size += this.SwVerCnfBody.GetSerializedSize (); 
			break;
		case MmeCodec.MmeType.VS_SET_KEY:
			size += this.SetKeyBody.GetSerializedSize (); 
			break;
		case MmeCodec.MmeType.VS_SET_KEY_CNF:
			size += this.SetKeyCnfBody.GetSerializedSize (); 
			break;
		case MmeCodec.MmeType.VS_NW_INFO_CNF:
			size += this.NwInfoCnfBody.GetSerializedSize (); 
			break;
		case MmeCodec.MmeType.CM_GET_KEY:
			size += this.CmGetKeyBody.GetSerializedSize (); 
			break;
		case MmeCodec.MmeType.CM_GET_KEY_CNF:
			size += this.CmGetKeyCnfBody.GetSize (); 
			break;
		case MmeCodec.MmeType.VS_LNK_STATS:
			size += this.LnkStatsBody.GetSize (); 
			break;
		case MmeCodec.MmeType.VS_LNK_STATS_CNF:
			size += this.LnkStatsCnfBody.GetSize (); 
			break;
		case MmeCodec.MmeType.CM_NW_INFO_CNF:
			size += this.CmNwInfoCnfBodyProperty.GetSize (); 
			break;
		case MmeCodec.MmeType.VS_MODULE_OPERATION:
			size += this.ModuleOperationBody.GetSerializedSize (); 
			break;
		case MmeCodec.MmeType.VS_MODULE_OPERATION_CNF:
			size += this.ModuleOperationCnfBody.GetSerializedSize (); 
			break;
		case MmeCodec.MmeType.VS_HOST_ACTION:
			size += this.HostActionBody.GetSize (); 
			break;
		}
		return size;
	}
	/*! \brief This function returns a string representation 
	 * of this Object.
	 */
	public override string ToString()
	{
		// Builds a brace-delimited summary holding only the header slot and body that the type
		// selects; an mmv of 1 prints as "mmv: 0x01".
		string retstr = "{";
		// The mmv
		retstr += "mmv: " + "0x"+ this.MmeVersion.ToString ("x2");
		retstr += ", ";
		retstr += "mmtype: " + this.MessageType.ToString();
		retstr += ", ";

		switch (this.MessageType) {
		case MmeCodec.MmeType.CM_GET_KEY:
			// The x4 format pads to four hex digits, so an Fmi1 of 0x12 prints as "0x0012"; the
			// same applies to the other three fmi fields.
			retstr += "fmi1: " + "0x"+ this.Fmi1.ToString ("x4");
			break;
		case MmeCodec.MmeType.CM_GET_KEY_CNF:
			retstr += "fmi2: " + "0x"+ this.Fmi2.ToString ("x4");
			break;
		case MmeCodec.MmeType.CM_NW_INFO_REQ:
			retstr += "fmi3: " + "0x"+ this.Fmi3.ToString ("x4");
			break;
		case MmeCodec.MmeType.CM_NW_INFO_CNF:
			retstr += "fmi4: " + "0x"+ this.Fmi4.ToString ("x4");
			break;
		default:
			retstr += "oui: ";
			string cma3 = "[";
			int l3;
			// The separator starts as the opening bracket and becomes a comma after the first
			// byte, so bytes 0, 1, 2 print as "[0x00, 0x01, 0x02]".
			for(l3=0; l3<3; l3++) 			{
				retstr += cma3 + "0x" + this.Oui[l3].ToString("x2"); cma3 = ", ";
			}
			retstr += "]";
			break;
		}
		retstr += ", ";

		// Each case prints a label and then the body's own ToString. A type with no case prints
		// nothing here, so the string ends ", }" followed by the newline.
		switch (this.MessageType) {
		case MmeCodec.MmeType.VS_SW_VER:
			retstr += "vs_sw_ver_body: "; 
			retstr += this.SwVerBody.ToString ();
			break;
		case MmeCodec.MmeType.VS_SW_VER_CNF:
			retstr += "vs_sw_ver_cnf_body: "; 
			retstr += this.SwVerCnfBody.ToString ();
			break;
		case MmeCodec.MmeType.VS_SET_KEY:
			retstr += "vs_set_key_body: "; 
			retstr += this.SetKeyBody.ToString ();
			break;
		case MmeCodec.MmeType.VS_SET_KEY_CNF:
			retstr += "vs_set_key_cnf_body: "; 
			retstr += this.SetKeyCnfBody.ToString ();
			break;
		case MmeCodec.MmeType.VS_NW_INFO_CNF:
			retstr += "vs_nw_info_cnf: "; 
			retstr += this.NwInfoCnfBody.ToString ();
			break;
		case MmeCodec.MmeType.CM_GET_KEY:
			retstr += "cm_get_key_body: "; 
			retstr += this.CmGetKeyBody.ToString ();
			break;
		case MmeCodec.MmeType.CM_GET_KEY_CNF:
			retstr += "cm_get_key_cnf_body: "; 
			retstr += this.CmGetKeyCnfBody.ToString ();
			break;
		case MmeCodec.MmeType.VS_LNK_STATS:
			retstr += "vs_link_stats_body: "; 
			retstr += this.LnkStatsBody.ToString ();
			break;
		case MmeCodec.MmeType.VS_LNK_STATS_CNF:
			retstr += "vs_link_stats_cnf_body: "; 
			retstr += this.LnkStatsCnfBody.ToString ();
			break;
		case MmeCodec.MmeType.CM_NW_INFO_CNF:
			retstr += "cm_nw_info_cnf: "; 
			retstr += this.CmNwInfoCnfBodyProperty.ToString ();
			break;
		case MmeCodec.MmeType.VS_MODULE_OPERATION:
			retstr += "vs_module_operation_body: "; 
			retstr += this.ModuleOperationBody.ToString ();
			break;
		case MmeCodec.MmeType.VS_MODULE_OPERATION_CNF:
			retstr += "vs_module_operation_cnf_body: "; 
			retstr += this.ModuleOperationCnfBody.ToString ();
			break;
		case MmeCodec.MmeType.VS_HOST_ACTION:
			retstr += "vs_host_action_body: "; 
			retstr += this.HostActionBody.ToString ();
			break;
		}
		// The string ends in a newline, so joining several results puts each message on its own
		// line.
		retstr += "}\n";
		return retstr;
	}
}
