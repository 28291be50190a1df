/*
 * Binary message types for a trigger, a trigger list, local and group address lists and a periodic
 * refresh setting; each one writes itself into a byte array, reads itself back and reports its
 * encoded size. Every type follows one pattern: serialLength adds up the field sizes, toByteArray
 * allocates exactly that many bytes and calls serialize at offset 0, and serialize and deserialize
 * walk the fields in one fixed order, each step returning the offset just past what it handled.
 * fromByteArray builds an instance with the default constructor, and deserialize then fills that
 * instance's preallocated nested objects and arrays in place. TriggerMessage picks one of eleven
 * payloads by its opcode. The list types encode a one-byte count followed by at most a fixed
 * number of entries.
 */
using System;

/// <summary>
/// Wire layout is the existence value, the address, the opcode, then the one payload whose slot
/// matches that opcode; with no matching opcode nothing follows the opcode.
/// </summary>
public class TriggerMessage : SerializableBase {
	private EnumCodec.TExists exists;
	private OblaniaMessage address;
	private EnumCodec.OpcodeType triggerOpcode;
	/// <summary>
	/// One payload slot per supported opcode; serialize, deserialize, serialLength and ToString use
	/// only the slot selected by triggerOpcode, so the other slots are carried but never encoded.
	/// </summary>
	private LampStateSetting set_lamp_state_payload;
	private SetLampStateRequest fade_lamp_state_payload;
	private CommandWrapper set_all_lamp_state_payload;
	private CommandMessage2 set_master_brightness_payload;
	private CommandMessage playContent_payload;
	private KeypadMessage keypadCommand_payload;
	private TimeTriggerGroupsMessage setActiveTimeTriggerGroups_payload;
	private DimCommandRecord sals_with_dim_payload;
	private EmergencyStateRecord emergency_payload;
	private CloudButtonMessage cloudButton_payload;
	private ScaleSettings adrEndDevice_payload;

	public EnumCodec.TExists Exists {
		get { return exists; }
		set { exists = value; }
	}
	public OblaniaMessage Address {
		get { return address; }
		set { address = value; }
	}
	public EnumCodec.OpcodeType TriggerOpcode {
		get { return triggerOpcode; }
		set { triggerOpcode = value; }
	}
	public LampStateSetting SetLampState {
		get { return set_lamp_state_payload; }
		set { set_lamp_state_payload = value; }
	}
	public SetLampStateRequest FadeLampState {
		get { return fade_lamp_state_payload; }
		set { fade_lamp_state_payload = value; }
	}
	public CommandWrapper SetAllLampState {
		get { return set_all_lamp_state_payload; }
		set { set_all_lamp_state_payload = value; }
	}
	public CommandMessage2 SetMasterBrightness {
		get { return set_master_brightness_payload; }
		set { set_master_brightness_payload = value; }
	}
	public CommandMessage PlayContent {
		get { return playContent_payload; }
		set { playContent_payload = value; }
	}
	public KeypadMessage KeypadCommand {
		get { return keypadCommand_payload; }
		set { keypadCommand_payload = value; }
	}
	public TimeTriggerGroupsMessage SetActiveTimeTriggerGroups {
		get { return setActiveTimeTriggerGroups_payload; }
		set { setActiveTimeTriggerGroups_payload = value; }
	}
	public DimCommandRecord SetAllLampStateDim {
		get { return sals_with_dim_payload; }
		set { sals_with_dim_payload = value; }
	}
	public EmergencyStateRecord EmergencyMode {
		get { return emergency_payload; }
		set { emergency_payload = value; }
	}
	public CloudButtonMessage CloudButton {
		get { return cloudButton_payload; }
		set { cloudButton_payload = value; }
	}
	public ScaleSettings AdrEndDevice {
		get { return adrEndDevice_payload; }
		set { adrEndDevice_payload = value; }
	}


