    /// <summary>
    /// Holds one signed byte and copies it to or from a byte array at an offset, returning the
    /// offset after it so the call can be chained. ToBytes allocates the single byte that
    /// MatrixLength reports and writes at 0. FromBytes fills a default instance through ReadMatrix.
    /// ToString prints the value after a looked-up label.
    /// </summary>
    public class SignedByteMessage : IMatrixSerializer
    {
        private sbyte signedValue;

        public sbyte SignedValue
        {
            get
            {
                return signedValue;
            }
            set
            {
                signedValue = value;
            }
        }

        public SignedByteMessage()
        {
        }

        public SignedByteMessage(sbyte value)
        {
            signedValue = value;
        }

        public byte[] ToBytes()
        {
            byte[] buffer = new byte[MatrixLength()];
            WriteMatrix(buffer, 0);
            return buffer;
        }

        public int WriteMatrix(byte[] buffer, int offset)
        {
            offset = BigEndianCodec.WriteSByte(buffer, offset, SignedValue);
            return offset;
        }

        public static SignedByteMessage FromBytes(byte[] data)
        {
            return FromBytes(data, 0);
        }

        public static SignedByteMessage FromBytes(byte[] data, int offset)
        {
            SignedByteMessage message = new SignedByteMessage();
            message.ReadMatrix(data, offset);
            return message;
        }

        public int ReadMatrix(byte[] buffer, int offset)
        {
            // out writes into the field directly, so ReadMatrix updates this instance in place.
            offset = BigEndianCodec.ReadSByte(buffer, offset, out signedValue);
            return offset;
        }

        public int MatrixLength()
        {
            int size = 0;
            size += 1;
            return size;
        }

        public override string ToString()
        {
            string text = StringLookup.GetString(23614);
            text += StringLookup.GetString(94383);
            // With no format string this prints in signed decimal, so a value of -5 shows as "-5".
            text += SignedValue.ToString();
            text += StringLookup.GetString(24020);
            return text;
        }
    }
