/// <summary>
/// Encodes and decodes a device description record. The record holds a device type, an EUI-64, a
/// fixed 10-byte serial number, a radio firmware version and a 16-bit build value, followed by one
/// trailer whose kind the device type selects. Serialize, Deserialize, SerialLength and ToString
/// each branch on DeviceType with the same five cases, so the type value fixes both which trailer
/// property is used and how many bytes follow the common header. ToBytes sizes its array with
/// SerialLength before calling Serialize. FromBytesAt gets an instance from the parameterless
/// constructor, which allocates every sub-object, and then Deserialize fills them in place.
/// </summary>
public class DeviceInfo4 : IGroupCodec
    {
        // Fields
        public const uint SerialNumberLength = 10;

        /// <summary>
        /// DeviceType decides which trailer follows the common header, so changing it on a built
        /// instance switches which trailer property is written, sized and printed.
        /// </summary>
        private EnumCodec.DeviceType _deviceType;
        /// <summary>
        /// Gets or sets the DeviceType field
        /// </summary>
        public EnumCodec.DeviceType DeviceType
        {
            get { return this._deviceType; }
            set {this._deviceType = value; }
        }

        private Oblania.Generated.OblaniaEUI64 _oblaniaEui64;
        /// <summary>
        /// Gets or sets the OblaniaEUI64 field
        /// </summary>
        public Oblania.Generated.OblaniaEUI64 Eui64
        {
            get { return this._oblaniaEui64; }
            set {this._oblaniaEui64 = value; }
        }

        /// <summary>
        /// Only the first SerialNumberLength (10) bytes are written, read and printed. A shorter
        /// array makes those loops throw IndexOutOfRangeException, and bytes past the tenth are
        /// ignored. Deserialize writes into this array in place, so an array handed to a
        /// constructor or to the setter gets overwritten.
        /// </summary>
        private byte[] _serialNumber;
        /// <summary>
        /// Gets or sets the SerialNumber field
        /// </summary>
        public byte[] SerialNumber
        {
            get { return this._serialNumber; }
            set {this._serialNumber = value; }
        }

        private FirmwareVersion2 _radioVersion;
        /// <summary>
        /// Gets or sets the RadioVersion field
        /// </summary>
        public FirmwareVersion2 RadioVersion
        {
            get { return this._radioVersion; }
            set {this._radioVersion = value; }
        }

        /// <summary>
        /// Written and read as a two-byte UInt16 right after the radio version, and printed as four
        /// hex digits.
        /// </summary>
        private ushort _build_config;
        /// <summary>
        /// Gets or sets the Build_config field
        /// </summary>
        public ushort BuildConfig
        {
            get { return this._build_config; }
            set {this._build_config = value; }
        }

        private ChipVersionReport _bulb_info;
        /// <summary>
        /// Gets or sets the Bulb_info field
        /// </summary>
        public ChipVersionReport BulbInfo
        {
            get { return this._bulb_info; }
            set {this._bulb_info = value; }
        }

        /// <summary>
        /// Keypad and satellite trailers share the ControllerReport type, and the controller
        /// constructor stores one object in both fields, so a change through one property shows
        /// through the other.
        /// </summary>
        private ControllerReport _keypad_info;
        /// <summary>
        /// Gets or sets the Keypad_info field
        /// </summary>
        public ControllerReport KeypadInfo
        {
            get { return this._keypad_info; }
            set {this._keypad_info = value; }
        }

        private ControllerReport _satellite_info;
        /// <summary>
        /// Gets or sets the Satellite_info field
        /// </summary>
        public ControllerReport SatelliteInfo
        {
            get { return this._satellite_info; }
            set {this._satellite_info = value; }
        }

        private HardwareVersion _distributed_controller_info;
        /// <summary>
        /// Gets or sets the Distributed_controller_info field
        /// </summary>
        public HardwareVersion DistributedControllerInfo
        {
            get { return this._distributed_controller_info; }
            set {this._distributed_controller_info = value; }
        }

        private EmitterInfo _modular_bulb_info;
        /// <summary>
        /// Gets or sets the Modular_bulb_info field
        /// </summary>
        public EmitterInfo ModularBulbInfo
        {
            get { return this._modular_bulb_info; }
            set {this._modular_bulb_info = value; }
        }


        // Methods
        /// <summary>
        /// Create an empty DeviceInfo4
        /// </summary>
        public DeviceInfo4() 
        { 
            // All five trailers are allocated here, so Deserialize can fill whichever one the
            // incoming DeviceType selects. DeviceType itself keeps the enum's default value until
            // it is read.
            this._oblaniaEui64 = new Oblania.Generated.OblaniaEUI64();
            // This literal must stay equal to SerialNumberLength, or the serial number loops index
            // past the end of the array.
            this._serialNumber = new byte[10];
            this._radioVersion = new FirmwareVersion2();
            this._bulb_info = new ChipVersionReport();
            this._keypad_info = new ControllerReport();
            this._satellite_info = new ControllerReport();
            this._distributed_controller_info = new HardwareVersion();
            this._modular_bulb_info = new EmitterInfo();
        }

        /// <summary>
        /// Create a DeviceInfo4
        /// </summary>
        public DeviceInfo4(EnumCodec.DeviceType deviceType, Oblania.Generated.OblaniaEUI64 eui64, byte[] serialNumber, FirmwareVersion2 radioVersion, ushort buildConfig, ChipVersionReport bulbInfo) 
        { 
            // Each typed constructor sets only its own trailer (a controller report serves as both
            // the keypad and the satellite one); the other trailers stay null, so DeviceType must
            // name the trailer that was supplied, or Serialize and SerialLength will dereference
            // null.
            this._deviceType = deviceType;
            this._oblaniaEui64 = eui64;
            this._serialNumber = serialNumber;
            this._radioVersion = radioVersion;
            this._build_config = buildConfig;
            this._bulb_info = bulbInfo;
        }
        /// <summary>
        /// Create a DeviceInfo4
        /// </summary>
        public DeviceInfo4(EnumCodec.DeviceType deviceType, Oblania.Generated.OblaniaEUI64 eui64, byte[] serialNumber, FirmwareVersion2 radioVersion, ushort buildConfig, ControllerReport keypadInfo) 
        { 
            this._deviceType = deviceType;
            this._oblaniaEui64 = eui64;
            this._serialNumber = serialNumber;
            this._radioVersion = radioVersion;
            this._build_config = buildConfig;
            this._keypad_info = keypadInfo;
            // The same ControllerReport instance goes into both the keypad and the satellite
            // field, so this constructor serves either device type.
            this._satellite_info = keypadInfo;
        }
        /// <summary>
        /// Create a DeviceInfo4
        /// </summary>
        public DeviceInfo4(EnumCodec.DeviceType deviceType, Oblania.Generated.OblaniaEUI64 eui64, byte[] serialNumber, FirmwareVersion2 radioVersion, ushort buildConfig, HardwareVersion distributedControllerInfo) 
        { 
            this._deviceType = deviceType;
            this._oblaniaEui64 = eui64;
            this._serialNumber = serialNumber;
            this._radioVersion = radioVersion;
            this._build_config = buildConfig;
            this._distributed_controller_info = distributedControllerInfo;
        }
        /// <summary>
        /// Create a DeviceInfo4
        /// </summary>
        public DeviceInfo4(EnumCodec.DeviceType deviceType, Oblania.Generated.OblaniaEUI64 eui64, byte[] serialNumber, FirmwareVersion2 radioVersion, ushort buildConfig, EmitterInfo modularBulbInfo) 
        { 
            this._deviceType = deviceType;
            this._oblaniaEui64 = eui64;
            this._serialNumber = serialNumber;
            this._radioVersion = radioVersion;
            this._build_config = buildConfig;
            this._modular_bulb_info = modularBulbInfo;
        }

        /// <summary>
        /// Serialize DeviceInfo4 to byte[]
        /// </summary>
        public byte[] ToBytes()
        {
            // SerialLength must agree with Serialize case by case. If they differ, Serialize
            // either runs past the end of this array or leaves unwritten zero bytes at its end.
            byte[] bytes = new byte[this.SerialLength()];
            this.Serialize(bytes, 0);
            return bytes;
        }

        /// <summary>
        /// Serialize DeviceInfo4 into byte[] at index
        /// </summary>
        public int Serialize(byte[] buffer, int offset)
        {
            // The write order here must match Deserialize exactly. The returned offset is the
            // position just past the last byte written, so a caller can keep writing after this
            // record.
            offset = EnumCodec.WriteDeviceType(buffer, offset, DeviceType);
            offset = this.Eui64.serialize(buffer, offset);  // OblaniaEUI64
            // Writes exactly ten single bytes, whatever the length of SerialNumber, so the serial
            // number always takes ten bytes on the wire.
            for (int i = 0; i < SerialNumberLength; i++)
            {
                offset = PrimitiveCodec.WriteByte(buffer, offset, SerialNumber[i]);
            }
            offset = this.RadioVersion.Write(buffer, offset);
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, BuildConfig);
            // Only the trailer matching DeviceType is written. A DeviceType outside these cases
            // writes no trailer and returns the offset just after BuildConfig.
            switch (DeviceType)
            {
                case EnumCodec.DeviceType.kDeviceType_Bulb:
                    offset = this.BulbInfo.Write(buffer, offset);  // BulbInfo
                    break;
                case EnumCodec.DeviceType.kDeviceType_Keypad:
                    offset = this.KeypadInfo.Write(buffer, offset);  // KeypadInfo
                    break;
                case EnumCodec.DeviceType.kDeviceType_Satellite:
                    offset = this.SatelliteInfo.Write(buffer, offset);  // SatelliteInfo
                    break;
                case EnumCodec.DeviceType.kDeviceType_DistributedController:
                    // DistributedControllerInfo is a HardwareVersion, which uses SerializeTo,
                    // DeserializeFrom and GetSerializedLength where the other trailers use Write,
                    // Read and GetSize.
                    offset = this.DistributedControllerInfo.SerializeTo(buffer, offset);  // DistributedControllerInfo
                    break;
                case EnumCodec.DeviceType.kDeviceType_ModularBulb:
                    offset = this.ModularBulbInfo.Write(buffer, offset);  // ModularBulbInfo
                    break;
            }
            return offset;
        }

        /// <summary>
        /// Deserialize DeviceInfo4 from byte[] at index 0
        /// </summary>
        public static DeviceInfo4 FromBytes(byte[] data)
        {
            return DeviceInfo4.FromBytesAt(data, 0);
        }

        /// <summary>
        /// Deserialize DeviceInfo4 from byte[] at index
        /// </summary>
        public static DeviceInfo4 FromBytesAt(byte[] data, int offset)
        {
            // Building through the parameterless constructor guarantees that every sub-object and
            // the 10-byte serial array exist before Deserialize reads into them.
            DeviceInfo4 result = new DeviceInfo4();
            result.Deserialize(data, offset);
            return result;
        }

        /// <summary>
        /// Deserialize DeviceInfo4 from byte[] at index
        /// </summary>
        public int Deserialize(byte[] buffer, int offset)
        {
            // DeviceType is read first, and the switch below depends on it, so the trailer is
            // chosen by the incoming bytes and not by any earlier value of the field.
            offset = EnumCodec.ReadDeviceType(buffer, offset, out this._deviceType);
            // The EUI-64, radio version and trailer objects are filled in place rather than
            // replaced, so Deserialize relies on them being allocated.
            offset = this.Eui64.deserialize(buffer, offset);  // OblaniaEUI64
            for (int i = 0; i < SerialNumberLength; i++)
            {
                // Reads into the existing _serialNumber array, which must hold at least ten
                // elements.
                offset = PrimitiveCodec.ReadByte(buffer, offset, out this._serialNumber[i]);
            }
            offset = this.RadioVersion.Read(buffer, offset);
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out this._build_config);
            // The same five cases as in Serialize, so a record that this class writes reads back
            // into the same trailer. An unknown type reads no trailer, and the returned offset
            // stops after BuildConfig.
            switch (DeviceType)
            {
                case EnumCodec.DeviceType.kDeviceType_Bulb:
                    offset = this.BulbInfo.Read(buffer, offset);  // BulbInfo
                    break;
                case EnumCodec.DeviceType.kDeviceType_Keypad:
                    offset = this.KeypadInfo.Read(buffer, offset);  // KeypadInfo
                    break;
                case EnumCodec.DeviceType.kDeviceType_Satellite:
                    offset = this.SatelliteInfo.Read(buffer, offset);  // SatelliteInfo
                    break;
                case EnumCodec.DeviceType.kDeviceType_DistributedController:
                    offset = this.DistributedControllerInfo.DeserializeFrom(buffer, offset);  // DistributedControllerInfo
                    break;
                case EnumCodec.DeviceType.kDeviceType_ModularBulb:
                    offset = this.ModularBulbInfo.Read(buffer, offset);  // ModularBulbInfo
                    break;
            }
            return offset;
        }

        /// <summary>
        /// Calculate serial length of DeviceInfo4
        /// </summary>
        public int SerialLength()
        {
            int length = 0;
            // The DeviceType size comes from EnumCodec instead of a fixed constant, so it may
            // depend on the value.
            length += EnumCodec.GetDeviceTypeSize(this.DeviceType);  // DeviceType
            length += this.Eui64.serialLength();  // OblaniaEUI64
            // The total is the DeviceType size, plus the EUI-64 length, plus 10, plus the radio
            // version size, plus 2, plus one trailer. For example, with sizes d, e and v for the
            // first, second and fourth parts, a bulb record is d + e + 10 + v + 2 +
            // BulbInfo.GetSize().
            length += (int)SerialNumberLength;
            length += this.RadioVersion.GetSize();
            length += 2;  // UInt16
            // Adds nothing for a DeviceType outside the five cases, which matches Serialize
            // writing no trailer there.
            switch (DeviceType)
            {
                case EnumCodec.DeviceType.kDeviceType_Bulb:
                    length += this.BulbInfo.GetSize();  // BulbInfo
                    break;
                case EnumCodec.DeviceType.kDeviceType_Keypad:
                    length += this.KeypadInfo.GetSize();  // KeypadInfo
                    break;
                case EnumCodec.DeviceType.kDeviceType_Satellite:
                    length += this.SatelliteInfo.GetSize();  // SatelliteInfo
                    break;
                case EnumCodec.DeviceType.kDeviceType_DistributedController:
                    length += this.DistributedControllerInfo.GetSerializedLength();  // DistributedControllerInfo
                    break;
                case EnumCodec.DeviceType.kDeviceType_ModularBulb:
                    length += this.ModularBulbInfo.GetSize();  // ModularBulbInfo
                    break;
            }
            return length;
        }

        /// <summary>
        /// Format DeviceInfo4 as string
        /// </summary>
        public override string ToString()
        {
            string text = "{";
            text += "deviceType: ";
            text += DeviceType.ToString();
            text += ", ";
            text += "oblaniaEui64: ";
            text += Eui64.ToString();
            text += ", ";
            text += "serialNumber: ";
            // The first byte is preceded by "[" and each later byte by ", ", giving text such as
            // "[0x01, 0x02, ...]" with each byte as two hex digits.
            string separator = "[";
            for (int i = 0; i < SerialNumberLength; i++)
            {
                text += separator;
                text += "0x" + SerialNumber[i].ToString("x2");
                separator = ", ";
            }
            text += "]";
            text += ", ";
            text += "radioVersion: ";
            text += RadioVersion.ToString();
            text += ", ";
            text += "build_config: ";
            text += "0x" + BuildConfig.ToString("x4");
            text += ", ";
            // Prints only the trailer that DeviceType selects, under its wire field name. Other
            // trailer fields, even when allocated, are not shown.
            switch (DeviceType)
            {
                case EnumCodec.DeviceType.kDeviceType_Bulb:
                    text += "bulb_info: ";
                    text += BulbInfo.ToString();
                    break;
                case EnumCodec.DeviceType.kDeviceType_Keypad:
                    text += "keypad_info: ";
                    text += KeypadInfo.ToString();
                    break;
                case EnumCodec.DeviceType.kDeviceType_Satellite:
                    text += "satellite_info: ";
                    text += SatelliteInfo.ToString();
                    break;
                case EnumCodec.DeviceType.kDeviceType_DistributedController:
                    text += "distributed_controller_info: ";
                    text += DistributedControllerInfo.ToString();
                    break;
                case EnumCodec.DeviceType.kDeviceType_ModularBulb:
                    text += "modular_bulb_info: ";
                    text += ModularBulbInfo.ToString();
                    break;
            }
            // Ends with a newline, as the other records' ToString methods do.
            text += "}\n";
            return text;
        }
    }
