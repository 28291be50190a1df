    /// <summary>
    /// Moves a single mode byte to and from a byte array at a caller-supplied offset. The offset
    /// after the byte is returned, so the call can be chained with other fields. ToBytes allocates
    /// the one byte MatrixLength reports and writes at offset 0. FromBytes fills a default instance
    /// through ReadMatrix. ToString puts looked-up text around the value, which is formatted with a
    /// looked-up format string.
    /// </summary>
    public class ModeByteMessage : IMatrixSerializer
    {
        private byte modeValue;

        public byte ModeValue
        {
            get
            {
                return modeValue;
            }
            set
            {
                modeValue = value;
            }
        }

        public ModeByteMessage()
        {
        }

        public ModeByteMessage(byte value)
        {
            modeValue = value;
        }

        public byte[] ToBytes()
        {
            byte[] buffer = new byte[MatrixLength()];
            WriteMatrix(buffer, 0);
            return buffer;
        }

        public int WriteMatrix(byte[] buffer, int offset)
        {
            offset = BigEndianCodec.WriteByte(buffer, offset, ModeValue);
            return offset;
        }

        public static ModeByteMessage FromBytes(byte[] data)
        {
            return FromBytes(data, 0);
        }

        public static ModeByteMessage FromBytes(byte[] data, int offset)
        {
            ModeByteMessage message = new ModeByteMessage();
            message.ReadMatrix(data, offset);
            return message;
        }

        public int ReadMatrix(byte[] buffer, int offset)
        {
            // The byte goes straight into the field through out, so the instance is updated in
            // place.
            offset = BigEndianCodec.ReadByte(buffer, offset, out modeValue);
            return offset;
        }

        public int MatrixLength()
        {
            int size = 0;
            size++;
            return size;
        }

        public override string ToString()
        {
            string text = StringLookup.GetString(23614);
            text += StringLookup.GetString(22354);
            text = text + StringLookup.GetString(23326) + ModeValue.ToString(StringLookup.GetString(23495));
            text += StringLookup.GetString(24020);
            return text;
        }
    }
