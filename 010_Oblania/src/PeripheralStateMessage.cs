    /// <summary>
    /// Wraps one OblaniaPeripheralState value and serializes it through EnumCodec, which sets both
    /// the encoding and the width. WriteMatrix and ReadMatrix pass the buffer and offset to the
    /// codec and return the offset it gives back. ToBytes sizes its array from MatrixLength before
    /// writing at 0, and FromBytes fills a default instance through ReadMatrix.
    /// </summary>
    public class PeripheralStateMessage : IMatrixSerializer
    {
        private EnumCodec.OblaniaPeripheralState peripheralState;

        public EnumCodec.OblaniaPeripheralState PeripheralState
        {
            get
            {
                return peripheralState;
            }
            set
            {
                peripheralState = value;
            }
        }

        public PeripheralStateMessage()
        {
        }

        public PeripheralStateMessage(EnumCodec.OblaniaPeripheralState value)
        {
            peripheralState = value;
        }

        public byte[] ToBytes()
        {
            byte[] buffer = new byte[MatrixLength()];
            WriteMatrix(buffer, 0);
            return buffer;
        }

        public int WriteMatrix(byte[] buffer, int offset)
        {
            offset = EnumCodec.WriteOblaniaPeripheralState(buffer, offset, PeripheralState);
            return offset;
        }

        public static PeripheralStateMessage FromBytes(byte[] data)
        {
            return FromBytes(data, 0);
        }

        public static PeripheralStateMessage FromBytes(byte[] data, int offset)
        {
            PeripheralStateMessage message = new PeripheralStateMessage();
            message.ReadMatrix(data, offset);
            return message;
        }

        public int ReadMatrix(byte[] buffer, int offset)
        {
            // The enum codec decides how many bytes are consumed, and the decoded value goes
            // straight into the field.
            offset = EnumCodec.ReadOblaniaPeripheralState(buffer, offset, out peripheralState);
            return offset;
        }

        public int MatrixLength()
        {
            int size = 0;
            // Size is asked of the enum codec for the current value, so it stays in step with
            // whatever width WriteOblaniaPeripheralState uses.
            size += EnumCodec.GetOblaniaPeripheralStateSize(PeripheralState);
            return size;
        }

        public override string ToString()
        {
            string text = StringLookup.GetString(23614);
            text += StringLookup.GetString(22354);
            // Casting to object and calling ToString gives the enum member's name, or its number
            // when the value matches no member.
            text += ((object)PeripheralState).ToString();
            text += StringLookup.GetString(24020);
            return text;
        }
    }
