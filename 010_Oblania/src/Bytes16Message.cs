    /// <summary>
    /// Fixed 16-byte block; the loops run to BlockLength and the size below is the literal 16, not
    /// the array length.
    /// </summary>
    public class Bytes16Message : IMatrixSerializer
    {
        /// <summary>
        /// This is the number of bytes both loops copy. MatrixLength does not use it, so changing
        /// it also means editing that method.
        /// </summary>
        public const uint BlockLength = 16u;

        private byte[] block;

        public byte[] Block
        {
            get
            {
                return block;
            }
            set
            {
                block = value;
            }
        }

        public Bytes16Message()
        {
            // Allocating 16 zero bytes gives ReadMatrix an array to fill in place.
            block = new byte[BlockLength];
        }

        public Bytes16Message(byte[] value)
        {
            // The caller's array is kept by reference, not copied, so later changes to it show in
            // the message and ReadMatrix writes into it.
            block = value;
        }

        public byte[] ToBytes()
        {
            byte[] buffer = new byte[MatrixLength()];
            WriteMatrix(buffer, 0);
            return buffer;
        }

        public int WriteMatrix(byte[] buffer, int offset)
        {
            for (int i = 0; i < BlockLength; i++)
            {
                // Each pass writes one byte and carries the returned offset forward, so a call
                // that starts at 4 returns 20.
                offset = BigEndianCodec.WriteByte(buffer, offset, Block[i]);
            }
            return offset;
        }

        public static Bytes16Message FromBytes(byte[] data)
        {
            return FromBytes(data, 0);
        }

        public static Bytes16Message FromBytes(byte[] data, int offset)
        {
            Bytes16Message message = new Bytes16Message();
            message.ReadMatrix(data, offset);
            return message;
        }

        public int ReadMatrix(byte[] buffer, int offset)
        {
            for (int i = 0; i < BlockLength; i++)
            {
                // Bytes are stored into the existing array, so the instance keeps the same array
                // object after a read.
                offset = BigEndianCodec.ReadByte(buffer, offset, out block[i]);
            }
            return offset;
        }

        public int MatrixLength()
        {
            int size = 0;
            size += 16;
            return size;
        }

        public override string ToString()
        {
            string text = StringLookup.GetString(23614);
            text += StringLookup.GetString(93141);
            string separator = StringLookup.GetString(23497);
            // The first byte is preceded by one looked-up fragment and every later byte by
            // another, because separator is replaced after the first pass.
            for (int i = 0; i < BlockLength; i++)
            {
                text += separator;
                text = text + StringLookup.GetString(23326) + Block[i].ToString(StringLookup.GetString(23495));
                separator = StringLookup.GetString(23589);
            }
            // A closing fragment follows the last byte, then the shared trailer.
            text += StringLookup.GetString(23479);
            text += StringLookup.GetString(24020);
            return text;
        }
    }
