    /// <summary>
    /// Holds one 16-bit unsigned value and copies it into or out of a byte array through
    /// BigEndianCodec at a given offset, returning the offset after it. ToBytes allocates the two
    /// bytes MatrixLength reports and writes at 0. FromBytes fills a default instance through
    /// ReadMatrix. ToString puts looked-up text around the value, which uses a looked-up format.
    /// </summary>
    public class UShortMessage : IMatrixSerializer
    {
        private ushort value;

        public ushort Value
        {
            get
            {
                // Inside a getter, value names the field, because only setters have the implicit
                // value parameter.
                return value;
            }
            set
            {
                // this. is required here: a bare value would be the setter's parameter, so the
                // field would never be set.
                this.value = value;
            }
        }

        public UShortMessage()
        {
        }

        public UShortMessage(ushort value)
        {
            this.value = value;
        }

        public byte[] ToBytes()
        {
            byte[] buffer = new byte[MatrixLength()];
            WriteMatrix(buffer, 0);
            return buffer;
        }

        public int WriteMatrix(byte[] buffer, int offset)
        {
            offset = BigEndianCodec.WriteUInt16(buffer, offset, Value);
            return offset;
        }

        public static UShortMessage FromBytes(byte[] data)
        {
            return FromBytes(data, 0);
        }

        public static UShortMessage FromBytes(byte[] data, int offset)
        {
            UShortMessage message = new UShortMessage();
            message.ReadMatrix(data, offset);
            return message;
        }

        public int ReadMatrix(byte[] buffer, int offset)
        {
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out value);
            return offset;
        }

        public int MatrixLength()
        {
            int size = 0;
            // Two bytes, matching the single WriteUInt16 call.
            size += 2;
            return size;
        }

        public override string ToString()
        {
            string text = StringLookup.GetString(23614);
            text += StringLookup.GetString(22282);
            text = text + StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23325));
            text += StringLookup.GetString(24020);
            return text;
        }
    }
