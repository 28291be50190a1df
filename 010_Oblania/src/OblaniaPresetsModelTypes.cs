using System;
using System.Linq;

public class CommandPacket: IRecordSerializer{
	private EnumCodec.TExists existsValue;
	private EnumCodec.OpcodeType opcodeValue;

	public EnumCodec.TExists Exists{get {return existsValue;} set {existsValue = value;}} ///< presence flag
	public Message4 Header{get; set;}
	public EnumCodec.OpcodeType Opcode{get {return opcodeValue;} set {opcodeValue = value;}} ///< type of opcode selected  
	public LampStateRequest ControlSetLampStateBody{get; set;} ///< KOpcode_ControlSetLampState 
	public SetLampStateRequest FadeLampStateBody{get; set;} ///< KOpcode_FadeLampState 
	public PayloadContainer ControlSetAllLampStateBody{get; set;} ///< KOpcode_ControlSetAllLampState 
	public NestedStatePayload ControlSetMasterBrightnessBody{get; set;} ///< KOpcode_ControlSetMasterBrightness 
	public ContentWrapper PlayContentBody{get; set;} ///< KOpcode_PlayContent 
	public KeypadCommandMessage KeypadCommandBody{get; set;} ///< KOpcode_KeypadCommand 
	public TimeTriggerGroupsMessage SetActiveTimeTriggerGroupsBody{get; set;} ///< KOpcode_SetActiveTimeTriggerGroups 
	public TaggedRecord ControlSetAllLampStateDimBody{get; set;} ///< KOpcode_ControlSetAllLampStateDim 
	public EmergencyStateRecord EmergencyModeBody{get; set;} ///< KOpcode_EmergencyMode 
	public CloudButtonMessage CloudButtonBody{get; set;} ///< KOpcode_CloudButtonCommand 
	public BytePair SetADREndDeviceStateBody{get; set;} ///< KOpcode_SetADREndDeviceState 

