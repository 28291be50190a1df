    /// <summary>
    /// Holds one byte and copies it into or out of a byte array at a given offset. WriteMatrix and
    /// ReadMatrix each return the offset just past the byte, so calls can be chained through a
    /// larger buffer. ToBytes allocates exactly MatrixLength bytes, which is always 1, and writes
    /// from offset 0. FromBytes starts from an empty instance and fills it through ReadMatrix.
    /// ToString builds its text from looked-up fragments around the value, which is formatted with
    /// a looked-up format string.
    /// </summary>
    public class ByteMessage2 : IMatrixSerializer
    {
        private byte byteValue;

        public byte ByteValue
        {
            get
            {
                return byteValue;
            }
            set
            {
                byteValue = value;
            }
        }

        public ByteMessage2()
        {
        }

        public ByteMessage2(byte value)
        {
            byteValue = value;
        }

        public byte[] ToBytes()
        {
            byte[] buffer = new byte[MatrixLength()];
            // The returned end offset is not needed here, because the array was sized by
            // MatrixLength to fit exactly.
            WriteMatrix(buffer, 0);
            return buffer;
        }

        public int WriteMatrix(byte[] buffer, int offset)
        {
            offset = BigEndianCodec.WriteByte(buffer, offset, ByteValue);
            return offset;
        }

        public static ByteMessage2 FromBytes(byte[] data)
        {
            return FromBytes(data, 0);
        }

        public static ByteMessage2 FromBytes(byte[] data, int offset)
        {
            ByteMessage2 message = new ByteMessage2();
            // ReadMatrix's end offset is dropped here, so a caller that must know where the next
            // field begins should call ReadMatrix itself.
            message.ReadMatrix(data, offset);
            return message;
        }

        public int ReadMatrix(byte[] buffer, int offset)
        {
            offset = BigEndianCodec.ReadByte(buffer, offset, out byteValue);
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
            text += StringLookup.GetString(22349);
            text = text + StringLookup.GetString(23326) + ByteValue.ToString(StringLookup.GetString(23495));
            text += StringLookup.GetString(24020);
            return text;
        }
    }
