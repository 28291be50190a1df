    /// <summary>
    /// Wraps one OblaniaStatus object and leaves its encoding to that object's own serialize,
    /// deserialize and serialLength methods. Each call passes the buffer and offset through and
    /// returns the offset the status gives back. ToBytes allocates from MatrixLength and writes at
    /// 0. FromBytes reads into the status that the default constructor creates.
    /// </summary>
    public class StatusMessage4 : IMatrixSerializer
    {
        private Oblania.Generated.OblaniaStatus status;

        public Oblania.Generated.OblaniaStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        public StatusMessage4()
        {
            // Creating the status here gives ReadMatrix an object to deserialize into, because
            // ReadMatrix never replaces Status.
            status = new Oblania.Generated.OblaniaStatus();
        }

        public StatusMessage4(Oblania.Generated.OblaniaStatus value)
        {
            // The object is stored, not copied, so the message and the caller share it.
            status = value;
        }

        public byte[] ToBytes()
        {
            byte[] buffer = new byte[MatrixLength()];
            WriteMatrix(buffer, 0);
            return buffer;
        }

        public int WriteMatrix(byte[] buffer, int offset)
        {
            offset = Status.serialize(buffer, offset);
            return offset;
        }

        public static StatusMessage4 FromBytes(byte[] data)
        {
            return FromBytes(data, 0);
        }

        public static StatusMessage4 FromBytes(byte[] data, int offset)
        {
            StatusMessage4 message = new StatusMessage4();
            message.ReadMatrix(data, offset);
            return message;
        }

        public int ReadMatrix(byte[] buffer, int offset)
        {
            // Fills the existing Status object in place, so every holder of that object sees the
            // decoded data.
            offset = Status.deserialize(buffer, offset);
            return offset;
        }

        public int MatrixLength()
        {
            int size = 0;
            size += Status.serialLength();
            return size;
        }

        public override string ToString()
        {
            string text = StringLookup.GetString(23614);
            text += StringLookup.GetString(22354);
            text += Status.ToString();
            text += StringLookup.GetString(24020);
            return text;
        }
    }