	/// <summary>
	/// Allocates the address and every payload slot because deserialize decodes into existing
	/// objects and cannot know in advance which slot the incoming opcode will select; exists and
	/// triggerOpcode keep their default enum values.
	/// </summary>
	public TriggerMessage() {
		address = new OblaniaMessage();
		set_lamp_state_payload = new LampStateSetting();
		fade_lamp_state_payload = new SetLampStateRequest();
		set_all_lamp_state_payload = new CommandWrapper();
		set_master_brightness_payload = new CommandMessage2();
		playContent_payload = new CommandMessage();
		keypadCommand_payload = new KeypadMessage();
		setActiveTimeTriggerGroups_payload = new TimeTriggerGroupsMessage();
		sals_with_dim_payload = new DimCommandRecord();
		emergency_payload = new EmergencyStateRecord();
		cloudButton_payload = new CloudButtonMessage();
		adrEndDevice_payload = new ScaleSettings();
    }
	/// <summary>
	/// Each of these constructors fills only its own payload slot and leaves the other ten null, so
	/// the opcode passed must be one that selects this slot; every encoding method dereferences
	/// only the selected slot.
	/// </summary>
	public TriggerMessage(EnumCodec.TExists existsValue, OblaniaMessage addressValue, EnumCodec.OpcodeType opcodeValue, LampStateSetting payload) {
		exists = existsValue;
		address = addressValue;
		triggerOpcode = opcodeValue;
		set_lamp_state_payload = payload;
	}
	public TriggerMessage(EnumCodec.TExists existsValue, OblaniaMessage addressValue, EnumCodec.OpcodeType opcodeValue, SetLampStateRequest payload) {
		exists = existsValue;
		address = addressValue;
		triggerOpcode = opcodeValue;
		fade_lamp_state_payload = payload;
	}
	public TriggerMessage(EnumCodec.TExists existsValue, OblaniaMessage addressValue, EnumCodec.OpcodeType opcodeValue, CommandWrapper payload) {
		exists = existsValue;
		address = addressValue;
		triggerOpcode = opcodeValue;
		set_all_lamp_state_payload = payload;
	}
	public TriggerMessage(EnumCodec.TExists existsValue, OblaniaMessage addressValue, EnumCodec.OpcodeType opcodeValue, CommandMessage2 payload) {
		exists = existsValue;
		address = addressValue;
		triggerOpcode = opcodeValue;
		set_master_brightness_payload = payload;
	}
	public TriggerMessage(EnumCodec.TExists existsValue, OblaniaMessage addressValue, EnumCodec.OpcodeType opcodeValue, CommandMessage payload) {
		exists = existsValue;
		address = addressValue;
		triggerOpcode = opcodeValue;
		playContent_payload = payload;
	}
	public TriggerMessage(EnumCodec.TExists existsValue, OblaniaMessage addressValue, EnumCodec.OpcodeType opcodeValue, KeypadMessage payload) {
		exists = existsValue;
		address = addressValue;
		triggerOpcode = opcodeValue;
		keypadCommand_payload = payload;
	}
	public TriggerMessage(EnumCodec.TExists existsValue, OblaniaMessage addressValue, EnumCodec.OpcodeType opcodeValue, TimeTriggerGroupsMessage payload) {
		exists = existsValue;
		address = addressValue;
		triggerOpcode = opcodeValue;
		setActiveTimeTriggerGroups_payload = payload;
	}
	public TriggerMessage(EnumCodec.TExists existsValue, OblaniaMessage addressValue, EnumCodec.OpcodeType opcodeValue, DimCommandRecord payload) {
		exists = existsValue;
		address = addressValue;
		triggerOpcode = opcodeValue;
		sals_with_dim_payload = payload;
	}
	public TriggerMessage(EnumCodec.TExists existsValue, OblaniaMessage addressValue, EnumCodec.OpcodeType opcodeValue, EmergencyStateRecord payload) {
		exists = existsValue;
		address = addressValue;
		triggerOpcode = opcodeValue;
		emergency_payload = payload;
	}
	public TriggerMessage(EnumCodec.TExists existsValue, OblaniaMessage addressValue, EnumCodec.OpcodeType opcodeValue, CloudButtonMessage payload) {
		exists = existsValue;
		address = addressValue;
		triggerOpcode = opcodeValue;
		cloudButton_payload = payload;
	}
	public TriggerMessage(EnumCodec.TExists existsValue, OblaniaMessage addressValue, EnumCodec.OpcodeType opcodeValue, ScaleSettings payload) {
		exists = existsValue;
		address = addressValue;
		triggerOpcode = opcodeValue;
		adrEndDevice_payload = payload;
	}
	/// <summary>
	/// The size is taken from serialLength before writing, so the opcode and payload must not
	/// change between the two calls or the buffer length will not fit what serialize writes.
	/// </summary>
	public byte[] toByteArray()
	{
        byte[] result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		// Header fields go first and in this order, and deserialize reads them back in the same
		// order; the opcode has to precede the payload because the reader needs it to choose a
		// slot.
		_cgen_offset = EnumCodec.WriteExistence(_cgen_dest, _cgen_offset, exists);
		_cgen_offset = address.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = EnumCodec.WriteOpcode(_cgen_dest, _cgen_offset, triggerOpcode);

		// Each test compares against a different opcode, so at most one payload is written; the
		// tests must stay in step with deserialize and serialLength for the byte counts to agree.
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetLampState) {
			_cgen_offset = set_lamp_state_payload.serialize(_cgen_dest, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_FadeLampState) {
			_cgen_offset = fade_lamp_state_payload.serialize(_cgen_dest, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampState) {
			_cgen_offset = set_all_lamp_state_payload.serialize(_cgen_dest, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetMasterBrightness) {
			_cgen_offset = set_master_brightness_payload.serialize(_cgen_dest, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_PlayContent) {
			_cgen_offset = playContent_payload.serialize(_cgen_dest, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_KeypadCommand) {
			_cgen_offset = keypadCommand_payload.serialize(_cgen_dest, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_SetActiveTimeTriggerGroups) {
			_cgen_offset = setActiveTimeTriggerGroups_payload.serialize(_cgen_dest, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampStateDim) {
			_cgen_offset = sals_with_dim_payload.serialize(_cgen_dest, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_EmergencyMode) {
			_cgen_offset = emergency_payload.serialize(_cgen_dest, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_CloudButtonCommand) {
			_cgen_offset = cloudButton_payload.serialize(_cgen_dest, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_SetADREndDeviceState) {
			_cgen_offset = adrEndDevice_payload.serialize(_cgen_dest, _cgen_offset);
		}
		
		return _cgen_offset;
	}
	
	/// <summary>
	/// Decodes from the start of the array; the end offset returned by deserialize is discarded, so
	/// callers that need to know how many bytes were used should call deserialize themselves.
	/// </summary>
	public static TriggerMessage fromByteArray(byte[] _cgen_src)
	{
		return fromByteArray(_cgen_src, 0);
	}
	public static TriggerMessage fromByteArray(byte[] _cgen_src, int _cgen_offset)
	{
		// The default constructor is required here because it preallocates the address and all
		// payload slots that deserialize writes into.
		TriggerMessage r = new TriggerMessage();
		r.deserialize(_cgen_src, _cgen_offset);
		return r;
	}
	
	/// <summary>
	/// Overwrites this instance's fields in place and returns the offset just past the decoded
	/// payload, or just past the opcode when the opcode selects no slot.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = EnumCodec.ReadExistence(_cgen_src, _cgen_offset, out exists);
		_cgen_offset = address.ReadFrom(_cgen_src, _cgen_offset);
		// The opcode read here decides which of the checks below decodes a payload; slots it does
		// not select keep whatever they held before.
		_cgen_offset = EnumCodec.ReadOpcode(_cgen_src, _cgen_offset, out triggerOpcode);

		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetLampState) {
			_cgen_offset = set_lamp_state_payload.deserialize(_cgen_src, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_FadeLampState) {
			_cgen_offset = fade_lamp_state_payload.deserialize(_cgen_src, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampState) {
			_cgen_offset = set_all_lamp_state_payload.deserialize(_cgen_src, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetMasterBrightness) {
			_cgen_offset = set_master_brightness_payload.deserialize(_cgen_src, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_PlayContent) {
			_cgen_offset = playContent_payload.deserialize(_cgen_src, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_KeypadCommand) {
			_cgen_offset = keypadCommand_payload.deserialize(_cgen_src, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_SetActiveTimeTriggerGroups) {
			_cgen_offset = setActiveTimeTriggerGroups_payload.deserialize(_cgen_src, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampStateDim) {
			_cgen_offset = sals_with_dim_payload.deserialize(_cgen_src, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_EmergencyMode) {
			_cgen_offset = emergency_payload.deserialize(_cgen_src, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_CloudButtonCommand) {
			_cgen_offset = cloudButton_payload.deserialize(_cgen_src, _cgen_offset);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_SetADREndDeviceState) {
			_cgen_offset = adrEndDevice_payload.deserialize(_cgen_src, _cgen_offset);
		}
		
		return _cgen_offset;
	}


	/// <summary>
	/// Mirrors serialize step for step; for example, a header totalling H bytes plus a selected
	/// payload of P bytes gives H + P, and an opcode with no slot gives just H.
	/// </summary>
	public int serialLength() {
		int result = 0;
		result += EnumCodec.GetExistenceSize(exists);
		result += address.GetSerializedSize();
		result += EnumCodec.GetOpcodeSize(triggerOpcode);

		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetLampState) {
			result += set_lamp_state_payload.serialLength();
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_FadeLampState) {
			result += fade_lamp_state_payload.serialLength();
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampState) {
			result += set_all_lamp_state_payload.serialLength();
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetMasterBrightness) {
			result += set_master_brightness_payload.serialLength();
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_PlayContent) {
			result += playContent_payload.serialLength();
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_KeypadCommand) {
			result += keypadCommand_payload.serialLength();
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_SetActiveTimeTriggerGroups) {
			result += setActiveTimeTriggerGroups_payload.serialLength();
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampStateDim) {
			result += sals_with_dim_payload.serialLength();
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_EmergencyMode) {
			result += emergency_payload.serialLength();
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_CloudButtonCommand) {
			result += cloudButton_payload.serialLength();
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_SetADREndDeviceState) {
			result += adrEndDevice_payload.serialLength();
		}
		
		return result;
	}


	/// <summary>
	/// Prints the three header fields, then only the active payload; when the opcode selects no
	/// slot the text ends with the trailing ", " before the closing brace and newline.
	/// </summary>
	public override string ToString()
    {
        string result = "{";
        result+="exists: ";
        result+=Convert.ToString(exists);
        result+=", ";
	    result+="address: ";
        result+=Convert.ToString(address);
        result+=", ";
	    result+="triggerOpcode: ";
        result+=Convert.ToString(triggerOpcode);
        result+=", ";

		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetLampState) {
			result+="set_lamp_state_payload: ";
			result+= Convert.ToString(set_lamp_state_payload);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_FadeLampState) {
			result+="fade_lamp_state_payload: ";
			result+= Convert.ToString(fade_lamp_state_payload);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampState) {
			result+="set_all_lamp_state_payload: ";
			result+= Convert.ToString(set_all_lamp_state_payload);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetMasterBrightness) {
			result+="set_master_brightness_payload: ";
			result+= Convert.ToString(set_master_brightness_payload);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_PlayContent) {
			result+="playContent_payload: ";
			result+= Convert.ToString(playContent_payload);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_KeypadCommand) {
			result+="keypadCommand_payload: ";
			result+= Convert.ToString(keypadCommand_payload);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_SetActiveTimeTriggerGroups) {
			result+="setActiveTimeTriggerGroups_payload: ";
			result+= Convert.ToString(setActiveTimeTriggerGroups_payload);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampStateDim) {
			result+="sals_with_dim_payload: ";
			result+= Convert.ToString(sals_with_dim_payload);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_EmergencyMode) {
			result+="emergency_payload: ";
			result+= Convert.ToString(emergency_payload);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_CloudButtonCommand) {
			result+="cloudButton_payload: ";
			result+= Convert.ToString(cloudButton_payload);
		}
		if( triggerOpcode == EnumCodec.OpcodeType.kOpcodeType_SetADREndDeviceState) {
			result+="adrEndDevice_payload: ";
			result+= Convert.ToString(adrEndDevice_payload);
		}
		
		        result+="}\n";
                return result;
    }

}

/// <summary>
/// Wire layout is a one-byte count followed by that many encoded channel entries, never more than
/// MAX_NUM_TRIGGERS of them.
/// </summary>
public class TriggerList : SerializableBase {
	/// <summary>
	/// Upper bound on entries handled by every loop below, whatever num_triggers says.
	/// </summary>
	public const uint MAX_NUM_TRIGGERS = 15;
	private byte num_triggers;
	/// <summary>
	/// The encoding methods only visit the first num_triggers entries, so later array elements are
	/// never written or read on the wire.
	/// </summary>
	private InterfaceChannel[] trigger_list = new InterfaceChannel[MAX_NUM_TRIGGERS];

	public byte TriggerCount {
		get { return num_triggers; }
		set { num_triggers = value; }
	}
	public InterfaceChannel[] Triggers {
		get { return trigger_list; }
		set { trigger_list = value; }
	}


	/// <summary>
	/// Fills all 15 slots with channel objects because deserialize decodes into existing elements
	/// rather than creating them.
	/// </summary>
	public TriggerList() {
        trigger_list = new InterfaceChannel[15];
        for(int i=0; i<trigger_list.Length; i++) {
            trigger_list[i] = new InterfaceChannel();
        }
    }
	/// <summary>
	/// Takes the caller's array as is; it must hold non-null entries for at least the first
	/// min(triggerCount, 15) positions, since the encoding loops call into those elements.
	/// </summary>
	public TriggerList(byte triggerCount, InterfaceChannel[] triggers) {
		num_triggers = triggerCount;
		trigger_list = triggers;
	}
	public byte[] toByteArray()
	{
        byte[] result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		// The count is written as stored, even when it exceeds the cap that limits the loop below.
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, num_triggers);

		// Writes entries in index order; for example, with num_triggers 3 only entries 0, 1 and 2
		// are written, and with a count of 20 only the first 15 are written.
		for(int _cgen_local_i=0; _cgen_local_i<num_triggers && _cgen_local_i< MAX_NUM_TRIGGERS; _cgen_local_i++) {
			_cgen_offset = trigger_list[_cgen_local_i].SerializeTo(_cgen_dest, _cgen_offset);
		}
		
		return _cgen_offset;
	}
	
	public static TriggerList fromByteArray(byte[] _cgen_src)
	{
		return fromByteArray(_cgen_src, 0);
	}
	public static TriggerList fromByteArray(byte[] _cgen_src, int _cgen_offset)
	{
		TriggerList r = new TriggerList();
		r.deserialize(_cgen_src, _cgen_offset);
		return r;
	}
	
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		// The count byte read here drives the loop, so slots at or beyond it keep their earlier
		// contents; for example, a count of 2 refills slots 0 and 1 and leaves slots 2 to 14
		// untouched.
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out num_triggers);

		for(int _cgen_local_i=0; _cgen_local_i<num_triggers && _cgen_local_i <MAX_NUM_TRIGGERS; _cgen_local_i++) {
			_cgen_offset = trigger_list[_cgen_local_i].DeserializeFrom(_cgen_src, _cgen_offset);
		}
		
		return _cgen_offset;
	}


	/// <summary>
	/// One byte for the count plus each encoded entry length; for example, a count of 0 gives 1
	/// byte, and a count of 3 gives 1 plus the lengths of entries 0 to 2.
	/// </summary>
	public int serialLength() {
		int result = 0;
		result += sizeof(byte);

		for(int _cgen_local_i=0; _cgen_local_i<num_triggers && _cgen_local_i < MAX_NUM_TRIGGERS; _cgen_local_i++) {
			result += trigger_list[_cgen_local_i].GetSerializedLength();
		}
		
		return result;
	}


	/// <summary>
	/// The count is printed as two hex digits (a count of 10 prints 0x0a), then the first
	/// num_triggers entries, capped at 15, inside brackets and separated by ", ".
	/// </summary>
	public override string ToString()
    {
        string result = "{";
        result+="num_triggers: ";
        result+="0x" + num_triggers.ToString("x2");
        result+=", ";
	    result+="trigger_list: ";
        // Starts as "[" so the first element gets the opening bracket and every later element gets
        // a comma; with a count of 0 the loop never runs and the closing bracket is added alone,
        // which makes "]" rather than "[]".
        String trigger_list_trail = "[";
        int _cgen_local_i;
        for(_cgen_local_i =0; _cgen_local_i < num_triggers && _cgen_local_i < MAX_NUM_TRIGGERS; _cgen_local_i++) {
            result+= trigger_list_trail;
            result+= Convert.ToString(trigger_list[_cgen_local_i]);
            trigger_list_trail = ", ";
        }
        result+="]";
        
        
        result+="}\n";
        return result;
    }

}

/// <summary>
/// Wraps a single channel value; its encoding is exactly that channel's encoding with nothing
/// before or after it.
/// </summary>
public class LocalAddressMessage : SerializableBase {
	private InterfaceChannel local_address;

	public InterfaceChannel LocalAddress {
		get { return local_address; }
		set { local_address = value; }
	}


	/// <summary>
	/// Allocates the channel because deserialize decodes into it in place.
	/// </summary>
	public LocalAddressMessage() {
		local_address = new InterfaceChannel();
    }
	public LocalAddressMessage(InterfaceChannel localAddress) {
		local_address = localAddress;
	}
	public byte[] toByteArray()
	{
        byte[] result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = local_address.SerializeTo(_cgen_dest, _cgen_offset);
		
		return _cgen_offset;
	}
	
	public static LocalAddressMessage fromByteArray(byte[] _cgen_src)
	{
		return fromByteArray(_cgen_src, 0);
	}
	public static LocalAddressMessage fromByteArray(byte[] _cgen_src, int _cgen_offset)
	{
		LocalAddressMessage r = new LocalAddressMessage();
		r.deserialize(_cgen_src, _cgen_offset);
		return r;
	}
	
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = local_address.DeserializeFrom(_cgen_src, _cgen_offset);
		
		return _cgen_offset;
	}


	public int serialLength() {
		int result = 0;
		result += local_address.GetSerializedLength();
		
		return result;
	}


	public override string ToString()
    {
        string result = "{";
        result+="local_address: ";
        result+=Convert.ToString(local_address);
        
        
        result+="}\n";
        return result;
    }

}

/// <summary>
/// Three single-byte fields written back to back, so the encoded form is always 3 bytes long.
/// </summary>
public class PeriodicRefresh : SerializableBase {
	private byte refreshPeriodInS;
	private byte active;
	private byte enabled;

	public byte RefreshPeriodInS {
		get { return refreshPeriodInS; }
		set { refreshPeriodInS = value; }
	}
	public byte Active {
		get { return active; }
		set { active = value; }
	}
	public byte Enabled {
		get { return enabled; }
		set { enabled = value; }
	}


	/// <summary>
	/// Leaves all three fields at zero; deserialize overwrites each of them.
	/// </summary>
	public PeriodicRefresh() {
    }
	public PeriodicRefresh(byte refreshPeriod, byte activeValue, byte enabledValue) {
		refreshPeriodInS = refreshPeriod;
		active = activeValue;
		enabled = enabledValue;
	}
	public byte[] toByteArray()
	{
        byte[] result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }
	/// <summary>
	/// Field order on the wire is refresh period, active flag, enabled flag, and deserialize reads
	/// them back in the same order.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, refreshPeriodInS);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, active);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, enabled);
		
		return _cgen_offset;
	}
	
	public static PeriodicRefresh fromByteArray(byte[] _cgen_src)
	{
		return fromByteArray(_cgen_src, 0);
	}
	public static PeriodicRefresh fromByteArray(byte[] _cgen_src, int _cgen_offset)
	{
		PeriodicRefresh r = new PeriodicRefresh();
		r.deserialize(_cgen_src, _cgen_offset);
		return r;
	}
	
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out refreshPeriodInS);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out active);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out enabled);
		
		return _cgen_offset;
	}


	/// <summary>
	/// Always 1 + 1 + 1 = 3, because none of the fields vary in size.
	/// </summary>
	public int serialLength() {
		int result = 0;
		result += sizeof(byte);
		result += sizeof(byte);
		result += sizeof(byte);
		
		return result;
	}


	/// <summary>
	/// Each byte is shown as two hex digits, for example a period of 30 prints as 0x1e.
	/// </summary>
	public override string ToString()
    {
        string result = "{";
        result+="refreshPeriodInS: ";
        result+="0x" + refreshPeriodInS.ToString("x2");
        result+=", ";
	    result+="active: ";
        result+="0x" + active.ToString("x2");
        result+=", ";
	    result+="enabled: ";
        result+="0x" + enabled.ToString("x2");
        
        
        result+="}\n";
        return result;
    }

}

/// <summary>
/// Wire layout is a 16-bit group value, a one-byte count, then up to MaxAddresses encoded channel
/// entries.
/// </summary>
public class GroupAddressList : SerializableBase {
	public const uint MaxAddresses = 15;
	private ushort group_logical;
	private byte num_addresses;
	/// <summary>
	/// Only the first num_addresses entries, capped at MaxAddresses, are ever encoded or decoded.
	/// </summary>
	private InterfaceChannel[] local_address_list = new InterfaceChannel[MaxAddresses];

	public ushort GroupLogical {
		get { return group_logical; }
		set { group_logical = value; }
	}
	public byte AddressCount {
		get { return num_addresses; }
		set { num_addresses = value; }
	}
	public InterfaceChannel[] Addresses {
		get { return local_address_list; }
		set { local_address_list = value; }
	}


	/// <summary>
	/// Creates all 15 channel objects up front so deserialize has elements to decode into.
	/// </summary>
	public GroupAddressList() {
        local_address_list = new InterfaceChannel[15];
        for(int i=0; i<local_address_list.Length; i++) {
            local_address_list[i] = new InterfaceChannel();
        }
    }
	/// <summary>
	/// Uses the caller's array directly; it needs non-null entries for the first min(addressCount,
	/// 15) positions.
	/// </summary>
	public GroupAddressList(ushort groupLogical, byte addressCount, InterfaceChannel[] addresses) {
		group_logical = groupLogical;
		num_addresses = addressCount;
		local_address_list = addresses;
	}
	public byte[] toByteArray()
	{
        byte[] result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		// The group value goes before the count, and deserialize must read them in that same
		// order.
		_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, group_logical);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, num_addresses);

		// The loop stops at MaxAddresses even when the stored count is larger, while the count
		// byte above is still written unchanged.
		for(int _cgen_local_i=0; _cgen_local_i<num_addresses && _cgen_local_i< MaxAddresses; _cgen_local_i++) {
			_cgen_offset = local_address_list[_cgen_local_i].SerializeTo(_cgen_dest, _cgen_offset);
		}
		
		return _cgen_offset;
	}
	
	public static GroupAddressList fromByteArray(byte[] _cgen_src)
	{
		return fromByteArray(_cgen_src, 0);
	}
	public static GroupAddressList fromByteArray(byte[] _cgen_src, int _cgen_offset)
	{
		GroupAddressList r = new GroupAddressList();
		r.deserialize(_cgen_src, _cgen_offset);
		return r;
	}
	
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		// As in serialize, the group value comes first and the count second, and the count then
		// limits how many slots are refilled.
		_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out group_logical);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out num_addresses);

		for(int _cgen_local_i=0; _cgen_local_i<num_addresses && _cgen_local_i <MaxAddresses; _cgen_local_i++) {
			_cgen_offset = local_address_list[_cgen_local_i].DeserializeFrom(_cgen_src, _cgen_offset);
		}
		
		return _cgen_offset;
	}


