/// <summary>
/// Device identity codec: a device-type enum followed by an EUI-64, in that order.
/// </summary>
public class DeviceIdentity2 : IGroupCodec
    {
        // Fields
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


        // Methods
        /// <summary>
        /// Create an empty DeviceIdentity2
        /// </summary>
        public DeviceIdentity2() 
        { 
            // Only the address object is allocated, since the enum defaults to its zero value and
            // Deserialize writes into the address in place.
            this._oblaniaEui64 = new Oblania.Generated.OblaniaEUI64();
        }

        /// <summary>
        /// Create a DeviceIdentity2
        /// </summary>
        public DeviceIdentity2(EnumCodec.DeviceType deviceType, Oblania.Generated.OblaniaEUI64 eui64) 
        { 
            this._deviceType = deviceType;
            this._oblaniaEui64 = eui64;
        }

        /// <summary>
        /// Serialize DeviceIdentity2 to byte[]
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] bytes = new byte[this.SerialLength()];
            this.Serialize(bytes, 0);
            return bytes;
        }

        /// <summary>
        /// Serialize DeviceIdentity2 into byte[] at index
        /// </summary>
        public int Serialize(byte[] buffer, int offset)
        {
            // The type is written before the address, and Deserialize must read them back in that
            // same order.
            offset = EnumCodec.WriteDeviceType(buffer, offset, DeviceType);
            offset = this.Eui64.serialize(buffer, offset);  // OblaniaEUI64
            return offset;
        }

        /// <summary>
        /// Deserialize DeviceIdentity2 from byte[] at index 0
        /// </summary>
        public static DeviceIdentity2 FromBytes(byte[] data)
        {
            return DeviceIdentity2.FromBytesAt(data, 0);
        }

        /// <summary>
        /// Deserialize DeviceIdentity2 from byte[] at index
        /// </summary>
        public static DeviceIdentity2 FromBytesAt(byte[] data, int offset)
        {
            DeviceIdentity2 result = new DeviceIdentity2();
            result.Deserialize(data, offset);
            return result;
        }

        /// <summary>
        /// Deserialize DeviceIdentity2 from byte[] at index
        /// </summary>
        public int Deserialize(byte[] buffer, int offset)
        {
            offset = EnumCodec.ReadDeviceType(buffer, offset, out this._deviceType);
            // Deserialize fills the current Eui64 instance in place, so a null address set through
            // the property would fail here.
            offset = this.Eui64.deserialize(buffer, offset);  // OblaniaEUI64
            return offset;
        }

        /// <summary>
        /// Calculate serial length of DeviceIdentity2
        /// </summary>
        public int SerialLength()
        {
            int length = 0;
            // The enum size is looked up from the current DeviceType value, so it must match what
            // WriteDeviceType advances.
            length += EnumCodec.GetDeviceTypeSize(this.DeviceType);  // DeviceType
            length += this.Eui64.serialLength();  // OblaniaEUI64
            return length;
        }

        /// <summary>
        /// Format DeviceIdentity2 as string
        /// </summary>
        public override string ToString()
        {
            string text = "{";
            text += "deviceType: ";
            text += DeviceType.ToString();
            text += ", ";
            text += "oblaniaEui64: ";
            text += Eui64.ToString();
            text += "}\n";
            return text;
        }
    }
