/// <summary>
/// Wraps a single EUI-64 address; its wire form is just the address encoding, with no tag or length
/// prefix.
/// </summary>
public class MacAddressPayload : IGroupCodec
    {
        // Fields
        private Oblania.Generated.OblaniaEUI64 _mac;
        /// <summary>
        /// Gets or sets the MAC field
        /// </summary>
        public Oblania.Generated.OblaniaEUI64 MacAddress
        {
            get { return this._mac; }
            set {this._mac = value; }
        }


        // Methods
        /// <summary>
        /// Create an empty MacAddressPayload
        /// </summary>
        public MacAddressPayload() 
        { 
            // The address object is created here because Deserialize fills it in place.
            this._mac = new Oblania.Generated.OblaniaEUI64();
        }

        /// <summary>
        /// Create a MacAddressPayload
        /// </summary>
        public MacAddressPayload(Oblania.Generated.OblaniaEUI64 mac) 
        { 
            this._mac = mac;
        }

        /// <summary>
        /// Serialize MacAddressPayload to byte[]
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] bytes = new byte[this.SerialLength()];
            this.Serialize(bytes, 0);
            return bytes;
        }

        /// <summary>
        /// Serialize MacAddressPayload into byte[] at index
        /// </summary>
        public int Serialize(byte[] buffer, int offset)
        {
            // Offset and length come entirely from the address type's own serialize and
            // serialLength, which must agree with each other.
            offset = this.MacAddress.serialize(buffer, offset);  // OblaniaEUI64
            return offset;
        }

        /// <summary>
        /// Deserialize MacAddressPayload from byte[] at index 0
        /// </summary>
        public static MacAddressPayload FromBytes(byte[] data)
        {
            return MacAddressPayload.FromBytesAt(data, 0);
        }

        /// <summary>
        /// Deserialize MacAddressPayload from byte[] at index
        /// </summary>
        public static MacAddressPayload FromBytesAt(byte[] data, int offset)
        {
            MacAddressPayload result = new MacAddressPayload();
            result.Deserialize(data, offset);
            return result;
        }

        /// <summary>
        /// Deserialize MacAddressPayload from byte[] at index
        /// </summary>
        public int Deserialize(byte[] buffer, int offset)
        {
            // Reads into the existing MacAddress instance, so a caller that shares that instance
            // sees the update.
            offset = this.MacAddress.deserialize(buffer, offset);  // OblaniaEUI64
            return offset;
        }

        /// <summary>
        /// Calculate serial length of MacAddressPayload
        /// </summary>
        public int SerialLength()
        {
            int length = 0;
            length += this.MacAddress.serialLength();  // OblaniaEUI64
            return length;
        }

        /// <summary>
        /// Format MacAddressPayload as string
        /// </summary>
        public override string ToString()
        {
            string text = "{";
            text += "mac: ";
            text += MacAddress.ToString();
            text += "}\n";
            return text;
        }
    }