	/// <summary>
	/// Two bytes for the group value and one for the count, plus each entry's length; for example,
	/// a count of 3 gives 3 plus the lengths of entries 0 to 2.
	/// </summary>
	public int serialLength() {
		int result = 0;
		result += sizeof(ushort);
		result += sizeof(byte);

		for(int _cgen_local_i=0; _cgen_local_i<num_addresses && _cgen_local_i < MaxAddresses; _cgen_local_i++) {
			result += local_address_list[_cgen_local_i].GetSerializedLength();
		}
		
		return result;
	}


	/// <summary>
	/// The group value is printed as four hex digits (258 prints as 0x0102) and the count as two,
	/// followed by the bracketed entries.
	/// </summary>
	public override string ToString()
    {
        string result = "{";
        result+="group_logical: ";
        result+="0x" + group_logical.ToString("x4");
        result+=", ";
	    result+="num_addresses: ";
        result+="0x" + num_addresses.ToString("x2");
        result+=", ";
	    result+="local_address_list: ";
        String local_address_list_trail = "[";
        int _cgen_local_i;
        for(_cgen_local_i =0; _cgen_local_i < num_addresses && _cgen_local_i < MaxAddresses; _cgen_local_i++) {
            result+= local_address_list_trail;
            result+= Convert.ToString(local_address_list[_cgen_local_i]);
            local_address_list_trail = ", ";
        }
        result+="]";
        
        
        result+="}\n";
        return result;
    }

}