	/// <summary>
	/// CommandPacket constructor
	/// </summary>
	public CommandPacket(){
		Header = new Message4();
		ControlSetLampStateBody = new LampStateRequest();
		FadeLampStateBody = new SetLampStateRequest();
		ControlSetAllLampStateBody = new PayloadContainer();
		ControlSetMasterBrightnessBody = new NestedStatePayload();
		PlayContentBody = new ContentWrapper();
		KeypadCommandBody = new KeypadCommandMessage();
		SetActiveTimeTriggerGroupsBody = new TimeTriggerGroupsMessage();
		ControlSetAllLampStateDimBody = new TaggedRecord();
		EmergencyModeBody = new EmergencyStateRecord();
		CloudButtonBody = new CloudButtonMessage();
		SetADREndDeviceStateBody = new BytePair();
	}
	/// <summary>
	/// CommandPacket constructor with parameters
	/// </summary>
	public CommandPacket(EnumCodec.TExists exists,Message4 header,EnumCodec.OpcodeType opcode,LampStateRequest body){
		// Only the header and the one given body are set. The other body properties stay null, so
		// Opcode must select this body, or serialize, serialLength and ToString will dereference
		// null.
		Exists = exists;
		Header = header;
		Opcode = opcode;
		ControlSetLampStateBody = body;
	}
	/// <summary>
	/// CommandPacket constructor with parameters
	/// </summary>
	public CommandPacket(EnumCodec.TExists exists,Message4 header,EnumCodec.OpcodeType opcode,SetLampStateRequest body){
		Exists = exists;
		Header = header;
		Opcode = opcode;
		FadeLampStateBody = body;
	}
	/// <summary>
	/// CommandPacket constructor with parameters
	/// </summary>
	public CommandPacket(EnumCodec.TExists exists,Message4 header,EnumCodec.OpcodeType opcode,PayloadContainer body){
		Exists = exists;
		Header = header;
		Opcode = opcode;
		ControlSetAllLampStateBody = body;
	}
	/// <summary>
	/// CommandPacket constructor with parameters
	/// </summary>
	public CommandPacket(EnumCodec.TExists exists,Message4 header,EnumCodec.OpcodeType opcode,NestedStatePayload body){
		Exists = exists;
		Header = header;
		Opcode = opcode;
		ControlSetMasterBrightnessBody = body;
	}
	/// <summary>
	/// CommandPacket constructor with parameters
	/// </summary>
	public CommandPacket(EnumCodec.TExists exists,Message4 header,EnumCodec.OpcodeType opcode,ContentWrapper body){
		Exists = exists;
		Header = header;
		Opcode = opcode;
		PlayContentBody = body;
	}
	/// <summary>
	/// CommandPacket constructor with parameters
	/// </summary>
	public CommandPacket(EnumCodec.TExists exists,Message4 header,EnumCodec.OpcodeType opcode,KeypadCommandMessage body){
		Exists = exists;
		Header = header;
		Opcode = opcode;
		KeypadCommandBody = body;
	}
	/// <summary>
	/// CommandPacket constructor with parameters
	/// </summary>
	public CommandPacket(EnumCodec.TExists exists,Message4 header,EnumCodec.OpcodeType opcode,TimeTriggerGroupsMessage body){
		Exists = exists;
		Header = header;
		Opcode = opcode;
		SetActiveTimeTriggerGroupsBody = body;
	}
	/// <summary>
	/// CommandPacket constructor with parameters
	/// </summary>
	public CommandPacket(EnumCodec.TExists exists,Message4 header,EnumCodec.OpcodeType opcode,TaggedRecord body){
		Exists = exists;
		Header = header;
		Opcode = opcode;
		ControlSetAllLampStateDimBody = body;
	}
	/// <summary>
	/// CommandPacket constructor with parameters
	/// </summary>
	public CommandPacket(EnumCodec.TExists exists,Message4 header,EnumCodec.OpcodeType opcode,EmergencyStateRecord body){
		Exists = exists;
		Header = header;
		Opcode = opcode;
		EmergencyModeBody = body;
	}
	/// <summary>
	/// CommandPacket constructor with parameters
	/// </summary>
	public CommandPacket(EnumCodec.TExists exists,Message4 header,EnumCodec.OpcodeType opcode,CloudButtonMessage body){
		Exists = exists;
		Header = header;
		Opcode = opcode;
		CloudButtonBody = body;
	}
	/// <summary>
	/// CommandPacket constructor with parameters
	/// </summary>
	public CommandPacket(EnumCodec.TExists exists,Message4 header,EnumCodec.OpcodeType opcode,BytePair body){
		Exists = exists;
		Header = header;
		Opcode = opcode;
		SetADREndDeviceStateBody = body;
	}

/// <summary>
/// Serialize object in byte array
/// </summary>
	public byte [] ToBytes() {
		// The buffer is sized from the current field values, so it must not change between
		// serialLength and serialize. For example, changing Opcode in between would write a body
		// of a different length.
		byte [] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	/// <summary>
	/// Serialize object in byte array starting at specified offset
	/// </summary>
	public int serialize(byte [] _cgen_dest, int _cgen_offset) {
		_cgen_offset = EnumCodec.WriteExistenceState(_cgen_dest, _cgen_offset, Exists);
		_cgen_offset = Header.WriteTo(_cgen_dest, _cgen_offset);
		_cgen_offset = EnumCodec.WriteOpcode(_cgen_dest, _cgen_offset, Opcode);
		//Serialize the union element
		switch (Opcode) {
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetLampState:
			_cgen_offset = ControlSetLampStateBody.serialize(_cgen_dest, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_FadeLampState:
			_cgen_offset = FadeLampStateBody.serialize(_cgen_dest, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampState:
			_cgen_offset = ControlSetAllLampStateBody.serialize(_cgen_dest, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetMasterBrightness:
			_cgen_offset = ControlSetMasterBrightnessBody.serialize(_cgen_dest, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_PlayContent:
			_cgen_offset = PlayContentBody.serialize(_cgen_dest, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_KeypadCommand:
			_cgen_offset = KeypadCommandBody.serialize(_cgen_dest, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_SetActiveTimeTriggerGroups:
			_cgen_offset = SetActiveTimeTriggerGroupsBody.serialize(_cgen_dest, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampStateDim:
			_cgen_offset = ControlSetAllLampStateDimBody.serialize(_cgen_dest, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_EmergencyMode:
			_cgen_offset = EmergencyModeBody.serialize(_cgen_dest, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_CloudButtonCommand:
			_cgen_offset = CloudButtonBody.serialize(_cgen_dest, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_SetADREndDeviceState:
			_cgen_offset = SetADREndDeviceStateBody.serialize(_cgen_dest, _cgen_offset);
			break;
		}
		return _cgen_offset;
	}

	/**
	* Deserialize object from byte array 
	*/
	public static CommandPacket FromBytes(byte [] source) {
		return FromBytesAt(source, 0);
	}


	/// <summary>
	/// Deserialize object from byte array starting at a specified offset
	/// </summary>
	/// <param name="source">The byte array to read the object from </param>
	/// <param name="offset">The index in the byte array to start reading from</param>
	public static CommandPacket FromBytesAt(byte [] source,int offset) {
		// The parameterless constructor is used here because deserialize reads into the existing
		// Header and body objects in place. An instance built with a typed constructor leaves
		// those fields null, and it would throw here unless they are assigned first.
		CommandPacket v = new CommandPacket();
		v.deserialize(source, offset); 
		return v;
	}

	/// <summary>
	/// Deserialize object from byte array starting at a specified offset
	/// </summary>
	public int deserialize(byte [] _cgen_src, int _cgen_offset) {
		// The fields are read in the order they are written: presence flag, header, opcode, then
		// the body. The opcode has to be decoded before the switch, because it chooses which body
		// to read.
		_cgen_offset = EnumCodec.ReadExistenceState(_cgen_src, _cgen_offset, out existsValue);
		_cgen_offset = Header.ReadFrom(_cgen_src, _cgen_offset);
		_cgen_offset = EnumCodec.ReadOpcode(_cgen_src, _cgen_offset, out opcodeValue);
		//Deserialize the union element
		switch (Opcode) {
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetLampState:
			_cgen_offset = ControlSetLampStateBody.deserialize(_cgen_src, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_FadeLampState:
			_cgen_offset = FadeLampStateBody.deserialize(_cgen_src, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampState:
			_cgen_offset = ControlSetAllLampStateBody.deserialize(_cgen_src, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetMasterBrightness:
			_cgen_offset = ControlSetMasterBrightnessBody.deserialize(_cgen_src, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_PlayContent:
			_cgen_offset = PlayContentBody.deserialize(_cgen_src, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_KeypadCommand:
			_cgen_offset = KeypadCommandBody.deserialize(_cgen_src, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_SetActiveTimeTriggerGroups:
			_cgen_offset = SetActiveTimeTriggerGroupsBody.deserialize(_cgen_src, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampStateDim:
			_cgen_offset = ControlSetAllLampStateDimBody.deserialize(_cgen_src, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_EmergencyMode:
			_cgen_offset = EmergencyModeBody.deserialize(_cgen_src, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_CloudButtonCommand:
			_cgen_offset = CloudButtonBody.deserialize(_cgen_src, _cgen_offset);
			break;
			case EnumCodec.OpcodeType.kOpcodeType_SetADREndDeviceState:
			_cgen_offset = SetADREndDeviceStateBody.deserialize(_cgen_src, _cgen_offset);
			break;
		}
		return _cgen_offset;
	}

	/// <summary>
	/// Return the number of bytes of this object when serialized
	/// </summary>
	public int serialLength() {
		var retval = 0;
		retval += EnumCodec.GetExistenceStateSize(Exists);
		retval += Header.GetSize();
		retval += EnumCodec.GetOpcodeLength(Opcode);
		//Serialized length of the union element
		switch (Opcode) {
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetLampState:
			retval += ControlSetLampStateBody.serialLength();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_FadeLampState:
			retval += FadeLampStateBody.serialLength();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampState:
			retval += ControlSetAllLampStateBody.serialLength();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetMasterBrightness:
			retval += ControlSetMasterBrightnessBody.serialLength();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_PlayContent:
			retval += PlayContentBody.serialLength();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_KeypadCommand:
			retval += KeypadCommandBody.serialLength();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_SetActiveTimeTriggerGroups:
			retval += SetActiveTimeTriggerGroupsBody.serialLength();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampStateDim:
			retval += ControlSetAllLampStateDimBody.serialLength();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_EmergencyMode:
			retval += EmergencyModeBody.serialLength();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_CloudButtonCommand:
			retval += CloudButtonBody.serialLength();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_SetADREndDeviceState:
			retval += SetADREndDeviceStateBody.serialLength();
			break;
		}
		return retval;
	}

	/// <summary>
	/// Give a string formatted representation of this object
	/// </summary>
	public override string ToString(){
		string s = "{";
		s += "Exists=";
		s += Exists.ToString();
		s += ",";
		s += "Header=";
		s += Header.ToString();
		s += ",";
		s += "Opcode=";
		s += Opcode.ToString();
		s += ",";
		switch (Opcode) {
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetLampState:
			s += "ControlSetLampStateBody=";
			s += ControlSetLampStateBody.ToString();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_FadeLampState:
			s += "FadeLampStateBody=";
			s += FadeLampStateBody.ToString();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampState:
			s += "ControlSetAllLampStateBody=";
			s += ControlSetAllLampStateBody.ToString();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetMasterBrightness:
			s += "ControlSetMasterBrightnessBody=";
			s += ControlSetMasterBrightnessBody.ToString();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_PlayContent:
			s += "PlayContentBody=";
			s += PlayContentBody.ToString();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_KeypadCommand:
			s += "KeypadCommandBody=";
			s += KeypadCommandBody.ToString();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_SetActiveTimeTriggerGroups:
			s += "SetActiveTimeTriggerGroupsBody=";
			s += SetActiveTimeTriggerGroupsBody.ToString();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_ControlSetAllLampStateDim:
			s += "ControlSetAllLampStateDimBody=";
			s += ControlSetAllLampStateDimBody.ToString();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_EmergencyMode:
			s += "EmergencyModeBody=";
			s += EmergencyModeBody.ToString();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_CloudButtonCommand:
			s += "CloudButtonBody=";
			s += CloudButtonBody.ToString();
			break;
			case EnumCodec.OpcodeType.kOpcodeType_SetADREndDeviceState:
			s += "SetADREndDeviceStateBody=";
			s += SetADREndDeviceStateBody.ToString();
			break;
		}
		s += "}";
		return s;
	}

}

public class LampStateBlock: IRecordSerializer{

/// \brief Constant: maximum number of entries
	public const uint MaxLamps = 15;
	private byte count; ///< Number of entries contained in this block 
	private InterfaceRecord[] lamps;  ///< Array of entries 
	 
	public byte Count{get {return count;} set {count = value;}} ///< Number of entries contained in this block 
	public InterfaceRecord[] Lamps{get {return lamps;} set {lamps = value;}}

	/// <summary>
	/// LampStateBlock constructor
	/// </summary>
	public LampStateBlock(){
		// The array is filled with MaxLamps empty records so that deserialize can read into each
		// slot without allocating.
		lamps = new InterfaceRecord[MaxLamps];
		for (var i1 = 0; i1 < Lamps.Length; i1++) {
			Lamps[i1] = new InterfaceRecord();
		}

	}
	/// <summary>
	/// LampStateBlock constructor with parameters
	/// </summary>
	public LampStateBlock(byte lampCount,InterfaceRecord[] lampStates){
		// The given array is stored without copying and is not resized to MaxLamps. serialize
		// reads Lamps[0] to Lamps[min(Count,15)-1], so the array must be at least that long and
		// its elements must not be null.
		count = lampCount;
		lamps = lampStates;
	}

/// <summary>
/// Serialize object in byte array
/// </summary>
	public byte [] ToBytes() {
		byte [] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	/// <summary>
	/// Serialize object in byte array starting at specified offset
	/// </summary>
	public int serialize(byte [] _cgen_dest, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Count);
		//Serializing first Count elements, at most MaxLamps
		for (var i1 = 0; i1 < Count && i1 < MaxLamps; i1++) {
			_cgen_offset = Lamps[i1].WriteTo(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}

	/**
	* Deserialize object from byte array 
	*/
	public static LampStateBlock FromBytes(byte [] source) {
		return FromBytesAt(source, 0);
	}


	/// <summary>
	/// Deserialize object from byte array starting at a specified offset
	/// </summary>
	/// <param name="source">The byte array to read the object from </param>
	/// <param name="offset">The index in the byte array to start reading from</param>
	public static LampStateBlock FromBytesAt(byte [] source,int offset) {
		LampStateBlock v = new LampStateBlock();
		v.deserialize(source, offset); 
		return v;
	}

	/// <summary>
	/// Deserialize object from byte array starting at a specified offset
	/// </summary>
	public int deserialize(byte [] _cgen_src, int _cgen_offset) {
		// Count is one byte, so the decoded value ranges from 0 to 255. A Count of 0 reads no
		// entries and leaves the array at its defaults.
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out count);
		//Deserializing first Count elements, at most MaxLamps
		for (var i1 = 0; i1 < Count && i1 < MaxLamps; i1++) {
			_cgen_offset = Lamps[i1].ReadFrom(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}

	/// <summary>
	/// Return the number of bytes of this object when serialized
	/// </summary>
	public int serialLength() {
		int retval = 0;
		// One byte holds the Count prefix.
		retval += 1;
		//Serialized length with MaxLamps elements. Only Count elements are serialized
		for (var i1 = 0; i1 < Count && i1 < MaxLamps; i1++) {
			retval += Lamps[i1].GetSize();
		}
		return retval;
	}

	/// <summary>
	/// Give a string formatted representation of this object
	/// </summary>
	public override string ToString(){
		string s = "{";
		s += "Count=";
		s += "" + Count.ToString("n0");
		s += ",";
		//Output formating of array with size 15
		s += "Lamps=[";
		String s_value_separator = "";
		// Only the entries actually serialized are printed, capped at MaxLamps like serialize.
		for (var i1 = 0; i1 < Count && i1 < MaxLamps; i1++) {
			s += s_value_separator;
			s += Lamps[i1].ToString();
			s_value_separator = ",";
		}	
		s += "]";
		s += "}";
		return s;
	}

}

public class SingleLampStateCommand: IRecordSerializer{
	private InterfaceRecord state;
	 
	public InterfaceRecord State{get {return state;} set {state = value;}}

	/// <summary>
	/// SingleLampStateCommand constructor
	/// </summary>
	public SingleLampStateCommand(){
		// deserialize reads into this record in place, so it must not be null.
		state = new InterfaceRecord();
	}
	/// <summary>
	/// SingleLampStateCommand constructor with parameters
	/// </summary>
	public SingleLampStateCommand(InterfaceRecord lampState){
		// The record is stored without copying, and later changes to it show up in the serialized
		// output.
		state = lampState;
	}

/// <summary>
/// Serialize object in byte array
/// </summary>
	public byte [] ToBytes() {
		byte [] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	/// <summary>
	/// Serialize object in byte array starting at specified offset
	/// </summary>
	public int serialize(byte [] _cgen_dest, int _cgen_offset) {
		_cgen_offset = State.WriteTo(_cgen_dest, _cgen_offset);
		return _cgen_offset;
	}

	/**
	* Deserialize object from byte array 
	*/
	public static SingleLampStateCommand FromBytes(byte [] source) {
		return FromBytesAt(source, 0);
	}


	/// <summary>
	/// Deserialize object from byte array starting at a specified offset
	/// </summary>
	/// <param name="source">The byte array to read the object from </param>
	/// <param name="offset">The index in the byte array to start reading from</param>
	public static SingleLampStateCommand FromBytesAt(byte [] source,int offset) {
		SingleLampStateCommand v = new SingleLampStateCommand();
		v.deserialize(source, offset); 
		return v;
	}

	/// <summary>
	/// Deserialize object from byte array starting at a specified offset
	/// </summary>
	public int deserialize(byte [] _cgen_src, int _cgen_offset) {
		_cgen_offset = State.ReadFrom(_cgen_src, _cgen_offset);
		return _cgen_offset;
	}

	/// <summary>
	/// Return the number of bytes of this object when serialized
	/// </summary>
	public int serialLength() {
		int retval = 0;
		retval += State.GetSize();
		return retval;
	}

	/// <summary>
	/// Give a string formatted representation of this object
	/// </summary>
	public override string ToString(){
		string s = "{";
		s += "State=";
		s += State.ToString();
		s += "}";
		return s;
	}

}

public class RgbColor: IRecordSerializer{
	private byte red; ///< Red Value for solid color 
	private byte green; ///< Green Value for solid color 
	private byte blue; ///< Blue Value for solid color
	 
	public byte Red{get {return red;} set {red = value;}} ///< Red Value for solid color 
	public byte Green{get {return green;} set {green = value;}} ///< Green Value for solid color 
	public byte Blue{get {return blue;} set {blue = value;}} ///< Blue Value for solid color

	/// <summary>
	/// RgbColor constructor
	/// </summary>
	public RgbColor(){
	}
	/// <summary>
	/// RgbColor constructor with parameters
	/// </summary>
	public RgbColor(byte redValue,byte greenValue,byte blueValue){
		red = redValue;
		green = greenValue;
		blue = blueValue;
	}

/// <summary>
/// Serialize object in byte array
/// </summary>
	public byte [] ToBytes() {
		byte [] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	/// <summary>
	/// Serialize object in byte array starting at specified offset
	/// </summary>
	public int serialize(byte [] _cgen_dest, int _cgen_offset) {
		// The bytes go out in red, green, blue order, and deserialize has to read them back in
		// that same order.
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Red); // red_val
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Green); // green_val
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Blue); // blue_val
		return _cgen_offset;
	}

	/**
	* Deserialize object from byte array 
	*/
	public static RgbColor FromBytes(byte [] source) {
		return FromBytesAt(source, 0);
	}


	/// <summary>
	/// Deserialize object from byte array starting at a specified offset
	/// </summary>
	/// <param name="source">The byte array to read the object from </param>
	/// <param name="offset">The index in the byte array to start reading from</param>
	public static RgbColor FromBytesAt(byte [] source,int offset) {
		RgbColor v = new RgbColor();
		v.deserialize(source, offset); 
		return v;
	}

	/// <summary>
	/// Deserialize object from byte array starting at a specified offset
	/// </summary>
	public int deserialize(byte [] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out red); // red_val
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out green); // green_val
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out blue); // blue_val
		return _cgen_offset;
	}

	/// <summary>
	/// Return the number of bytes of this object when serialized
	/// </summary>
	public int serialLength() {
		// The encoding is fixed at three bytes, one for each colour channel.
		int retval = 0;
		retval += 1;
		retval += 1;
		retval += 1;
		return retval;
	}

	/// <summary>
	/// Give a string formatted representation of this object
	/// </summary>
	public override string ToString(){
		string s = "{";
		s += "Red=";
		s += "" + Red.ToString("n0");
		s += ",";
		s += "Green=";
		s += "" + Green.ToString("n0");
		s += ",";
		s += "Blue=";
		s += "" + blue.ToString("n0");
		s += "}";
		return s;
	}

}

public class TriggerGroupSet: IRecordSerializer{

/// \brief Constant: maximum number of group entries
	public const uint MaxEntries = 15;
	private ushort activeMask;
	private byte groupCount; ///< Number of entries in groups 
	private InterfaceRecord[] groups;
	 
	public ushort ActiveMask{get {return activeMask;} set {activeMask = value;}}
	public byte GroupCount{get {return groupCount;} set {groupCount = value;}} ///< Number of entries in groups 
	public InterfaceRecord[] Groups{get {return groups;} set {groups = value;}}

	/// <summary>
	/// TriggerGroupSet constructor
	/// </summary>
	public TriggerGroupSet(){
		// The slots are preallocated so that deserialize can fill them in place.
		groups = new InterfaceRecord[MaxEntries];
		for (var i1 = 0; i1 < Groups.Length; i1++) {
			Groups[i1] = new InterfaceRecord();
		}

	}
	/// <summary>
	/// TriggerGroupSet constructor with parameters
	/// </summary>
	public TriggerGroupSet(ushort mask,byte count,InterfaceRecord[] groupArray){
		// The array is stored without copying. It must hold at least min(GroupCount,15) non-null
		// records for serialize to succeed.
		activeMask = mask;
		groupCount = count;
		groups = groupArray;
	}

/// <summary>
/// Serialize object in byte array
/// </summary>
	public byte [] ToBytes() {
		byte [] retval = new byte[serialLength()];
		serialize(retval, 0);
		return retval;
	}

	/// <summary>
	/// Serialize object in byte array starting at specified offset
	/// </summary>
	public int serialize(byte [] _cgen_dest, int _cgen_offset) {
		// The layout is a two-byte mask, then the one-byte GroupCount, then the entries.
		// BigEndianCodec.WriteUInt16 puts the high byte of the mask first, so a mask of 0x0102 is
		// written as 01 02.
		_cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, ActiveMask);
		_cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, GroupCount);
		//Serializing first GroupCount elements, at most MaxEntries
		for (var i1 = 0; i1 < GroupCount && i1 < MaxEntries; i1++) {
			_cgen_offset = Groups[i1].WriteTo(_cgen_dest, _cgen_offset);
		}
		return _cgen_offset;
	}

	/**
	* Deserialize object from byte array 
	*/
	public static TriggerGroupSet FromBytes(byte [] source) {
		return FromBytesAt(source, 0);
	}


	/// <summary>
	/// Deserialize object from byte array starting at a specified offset
	/// </summary>
	/// <param name="source">The byte array to read the object from </param>
	/// <param name="offset">The index in the byte array to start reading from</param>
	public static TriggerGroupSet FromBytesAt(byte [] source,int offset) {
		TriggerGroupSet v = new TriggerGroupSet();
		v.deserialize(source, offset); 
		return v;
	}

	/// <summary>
	/// Deserialize object from byte array starting at a specified offset
	/// </summary>
	public int deserialize(byte [] _cgen_src, int _cgen_offset) {
		_cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out activeMask);
		_cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out groupCount);
		//Deserializing first GroupCount elements, at most MaxEntries
		for (var i1 = 0; i1 < GroupCount && i1 < MaxEntries; i1++) {
			_cgen_offset = Groups[i1].ReadFrom(_cgen_src, _cgen_offset);
		}
		return _cgen_offset;
	}

	/// <summary>
	/// Return the number of bytes of this object when serialized
	/// </summary>
	public int serialLength() {
		int retval = 0;
		// This counts two bytes for ActiveMask and one byte for GroupCount. With GroupCount 2, the
		// total is 3 + the sizes of the two entries.
		retval += 2;
		retval += 1;
		//Serialized length with MaxEntries elements. Only GroupCount elements are serialized
		for (var i1 = 0; i1 < GroupCount && i1 < MaxEntries; i1++) {
			retval += Groups[i1].GetSize();
		}
		return retval;
	}

	/// <summary>
	/// Give a string formatted representation of this object
	/// </summary>
	public override string ToString(){
		string s = "{";
		s += "ActiveMask=";
		s += "" + ActiveMask.ToString("n0");
		s += ",";
		s += "GroupCount=";
		s += "" + GroupCount.ToString("n0");
		s += ",";
		//Output formating of array with size 15
		s += "Groups=[";
		String s_value_separator = "";
		for (var i1 = 0; i1 < GroupCount && i1 < MaxEntries; i1++) {
			s += s_value_separator;
			s += Groups[i1].ToString();
			s_value_separator = ",";
		}	
		s += "]";
		s += "}";
		return s;
	}

}
