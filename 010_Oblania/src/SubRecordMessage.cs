    /// <summary>
    /// Wraps one Record3 object and passes writing, reading and sizing to its WriteTo, ReadFrom and
    /// GetSize methods, returning the offsets they return. ToBytes allocates from MatrixLength and
    /// writes at 0. FromBytes reads into the Record3 that the default constructor creates.
    /// </summary>
    public class SubRecordMessage : IMatrixSerializer
    {
        private Record3 record;

        public Record3 Record
        {
            get
            {
                return record;
            }
            set
            {
                record = value;
            }
        }

        public SubRecordMessage()
        {
            // A Record3 is created here because ReadMatrix reads into the existing object instead
            // of making one.
            record = new Record3();
        }

        public SubRecordMessage(Record3 value)
        {
            // The record is stored by reference, so the caller and the message share one object.
            record = value;
        }

        public byte[] ToBytes()
        {
            byte[] buffer = new byte[MatrixLength()];
            WriteMatrix(buffer, 0);
            return buffer;
        }

        public int WriteMatrix(byte[] buffer, int offset)
        {
            offset = Record.WriteTo(buffer, offset);
            return offset;
        }

        public static SubRecordMessage FromBytes(byte[] data)
        {
            return FromBytes(data, 0);
        }

        public static SubRecordMessage FromBytes(byte[] data, int offset)
        {
            SubRecordMessage message = new SubRecordMessage();
            message.ReadMatrix(data, offset);
            return message;
        }

        public int ReadMatrix(byte[] buffer, int offset)
        {
            offset = Record.ReadFrom(buffer, offset);
            return offset;
        }

        public int MatrixLength()
        {
            int size = 0;
            // The size depends on Record3 alone, so it stays correct only while GetSize agrees
            // with what WriteTo writes.
            size += Record.GetSize();
            return size;
        }

        public override string ToString()
        {
            string text = StringLookup.GetString(23614);
            text += StringLookup.GetString(93115);
            text += Record.ToString();
            text += StringLookup.GetString(24020);
            return text;
        }
    }