/// <summary>
/// Like GroupAddressList, but its entries are bare 16-bit values rather than channel objects, so
/// every entry takes a fixed two bytes.
/// </summary>
public class LogicalGroupAddresses : SerializableBase {
	public const uint MaxLogicalAddresses = 45;
	private ushort group_logical;
	private byte num_addresses;
	/// <summary>
	/// Allocated by this initializer because the parameterless constructor adds nothing;
	/// deserialize writes straight into these elements through out.
	/// </summary>
	private ushort[] logical_address_list = new ushort[45];

	public ushort GroupLogical {
		get { return group_logical; }
		set { group_logical = value; }
	}
	public byte AddressCount {
		get { return num_addresses; }
		set { num_addresses = value; }
	}
	public ushort[] LogicalAddresses {
		get { return logical_address_list; }
		set { logical_address_list = value; }
	}


	/// <summary>
	/// Relies on the field initializer for the 45-element array; the count and group value start at
	/// zero.
	/// </summary>
	public LogicalGroupAddresses() {
    }
	public LogicalGroupAddresses(ushort groupLogical, byte addressCount, ushort[] logicalAddresses) {
		group_logical = groupLogical;
		num_addresses = addressCount;
		logical_address_list = logicalAddresses;
	}
	public byte[] toByteArray()
	{
        byte[] result = new byte[serialLength()];
        serialize(result, 0);
        return result;
    }
	/// <summary>
	/// Writes the group value, the count, then one 16-bit value per entry up to the cap of 45.
	/// </summary>
	public int serialize(byte[] _cgen_dest, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, group_logical);
		_cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, num_addresses);

		// For example, a count of 2 with entries 5 and 9 writes those two values after the header;
		// a count of 50 writes only the first 45 entries.
		for(int _cgen_local_i=0; _cgen_local_i<num_addresses && _cgen_local_i< MaxLogicalAddresses; _cgen_local_i++) {
			_cgen_offset = PrimitiveCodec.WriteUInt16(_cgen_dest, _cgen_offset, logical_address_list[_cgen_local_i]);
		}
		
		return _cgen_offset;
	}
	
	public static LogicalGroupAddresses fromByteArray(byte[] _cgen_src)
	{
		return fromByteArray(_cgen_src, 0);
	}
	public static LogicalGroupAddresses fromByteArray(byte[] _cgen_src, int _cgen_offset)
	{
		LogicalGroupAddresses r = new LogicalGroupAddresses();
		r.deserialize(_cgen_src, _cgen_offset);
		return r;
	}
	
	/// <summary>
	/// Decodes directly into the existing array, so a caller-supplied array shorter than the
	/// decoded count (capped at 45) would be indexed past its end.
	/// </summary>
	public int deserialize(byte[] _cgen_src, int _cgen_offset) {
		_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out group_logical);
		_cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out num_addresses);

		for(int _cgen_local_i=0; _cgen_local_i<num_addresses && _cgen_local_i <MaxLogicalAddresses; _cgen_local_i++) {
			_cgen_offset = PrimitiveCodec.ReadUInt16(_cgen_src, _cgen_offset, out logical_address_list[_cgen_local_i]);
		}
		
		return _cgen_offset;
	}


	/// <summary>
	/// Fixed arithmetic: 2 + 1 + 2 × min(count, 45); for example, a count of 4 gives 11 bytes and a
	/// count of 50 gives 93.
	/// </summary>
	public int serialLength() {
		int result = 0;
		result += sizeof(ushort);
		result += sizeof(byte);

		for(int _cgen_local_i=0; _cgen_local_i<num_addresses && _cgen_local_i < MaxLogicalAddresses; _cgen_local_i++) {
			result += sizeof(ushort);
		}
		
		return result;
	}


	/// <summary>
	/// Entries are printed as four-digit hex values inside brackets, using the same
	/// trailing-separator pattern as the other list types.
	/// </summary>
	public override string ToString()
    {
        string result = "{";
        result+="group_logical: ";
        result+="0x" + group_logical.ToString("x4");
        result+=", ";
	    result+="num_addresses: ";
        result+="0x" + num_addresses.ToString("x2");
        result+=", ";
	    result+="logical_address_list: ";
        String logical_address_list_trail = "[";
        int _cgen_local_i;
        for(_cgen_local_i =0; _cgen_local_i < num_addresses && _cgen_local_i < MaxLogicalAddresses; _cgen_local_i++) {
            result+= logical_address_list_trail;
            result+= "0x" + logical_address_list[_cgen_local_i].ToString("x4");
            logical_address_list_trail = ", ";
        }
        result+="]";
        
        
        result+="}\n";
        return result;
    }

}
