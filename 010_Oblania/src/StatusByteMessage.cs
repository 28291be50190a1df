    /// <summary>
    /// Carries one status byte in and out of a byte array at a caller-chosen offset. The offset
    /// just past the byte is returned, so the call can be chained through a larger buffer. ToBytes
    /// allocates from MatrixLength, which is 1, and writes at 0. FromBytes fills a default instance
    /// through ReadMatrix. ToString wraps the value, formatted with a looked-up format string, in
    /// looked-up text.
    /// </summary>
    public class StatusByteMessage : IMatrixSerializer
    {
        private byte statusValue;

        public byte StatusValue
        {
            get
            {
                return statusValue;
            }
            set
            {
                statusValue = value;
            }
        }

        public StatusByteMessage()
        {
        }

        public StatusByteMessage(byte value)
        {
            statusValue = value;
        }

        public byte[] ToBytes()
        {
            byte[] buffer = new byte[MatrixLength()];
            WriteMatrix(buffer, 0);
            return buffer;
        }

        public int WriteMatrix(byte[] buffer, int offset)
        {
            offset = BigEndianCodec.WriteByte(buffer, offset, StatusValue);
            return offset;
        }

        public static StatusByteMessage FromBytes(byte[] data)
        {
            return FromBytes(data, 0);
        }

        public static StatusByteMessage FromBytes(byte[] data, int offset)
        {
            StatusByteMessage message = new StatusByteMessage();
            message.ReadMatrix(data, offset);
            return message;
        }

        public int ReadMatrix(byte[] buffer, int offset)
        {
            // The decoded byte lands in the backing field through out, and only the new offset is
            // returned.
            offset = BigEndianCodec.ReadByte(buffer, offset, out statusValue);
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
            text += StringLookup.GetString(91254);
            text = text + StringLookup.GetString(23326) + StatusValue.ToString(StringLookup.GetString(23495));
            text += StringLookup.GetString(24020);
            return text;
        }
    }
