    /// <summary>
    /// Carries one control byte between an object and a byte array. The field is written or read at
    /// a caller-given offset, and the offset just past it is returned so the call can sit in a
    /// chain of other fields. ToBytes asks MatrixLength for the size, which is 1, and writes from
    /// offset 0. FromBytes fills a default instance through ReadMatrix. ToString surrounds the
    /// value, formatted with a looked-up format string, with looked-up text.
    /// </summary>
    public class ControlByteMessage : IMatrixSerializer
    {
        private byte controlValue;

        public byte ControlValue
        {
            get
            {
                return controlValue;
            }
            set
            {
                controlValue = value;
            }
        }

        public ControlByteMessage()
        {
        }

        public ControlByteMessage(byte value)
        {
            controlValue = value;
        }

        public byte[] ToBytes()
        {
            byte[] buffer = new byte[MatrixLength()];
            WriteMatrix(buffer, 0);
            return buffer;
        }

        public int WriteMatrix(byte[] buffer, int offset)
        {
            offset = BigEndianCodec.WriteByte(buffer, offset, ControlValue);
            return offset;
        }

        public static ControlByteMessage FromBytes(byte[] data)
        {
            return FromBytes(data, 0);
        }

        public static ControlByteMessage FromBytes(byte[] data, int offset)
        {
            ControlByteMessage message = new ControlByteMessage();
            message.ReadMatrix(data, offset);
            return message;
        }

        public int ReadMatrix(byte[] buffer, int offset)
        {
            // out writes straight into the backing field, so the instance changes even though only
            // the new offset is returned.
            offset = BigEndianCodec.ReadByte(buffer, offset, out controlValue);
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
            text = text + StringLookup.GetString(23326) + ControlValue.ToString(StringLookup.GetString(23495));
            text += StringLookup.GetString(24020);
            return text;
        }
    }
