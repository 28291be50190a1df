using System;

/// <summary>
/// ButtonName class.  Holds the name of a button as a length followed by
/// at most MaxNameLength name bytes.
/// </summary>
public class ButtonName {
	public const uint MaxNameLength = 10;

	private byte mLength;
	private byte[] mName;

	public byte Length {
		get { return mLength;}
		set { mLength = value;}
	}

	public byte[] Name {
		get { return mName;}
		set { mName = value;}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="ButtonName"/> class.
	/// </summary>
	public ButtonName () {
		mName = new byte[MaxNameLength];
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="ButtonName"/> class.
	/// </summary>
	/// <param name="length">Length.</param>
	/// <param name="name">Name.</param>
	public ButtonName (byte length, byte[] name) {
		mLength = length;
		mName = name;
	}
	/// <summary>
	/// Serialize this instance.
	/// </summary>
	public byte[] ToBytes()
	{
		// The buffer is sized by GetSize, so GetSize and WriteTo must count the same bytes; if
		// they differ, WriteTo runs past the end of the buffer or leaves trailing zero bytes.
		byte[] byteArray = new byte[GetSize()];
		WriteTo(byteArray, 0);
		return byteArray;
	}
	/// <summary>
	/// Serialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 WriteTo(byte[] buffer, Int32 idx)
	{
		// The length byte is written unchanged, but at most MaxNameLength name bytes follow it.
		// For example, a length of 15 writes 1 + 10 = 11 bytes, and a reader that trusts the
		// length byte would expect 15 name bytes.
		idx = PrimitiveCodec.WriteByte (buffer, idx, mLength);
		for (int i = 0; (i < mLength && i < MaxNameLength); i++) {
			idx = PrimitiveCodec.WriteByte (buffer, idx, mName [i]);
		}
		return idx;
	}
	/// <summary>
	/// Deserialize the specified buffer.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	public static ButtonName FromBytes(byte[] buffer)
	{
		return FromBytesAt (buffer, 0);
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public static ButtonName FromBytesAt(byte[] buffer, Int32 idx)
	{
		ButtonName newButtonName = new ButtonName ();
		newButtonName.ReadFrom (buffer, idx);
		return newButtonName;
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 ReadFrom(byte[] buffer, Int32 idx)
	{
		// The length byte sets how many name bytes follow, capped at MaxNameLength. A length of 0
		// reads only this one byte.
		idx = PrimitiveCodec.ReadByte (buffer, idx, out mLength);
		for (uint i = 0; (i < mLength && i < MaxNameLength); i++) {
			idx = PrimitiveCodec.ReadByte (buffer, idx, out mName [i]);
		}
		return idx;
	}
	/// <summary>
	/// Size this instance.
	/// </summary>
	public Int32 GetSize()
	{
		Int32 result = 0;
		result += (Int32)sizeof(byte);
		result += (Int32)Math.Min (mLength, MaxNameLength);
		return result;
	}
	/// <summary>
	/// Returns ButtonName's member variables as a string.
	/// </summary>
	public override string ToString()
	{
		string result = "{";
		result += "length: ";
		result += "0x" + mLength.ToString("x2");
		result += ", ";
		result += "name: ";

		string outputString = "[";
		// This loop follows mLength without the MaxNameLength cap used when writing and reading.
		for (int i = 0; (i < mLength); i++) {
			result += outputString;
			result += "0x" + mName[i].ToString("x2");
			outputString = ", ";
		}
		result += "]";
		result += "}\n";
		return result;
	}
}

/// <summary>
/// DeviceInfo2 class.  Holds the hardware version, serial number and the names of the buttons.
/// </summary>
public class DeviceInfo2 : ICursorCodec {
	public const UInt32 SerialLength2 = 10;
	public const UInt32 MaxButtons = 16;

	private UInt32 mHardwareVer;
	private byte[] mSerialNumber;
	private UInt16 mNumButtons;
	private ButtonName[] mButtonNames;

	public UInt32 HardwareVer {
		get { return mHardwareVer;}
		set { mHardwareVer = value;}
	}

	public byte[] SerialNumber {
		get { return mSerialNumber;}
		set { mSerialNumber = value;}
	}

	/// <summary>
	/// The device's identifier bytes (its serial number's), as 004's DeviceListHandler reads them.
	/// </summary>
	public DeviceAddress Identifier {
		get { return new DeviceAddress(mSerialNumber); }
	}

	public UInt16 NumButtons {
		get { return mNumButtons;}
		set { mNumButtons = value;}
	}

	public ButtonName[] ButtonNames {
		get { return mButtonNames;}
		set { mButtonNames = value;}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="DeviceInfo2"/> class.
	/// </summary>
	public DeviceInfo2 () {
		// The default constructor fills every slot to full capacity, so Deserialize can read into
		// the existing entries without allocating.
		mSerialNumber = new byte[SerialLength2];
		mButtonNames = new ButtonName[MaxButtons];
		for (int i = 0; i < ButtonNames.Length; ++i) {
			ButtonNames [i] = new ButtonName ();
		}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="DeviceInfo2"/> class.
	/// </summary>
	/// <param name="hardwareVer">Hardware ver.</param>
	/// <param name="serialNumber">Serial number.</param>
	/// <param name="numButtons">Number buttons.</param>
	/// <param name="buttonNames">Button names.</param>
	public DeviceInfo2(UInt32 hardwareVer, byte[] serialNumber, UInt16 numButtons, ButtonName[] buttonNames) {
		mHardwareVer = hardwareVer;
		mSerialNumber = serialNumber;
		mNumButtons = numButtons;
		mButtonNames = buttonNames;
	}
	/// <summary>
	/// Serialize this instance.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] byteArray = new byte[SerialLength()];
		Serialize(byteArray, 0);
		return byteArray;
	}
	/// <summary>
	/// Serialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 Serialize(byte[] buffer, Int32 idx)
	{
		idx = PrimitiveCodec.WriteUInt32 (buffer, idx, mHardwareVer);
		// The serial block is always exactly SerialLength2 bytes, whatever the length of the
		// array.
		for (int i = 0; i < SerialLength2; ++i) {
			idx = PrimitiveCodec.WriteByte (buffer, idx, mSerialNumber [i]);
		}
		// The count is written as given, but only min(count, MaxButtons) names follow it.
		idx = PrimitiveCodec.WriteUInt16 (buffer, idx, mNumButtons);
		for (int i = 0; (i < mNumButtons && i < MaxButtons); ++i) {
			idx = mButtonNames [i].WriteTo (buffer, idx);
		}
		return idx;
	}
	/// <summary>
	/// Deserialize the specified buffer.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	public static DeviceInfo2 FromBytes(byte[] buffer)
	{
		return FromBytesAt (buffer, 0);
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public static DeviceInfo2 FromBytesAt(byte[] buffer, Int32 idx)
	{
		DeviceInfo2 newDeviceInfo2 = new DeviceInfo2 ();
		newDeviceInfo2.Deserialize (buffer, idx);
		return newDeviceInfo2;
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 Deserialize(byte[] buffer, Int32 idx)
	{
		idx = PrimitiveCodec.ReadUInt32 (buffer, idx, out mHardwareVer);
		for (int i = 0; i < SerialLength2; ++i) {
			idx = PrimitiveCodec.ReadByte (buffer, idx, out mSerialNumber [i]);
		}
		// Only min(count, MaxButtons) names are read; mNumButtons keeps the raw count.
		idx = PrimitiveCodec.ReadUInt16 (buffer, idx, out mNumButtons);
		for (int i = 0; (i < mNumButtons && i < MaxButtons); ++i) {
			idx = mButtonNames [i].ReadFrom (buffer, idx);
		}
		return idx;
	}
	/// <summary>
	/// Size this instance.
	/// </summary>
	public Int32 SerialLength()
	{
		Int32 result = 0;
		// These literals must stay equal to the UInt32 hardware version, the SerialLength2 serial
		// bytes and the UInt16 count. For example, two names of lengths 3 and 5 give 16 + 4 + 6 =
		// 26 bytes.
		result += 4;
		result += 10;
		result += 2;
		for (int i = 0; (i < mNumButtons && i < MaxButtons); ++i) {
			result += mButtonNames [i].GetSize ();
		}
		return result;
	}
	/// <summary>
	/// Returns DeviceInfo2's member variables as a string.
	/// </summary>
	public override string ToString()
	{
		string result = "{";
		result += "hardwareVer: ";
		result += "0x" + mHardwareVer.ToString("x8");
		result += ", ";
		result += "serialNumber: ";
		string outputString = "[";
		for (int i = 0; i < SerialLength2; ++i) {
			result += outputString;
			result += "0x" + mSerialNumber [i].ToString("x2");
			outputString = ", ";
		}
		result += "]";
		result += ", ";
		result += "numButtons: ";
		result += "0x" + mNumButtons.ToString("x4");
		result += ", ";
		result += "buttonNames: ";
		outputString = "[";
		for (int i = 0; (i < mNumButtons); i++) {
			result += outputString;
			result += mButtonNames[i].ToString();
			outputString = ", ";
		}
		result += "]";
		result += "}\n";
		return result;
	}
}

/// <summary>
/// LongName class.  Holds the name of a button as a length followed by
/// at most MaxNameLength name bytes.
/// </summary>
public class LongName {
	public const uint MaxNameLength = 16;

	private byte mLength;
	private byte[] mName;

	public byte Length {
		get { return mLength;}
		set { mLength = value;}
	}

	public byte[] Name {
		get { return mName;}
		set { mName = value;}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="LongName"/> class.
	/// </summary>
	public LongName () {
		mName = new byte[MaxNameLength];
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="LongName"/> class.
	/// </summary>
	/// <param name="length">Length.</param>
	/// <param name="name">Name.</param>
	public LongName (byte length, byte[] name) {
		mLength = length;
		mName = name;
	}
	/// <summary>
	/// Serialize this instance.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] byteArray = new byte[GetSize()];
		WriteTo(byteArray, 0);
		return byteArray;
	}
	/// <summary>
	/// Serialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 WriteTo(byte[] buffer, Int32 idx)
	{
		idx = PrimitiveCodec.WriteByte (buffer, idx, mLength);
		// Only min(length, MaxNameLength) name bytes are written after the unchanged length byte.
		for (int i = 0; (i < mLength && i < MaxNameLength); i++) {
			idx = PrimitiveCodec.WriteByte (buffer, idx, mName [i]);
		}
		return idx;
	}
	/// <summary>
	/// Deserialize the specified buffer.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	public static LongName FromBytes(byte[] buffer)
	{
		return FromBytesAt (buffer, 0);
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public static LongName FromBytesAt(byte[] buffer, Int32 idx)
	{
		LongName newLongName = new LongName ();
		newLongName.ReadFrom (buffer, idx);
		return newLongName;
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 ReadFrom(byte[] buffer, Int32 idx)
	{
		// Reads into mName, which must hold min(length, MaxNameLength) bytes. The default
		// constructor allocates all 16.
		idx = PrimitiveCodec.ReadByte (buffer, idx, out mLength);
		for (uint i = 0; (i < mLength && i < MaxNameLength); i++) {
			idx = PrimitiveCodec.ReadByte (buffer, idx, out mName [i]);
		}
		return idx;
	}
	/// <summary>
	/// Size this instance.
	/// </summary>
	public Int32 GetSize()
	{
		Int32 result = 0;
		result += (Int32)sizeof(byte);
		result += (Int32)Math.Min (mLength, MaxNameLength);
		return result;
	}
	/// <summary>
	/// Returns LongName's member variables as a string.
	/// </summary>
	public override string ToString()
	{
		string result = "{";
		result += "length: ";
		result += "0x" + mLength.ToString("x2");
		result += ", ";
		result += "name: ";

		string outputString = "[";
		for (int i = 0; (i < mLength); i++) {
			result += outputString;
			result += "0x" + mName[i].ToString("x2");
			outputString = ", ";
		}
		result += "]";
		result += "}\n";
		return result;
	}
}

/// <summary>
/// DeviceInfoV2 class.  Holds the hardware version, serial number and the names of the buttons.
/// </summary>
public class DeviceInfoV2 : ICursorCodec {
	public const UInt32 SerialNumberLength = 10;
	public const UInt32 MaxButtons = 12;

	private UInt32 mHardwareVer;
	private byte[] mSerialNumber;
	private UInt16 mNumButtons;
	private LongName[] mButtonNames;

	public UInt32 HardwareVer {
		get { return mHardwareVer;}
		set { mHardwareVer = value;}
	}

	public byte[] SerialNumber {
		get { return mSerialNumber;}
		set { mSerialNumber = value;}
	}

	public UInt16 NumButtons {
		get { return mNumButtons;}
		set { mNumButtons = value;}
	}

	public LongName[] ButtonNames {
		get { return mButtonNames;}
		set { mButtonNames = value;}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="DeviceInfoV2"/> class.
	/// </summary>
	public DeviceInfoV2 () {
		// All MaxButtons slots are allocated so Deserialize can fill them in place.
		mSerialNumber = new byte[SerialNumberLength];
		mButtonNames = new LongName[MaxButtons];
		for (int i = 0; i < ButtonNames.Length; ++i) {
			ButtonNames [i] = new LongName ();
		}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="DeviceInfoV2"/> class.
	/// </summary>
	/// <param name="hardwareVer">Hardware ver.</param>
	/// <param name="serialNumber">Serial number.</param>
	/// <param name="numButtons">Number buttons.</param>
	/// <param name="buttonNames">Button names.</param>
	public DeviceInfoV2(UInt32 hardwareVer, byte[] serialNumber, UInt16 numButtons, LongName[] buttonNames) {
		mHardwareVer = hardwareVer;
		mSerialNumber = serialNumber;
		mNumButtons = numButtons;
		mButtonNames = buttonNames;
	}
	/// <summary>
	/// Serialize this instance.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] byteArray = new byte[SerialLength()];
		Serialize(byteArray, 0);
		return byteArray;
	}
	/// <summary>
	/// Serialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 Serialize(byte[] buffer, Int32 idx)
	{
		idx = PrimitiveCodec.WriteUInt32 (buffer, idx, mHardwareVer);
		for (int i = 0; i < SerialNumberLength; ++i) {
			idx = PrimitiveCodec.WriteByte (buffer, idx, mSerialNumber [i]);
		}
		// The raw count is written, but at most MaxButtons names follow it.
		idx = PrimitiveCodec.WriteUInt16 (buffer, idx, mNumButtons);
		for (int i = 0; (i < mNumButtons && i < MaxButtons); ++i) {
			idx = mButtonNames [i].WriteTo (buffer, idx);
		}
		return idx;
	}
	/// <summary>
	/// Deserialize the specified buffer.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	public static DeviceInfoV2 FromBytes(byte[] buffer)
	{
		return FromBytesAt (buffer, 0);
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public static DeviceInfoV2 FromBytesAt(byte[] buffer, Int32 idx)
	{
		DeviceInfoV2 newDeviceInfoV2 = new DeviceInfoV2 ();
		newDeviceInfoV2.Deserialize (buffer, idx);
		return newDeviceInfoV2;
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 Deserialize(byte[] buffer, Int32 idx)
	{
		idx = PrimitiveCodec.ReadUInt32 (buffer, idx, out mHardwareVer);
		for (int i = 0; i < SerialNumberLength; ++i) {
			idx = PrimitiveCodec.ReadByte (buffer, idx, out mSerialNumber [i]);
		}
		// Names beyond MaxButtons are neither read nor counted in the returned offset.
		idx = PrimitiveCodec.ReadUInt16 (buffer, idx, out mNumButtons);
		for (int i = 0; (i < mNumButtons && i < MaxButtons); ++i) {
			idx = mButtonNames [i].ReadFrom (buffer, idx);
		}
		return idx;
	}
	/// <summary>
	/// Size this instance.
	/// </summary>
	public Int32 SerialLength()
	{
		Int32 result = 0;
		// These values mirror the UInt32, the SerialNumberLength serial bytes and the UInt16
		// count. For example, three 16-byte names give 16 + 3 × 17 = 67 bytes.
		result += 4;
		result += 10;
		result += 2;
		for (int i = 0; (i < mNumButtons && i < MaxButtons); ++i) {
			result += mButtonNames [i].GetSize ();
		}
		return result;
	}
	/// <summary>
	/// Returns DeviceInfoV2's member variables as a string.
	/// </summary>
	public override string ToString()
	{
		string result = "{";
		result += "hardwareVer: ";
		result += "0x" + mHardwareVer.ToString("x8");
		result += ", ";
		result += "serialNumber: ";
		string outputString = "[";
		for (int i = 0; i < SerialNumberLength; ++i) {
			result += outputString;
			result += "0x" + mSerialNumber [i].ToString("x2");
			outputString = ", ";
		}
		result += "]";
		result += ", ";
		result += "numButtons: ";
		result += "0x" + mNumButtons.ToString("x4");
		result += ", ";
		result += "buttonNames: ";
		outputString = "[";
		for (int i = 0; (i < mNumButtons); i++) {
			result += outputString;
			result += mButtonNames[i].ToString();
			outputString = ", ";
		}
		result += "]";
		result += "}\n";
		return result;
	}
}

/// <summary>
/// ButtonLedMask class.  Pairs a physical button mask with an LED mask.
/// </summary>
public class ButtonLedMask {
	private UInt32 mPhysicalButtonMask;
	private UInt32 mLedMask;

	public UInt32 PhysicalButtonMask {
		get { return mPhysicalButtonMask;}
		set { mPhysicalButtonMask = value;}
	}

	public UInt32 LedMask {
		get { return mLedMask;}
		set { mLedMask = value;}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="ButtonLedMask"/> class.
	/// </summary>
	public ButtonLedMask () {
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="ButtonLedMask"/> class.
	/// </summary>
	/// <param name="physicalButtonMask">Physical button mask.</param>
	/// <param name="ledMask">Led mask.</param>
	public ButtonLedMask (UInt32 physicalButtonMask, UInt32 ledMask) {
		mPhysicalButtonMask = physicalButtonMask;
		mLedMask = ledMask;
	}
	/// <summary>
	/// Serialize this instance.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] byteArray = new byte[GetSize()];
		WriteTo(byteArray, 0);
		return byteArray;
	}
	/// <summary>
	/// Serialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 WriteTo(byte[] buffer, Int32 idx)
	{
		idx = PrimitiveCodec.WriteUInt32 (buffer, idx, mPhysicalButtonMask);
		idx = PrimitiveCodec.WriteUInt32 (buffer, idx, mLedMask);
		return idx;
	}
	/// <summary>
	/// Deserialize the specified buffer.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	public static ButtonLedMask FromBytes(byte[] buffer)
	{
		return FromBytesAt (buffer, 0);
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public static ButtonLedMask FromBytesAt(byte[] buffer, Int32 idx)
	{
		ButtonLedMask newButtonLedMask = new ButtonLedMask ();
		newButtonLedMask.ReadFrom (buffer, idx);
		return newButtonLedMask;
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 ReadFrom(byte[] buffer, Int32 idx)
	{
		idx = PrimitiveCodec.ReadUInt32 (buffer, idx, out mPhysicalButtonMask);
		idx = PrimitiveCodec.ReadUInt32 (buffer, idx, out mLedMask);
		return idx;
	}
	/// <summary>
	/// Size this instance.
	/// </summary>
	public Int32 GetSize()
	{
		Int32 result = 0;
		result += 4;
		result += 4;
		return result;
	}
	/// <summary>
	/// Returns ButtonLedMask's member variables as a string.
	/// </summary>
	public override string ToString()
	{
		string result = "{";
		result += "physicalButtonMask: ";
		result += "0x" + mPhysicalButtonMask.ToString("x8");
		result += ", ";
		result += "ledMask: ";
		result += "0x" + mLedMask.ToString("x8");
		result += "}\n";
		return result;
	}
}

/// <summary>
/// VirtualButtonName class.  Holds a virtual button id and its name as a length followed by
/// at most MaxNameLength name bytes.
/// </summary>
public class VirtualButtonName {
	public const uint MaxNameLength = 32;

	private UInt16 mVirtualId;
	private byte mLength;
	private byte[] mName;

	public UInt16 VirtualId {
		get { return mVirtualId;}
		set { mVirtualId = value;}
	}

	public byte Length {
		get { return mLength;}
		set { mLength = value;}
	}

	public byte[] Name {
		get { return mName;}
		set { mName = value;}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="VirtualButtonName"/> class.
	/// </summary>
	public VirtualButtonName () {
		mName = new byte[MaxNameLength];
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="VirtualButtonName"/> class.
	/// </summary>
	/// <param name="virtualId">Virtual id.</param>
	/// <param name="length">Length.</param>
	/// <param name="name">Name.</param>
	public VirtualButtonName (UInt16 virtualId, byte length, byte[] name) {
		mVirtualId = virtualId;
		mLength = length;
		mName = name;
	}
	/// <summary>
	/// Serialize this instance.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] byteArray = new byte[GetSize()];
		WriteTo(byteArray, 0);
		return byteArray;
	}
	/// <summary>
	/// Serialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 WriteTo(byte[] buffer, Int32 idx)
	{
		// The id comes before the length byte, so a reader must consume 2 bytes before the length.
		idx = PrimitiveCodec.WriteUInt16 (buffer, idx, mVirtualId);
		idx = PrimitiveCodec.WriteByte (buffer, idx, mLength);
		for (int i = 0; (i < mLength && i < MaxNameLength); i++) {
			idx = PrimitiveCodec.WriteByte (buffer, idx, mName [i]);
		}
		return idx;
	}
	/// <summary>
	/// Deserialize the specified buffer.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	public static VirtualButtonName FromBytes(byte[] buffer)
	{
		return FromBytesAt (buffer, 0);
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public static VirtualButtonName FromBytesAt(byte[] buffer, Int32 idx)
	{
		VirtualButtonName newVirtualButtonName = new VirtualButtonName ();
		newVirtualButtonName.ReadFrom (buffer, idx);
		return newVirtualButtonName;
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 ReadFrom(byte[] buffer, Int32 idx)
	{
		idx = PrimitiveCodec.ReadUInt16 (buffer, idx, out mVirtualId);
		idx = PrimitiveCodec.ReadByte (buffer, idx, out mLength);
		// Reads into mName, which the default constructor sizes to MaxNameLength so any capped
		// length fits.
		for (int i = 0; (i < mLength && i < MaxNameLength); i++) {
			idx = PrimitiveCodec.ReadByte (buffer, idx, out mName [i]);
		}
		return idx;
	}
	/// <summary>
	/// Size this instance.
	/// </summary>
	public Int32 GetSize()
	{
		Int32 result = 0;
		result += 2;
		result += (Int32)sizeof(byte);
		result += (Int32)Math.Min (mLength, MaxNameLength);
		return result;
	}
	/// <summary>
	/// Returns VirtualButtonName's member variables as a string.
	/// </summary>
	public override string ToString()
	{
		string result = "{";
		result += "virtualId: ";
		result += "0x" + mVirtualId.ToString("x4");
		result += ", ";
		result += "length: ";
		result += "0x" + mLength.ToString("x2");
		result += ", ";
		result += "name: ";

		string outputString = "[";
		for (int i = 0; (i < mLength); i++) {
			result += outputString;
			result += "0x" + mName[i].ToString("x2");
			outputString = ", ";
		}
		result += "]";
		result += "}\n";
		return result;
	}
}

/// <summary>
/// ButtonNameTable class.  Holds up to MaxCount virtual button names.
/// </summary>
public class ButtonNameTable : ICursorCodec {
	public const UInt32 MaxCount = 5;

	private byte mButtonNameCount;
	private VirtualButtonName[] mButtonNames;

	public byte ButtonNameCount {
		get { return mButtonNameCount;}
		set { mButtonNameCount = value;}
	}

	public VirtualButtonName[] ButtonNames {
		get { return mButtonNames;}
		set { mButtonNames = value;}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="ButtonNameTable"/> class.
	/// </summary>
	public ButtonNameTable () {
		// All MaxCount entries are pre-created so Deserialize can read into them.
		mButtonNames = new VirtualButtonName[MaxCount];
		for (int i = 0; i < ButtonNames.Length; ++i) {
			ButtonNames [i] = new VirtualButtonName ();
		}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="ButtonNameTable"/> class.
	/// </summary>
	/// <param name="buttonNameCount">Button name count.</param>
	/// <param name="buttonNames">Button names.</param>
	public ButtonNameTable(byte buttonNameCount, VirtualButtonName[] buttonNames) {
		mButtonNameCount = buttonNameCount;
		mButtonNames = buttonNames;
	}
	/// <summary>
	/// Serialize this instance.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] byteArray = new byte[SerialLength()];
		Serialize(byteArray, 0);
		return byteArray;
	}
	/// <summary>
	/// Serialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 Serialize(byte[] buffer, Int32 idx)
	{
		// The count byte is written as given; entries beyond MaxCount are not written.
		idx = PrimitiveCodec.WriteByte (buffer, idx, mButtonNameCount);
		for (int i = 0; (i < mButtonNameCount && i < MaxCount); ++i) {
			idx = mButtonNames [i].WriteTo (buffer, idx);
		}
		return idx;
	}
	/// <summary>
	/// Deserialize the specified buffer.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	public static ButtonNameTable FromBytes(byte[] buffer)
	{
		return FromBytesAt (buffer, 0);
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public static ButtonNameTable FromBytesAt(byte[] buffer, Int32 idx)
	{
		ButtonNameTable newButtonNameTable = new ButtonNameTable ();
		newButtonNameTable.Deserialize (buffer, idx);
		return newButtonNameTable;
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 Deserialize(byte[] buffer, Int32 idx)
	{
		// At most MaxCount entries are read even if the count byte is larger.
		idx = PrimitiveCodec.ReadByte (buffer, idx, out mButtonNameCount);
		for (int i = 0; (i < mButtonNameCount && i < MaxCount); ++i) {
			idx = mButtonNames [i].ReadFrom (buffer, idx);
		}
		return idx;
	}
	/// <summary>
	/// Size this instance.
	/// </summary>
	public Int32 SerialLength()
	{
		Int32 result = 0;
		result += 1;
		for (int i = 0; (i < mButtonNameCount && i < MaxCount); ++i) {
			result += mButtonNames [i].GetSize ();
		}
		return result;
	}
	/// <summary>
	/// Returns ButtonNameTable's member variables as a string.
	/// </summary>
	public override string ToString()
	{
		string result = "{";
		result += "buttonNameCount: ";
		result += "0x" + mButtonNameCount.ToString("x2");
		result += ", ";
		result += "buttonNames: ";
		string outputString = "[";
		for (int i = 0; (i < mButtonNameCount); i++) {
			result += outputString;
			result += mButtonNames[i].ToString();
			outputString = ", ";
		}
		result += "]";
		result += "}\n";
		return result;
	}
}

/// <summary>
/// FaceplateConfig class.  Holds the hardware configuration, the color and the
/// mappings of the buttons to their LEDs.
/// </summary>
public class FaceplateConfig : ICursorCodec {
	public const UInt32 MaxButtons = 20;

	private EnumCodec.TX2FaceplateButtonConfiguration mHardwareCfg;
	private UInt16 mRgbColor;
	private UInt16 mNumButtons;
	private ButtonLedMask[] mButtonMappings;

	public EnumCodec.TX2FaceplateButtonConfiguration HardwareCfg {
		get { return mHardwareCfg;}
		set { mHardwareCfg = value;}
	}

	public UInt16 RgbColor {
		get { return mRgbColor;}
		set { mRgbColor = value;}
	}

	public UInt16 NumButtons {
		get { return mNumButtons;}
		set { mNumButtons = value;}
	}

	public ButtonLedMask[] ButtonMappings {
		get { return mButtonMappings;}
		set { mButtonMappings = value;}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="FaceplateConfig"/> class.
	/// </summary>
	public FaceplateConfig () {
		// All MaxButtons mapping slots are pre-created so Deserialize can fill them in place.
		mButtonMappings = new ButtonLedMask[MaxButtons];
		for (int i = 0; i < ButtonMappings.Length; ++i) {
			ButtonMappings [i] = new ButtonLedMask ();
		}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="FaceplateConfig"/> class.
	/// </summary>
	/// <param name="hardwareCfg">Hardware cfg.</param>
	/// <param name="rgbColor">RGB color.</param>
	/// <param name="numButtons">Number buttons.</param>
	/// <param name="buttonMappings">Button mappings.</param>
	public FaceplateConfig(EnumCodec.TX2FaceplateButtonConfiguration hardwareCfg, UInt16 rgbColor, UInt16 numButtons, ButtonLedMask[] buttonMappings) {
		mHardwareCfg = hardwareCfg;
		mRgbColor = rgbColor;
		mNumButtons = numButtons;
		mButtonMappings = buttonMappings;
	}
	/// <summary>
	/// Serialize this instance.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] byteArray = new byte[SerialLength()];
		Serialize(byteArray, 0);
		return byteArray;
	}
	/// <summary>
	/// Serialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 Serialize(byte[] buffer, Int32 idx)
	{
		// EnumCodec writes the configuration, so its byte width is whatever
		// X2FaceplateButtonConfigurationSize reports for this value.
		idx = EnumCodec.WriteX2FaceplateButtonConfiguration (buffer, idx, mHardwareCfg);
		idx = PrimitiveCodec.WriteUInt16 (buffer, idx, mRgbColor);
		idx = PrimitiveCodec.WriteUInt16 (buffer, idx, mNumButtons);
		// Only min(count, MaxButtons) mappings are written after the raw count.
		for (int i = 0; (i < mNumButtons && i < MaxButtons); ++i) {
			idx = mButtonMappings [i].WriteTo (buffer, idx);
		}
		return idx;
	}
	/// <summary>
	/// Deserialize the specified buffer.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	public static FaceplateConfig FromBytes(byte[] buffer)
	{
		return FromBytesAt (buffer, 0);
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public static FaceplateConfig FromBytesAt(byte[] buffer, Int32 idx)
	{
		FaceplateConfig newFaceplateConfig = new FaceplateConfig ();
		newFaceplateConfig.Deserialize (buffer, idx);
		return newFaceplateConfig;
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 Deserialize(byte[] buffer, Int32 idx)
	{
		// Reading the configuration first sets the offset for all later fields. Their positions
		// depend on how many bytes EnumCodec consumes.
		idx = EnumCodec.ReadX2FaceplateButtonConfiguration (buffer, idx, out mHardwareCfg);
		idx = PrimitiveCodec.ReadUInt16 (buffer, idx, out mRgbColor);
		idx = PrimitiveCodec.ReadUInt16 (buffer, idx, out mNumButtons);
		for (int i = 0; (i < mNumButtons && i < MaxButtons); ++i) {
			idx = mButtonMappings [i].ReadFrom (buffer, idx);
		}
		return idx;
	}
	/// <summary>
	/// Size this instance.
	/// </summary>
	public Int32 SerialLength()
	{
		Int32 result = 0;
		// The configuration's size comes from the current value, so SerialLength must be called
		// after mHardwareCfg is set. The total is that size + 4 + 8 × min(count, 20).
		result += EnumCodec.X2FaceplateButtonConfigurationSize(mHardwareCfg);
		result += 2;
		result += 2;
		for (int i = 0; (i < mNumButtons && i < MaxButtons); ++i) {
			result += mButtonMappings [i].GetSize ();
		}
		return result;
	}
	/// <summary>
	/// Returns FaceplateConfig's member variables as a string.
	/// </summary>
	public override string ToString()
	{
		string result = "{";
		result += "hardwareCfg: ";
		result += mHardwareCfg;
		result += ", ";
		result += "rgbColor: ";
		result += "0x" + mRgbColor.ToString("x4");
		result += ", ";
		result += "numButtons: ";
		result += "0x" + mNumButtons.ToString("x4");
		result += ", ";
		result += "buttonMappings: ";
		string outputString = "[";
		for (int i = 0; (i < mNumButtons); i++) {
			result += outputString;
			result += mButtonMappings[i].ToString();
			outputString = ", ";
		}
		result += "]";
		result += "}\n";
		return result;
	}
}

/// <summary>
/// SchemaVersion class.  Holds a single schema version byte.
/// </summary>
public class SchemaVersion : ICursorCodec {
	private byte mSchemaVer;

	public byte SchemaVer {
		get { return mSchemaVer;}
		set { mSchemaVer = value;}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="SchemaVersion"/> class.
	/// </summary>
	public SchemaVersion () {
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="SchemaVersion"/> class.
	/// </summary>
	/// <param name="schemaVer">Schema ver.</param>
	public SchemaVersion(byte schemaVer) {
		mSchemaVer = schemaVer;
	}
	/// <summary>
	/// Serialize this instance.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] byteArray = new byte[SerialLength()];
		Serialize(byteArray, 0);
		return byteArray;
	}
	/// <summary>
	/// Serialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 Serialize(byte[] buffer, Int32 idx)
	{
		idx = PrimitiveCodec.WriteByte (buffer, idx, mSchemaVer);
		return idx;
	}
	/// <summary>
	/// Deserialize the specified buffer.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	public static SchemaVersion FromBytes(byte[] buffer)
	{
		return FromBytesAt (buffer, 0);
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public static SchemaVersion FromBytesAt(byte[] buffer, Int32 idx)
	{
		SchemaVersion newSchemaVersion = new SchemaVersion ();
		newSchemaVersion.Deserialize (buffer, idx);
		return newSchemaVersion;
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 Deserialize(byte[] buffer, Int32 idx)
	{
		idx = PrimitiveCodec.ReadByte (buffer, idx, out mSchemaVer);
		return idx;
	}
	/// <summary>
	/// Size this instance.
	/// </summary>
	public Int32 SerialLength()
	{
		Int32 result = 0;
		result += 1;
		return result;
	}
	/// <summary>
	/// Returns SchemaVersion's member variables as a string.
	/// </summary>
	public override string ToString()
	{
		string result = "{";
		result += "schemaVer: ";
		result += "0x" + mSchemaVer.ToString("x2");
		result += "}\n";
		return result;
	}
}

/// <summary>
/// EmptyRecord class.  A record without serialized content.
/// </summary>
public class EmptyRecord : ICursorCodec {
	private Int32 mExtra;

	public Int32 Extra {
		get { return mExtra;}
		set { mExtra = value;}
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="EmptyRecord"/> class.
	/// </summary>
	public EmptyRecord () {
	}
	/// <summary>
	/// Serialize this instance.
	/// </summary>
	public byte[] ToBytes()
	{
		byte[] byteArray = new byte[SerialLength()];
		Serialize(byteArray, 0);
		return byteArray;
	}
	/// <summary>
	/// Serialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 Serialize(byte[] buffer, Int32 idx)
	{
		return idx;
	}
	/// <summary>
	/// Deserialize the specified buffer.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	public static EmptyRecord FromBytes(byte[] buffer)
	{
		return FromBytesAt (buffer, 0);
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public static EmptyRecord FromBytesAt(byte[] buffer, Int32 idx)
	{
		EmptyRecord newEmptyRecord = new EmptyRecord ();
		newEmptyRecord.Deserialize (buffer, idx);
		return newEmptyRecord;
	}
	/// <summary>
	/// Deserialize the specified buffer and idx.
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	/// <param name="idx">Index.</param>
	public Int32 Deserialize(byte[] buffer, Int32 idx)
	{
		return idx;
	}
	/// <summary>
	/// Size this instance.
	/// </summary>
	public Int32 SerialLength()
	{
		Int32 result = 0;
		return result;
	}
	/// <summary>
	/// Returns EmptyRecord's member variables as a string.
	/// </summary>
	public override string ToString()
	{
		string result = "{";
		result += "}\n";
		return result;
	}
}
