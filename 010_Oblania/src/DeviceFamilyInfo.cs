/// <summary>
/// Device family wrapper: a family-type enum followed by a DeviceInfo4 payload.
/// </summary>
public class DeviceFamilyInfo : IGroupCodec
    {
        // Fields
        private EnumCodec.DeviceFamilyType _deviceFamilyType;
        /// <summary>
        /// Gets or sets the DeviceFamilyType field
        /// </summary>
        public EnumCodec.DeviceFamilyType DeviceFamilyType
        {
            get { return this._deviceFamilyType; }
            set {this._deviceFamilyType = value; }
        }

        private DeviceInfo4 _v1Payload;
        /// <summary>
        /// Gets or sets the V1Payload field
        /// </summary>
        public DeviceInfo4 Payload
        {
            get { return this._v1Payload; }
            set {this._v1Payload = value; }
        }


        // Methods
        /// <summary>
        /// Create an empty DeviceFamilyInfo
        /// </summary>
        public DeviceFamilyInfo() 
        { 
            // The payload is created up front because Deserialize fills it in place.
            this._v1Payload = new DeviceInfo4();
        }

        /// <summary>
        /// Create a DeviceFamilyInfo
        /// </summary>
        public DeviceFamilyInfo(EnumCodec.DeviceFamilyType deviceFamilyType, DeviceInfo4 payload) 
        { 
            this._deviceFamilyType = deviceFamilyType;
            this._v1Payload = payload;
        }

        /// <summary>
        /// Serialize DeviceFamilyInfo to byte[]
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] bytes = new byte[this.SerialLength()];
            this.Serialize(bytes, 0);
            return bytes;
        }

        /// <summary>
        /// Serialize DeviceFamilyInfo into byte[] at index
        /// </summary>
        public int Serialize(byte[] buffer, int offset)
        {
            offset = EnumCodec.WriteDeviceFamilyType(buffer, offset, DeviceFamilyType);
            // The payload is always encoded as DeviceInfo4 whatever DeviceFamilyType holds; the
            // family value only adds its own enum bytes in front.
            offset = this.Payload.Serialize(buffer, offset);
            return offset;
        }

        /// <summary>
        /// Deserialize DeviceFamilyInfo from byte[] at index 0
        /// </summary>
        public static DeviceFamilyInfo FromBytes(byte[] data)
        {
            return DeviceFamilyInfo.FromBytesAt(data, 0);
        }

        /// <summary>
        /// Deserialize DeviceFamilyInfo from byte[] at index
        /// </summary>
        public static DeviceFamilyInfo FromBytesAt(byte[] data, int offset)
        {
            DeviceFamilyInfo result = new DeviceFamilyInfo();
            result.Deserialize(data, offset);
            return result;
        }

        /// <summary>
        /// Deserialize DeviceFamilyInfo from byte[] at index
        /// </summary>
        public int Deserialize(byte[] buffer, int offset)
        {
            offset = EnumCodec.ReadDeviceFamilyType(buffer, offset, out this._deviceFamilyType);
            // The payload's length depends on the DeviceType it reads itself, so nothing after it
            // can be placed at a fixed offset.
            offset = this.Payload.Deserialize(buffer, offset);
            return offset;
        }

        /// <summary>
        /// Calculate serial length of DeviceFamilyInfo
        /// </summary>
        public int SerialLength()
        {
            int length = 0;
            // Total is the family enum size plus the payload length, and the payload length itself
            // varies with its device type.
            length += EnumCodec.SizeOfDeviceFamilyType(this.DeviceFamilyType);  // DeviceFamilyType
            length += this.Payload.SerialLength();
            return length;
        }

        /// <summary>
        /// Format DeviceFamilyInfo as string
        /// </summary>
        public override string ToString()
        {
            string text = "{";
            text += "deviceFamilyType: ";
            text += DeviceFamilyType.ToString();
            text += ", ";
            text += "v1Payload: ";
            text += Payload.ToString();
            text += "}\n";
            return text;
        }
    }
