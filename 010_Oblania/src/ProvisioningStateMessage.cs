    /// <summary>
    /// Holds one ProvisioningStateType value and hands all encoding, decoding and sizing to
    /// EnumCodec. Each read or write takes a buffer and offset and returns the offset the codec
    /// ends at, so the call can be chained with other fields. ToBytes allocates from MatrixLength
    /// and writes at 0. FromBytes reads into a default instance.
    /// </summary>
    public class ProvisioningStateMessage : IMatrixSerializer
    {
        private EnumCodec.ProvisioningStateType provisioningState;

        public EnumCodec.ProvisioningStateType ProvisioningState
        {
            get
            {
                return provisioningState;
            }
            set
            {
                provisioningState = value;
            }
        }

        public ProvisioningStateMessage()
        {
        }

        public ProvisioningStateMessage(EnumCodec.ProvisioningStateType value)
        {
            provisioningState = value;
        }

        public byte[] ToBytes()
        {
            byte[] buffer = new byte[MatrixLength()];
            WriteMatrix(buffer, 0);
            return buffer;
        }

        public int WriteMatrix(byte[] buffer, int offset)
        {
            offset = EnumCodec.WriteProvisioningStateType(buffer, offset, ProvisioningState);
            return offset;
        }

        public static ProvisioningStateMessage FromBytes(byte[] data)
        {
            return FromBytes(data, 0);
        }

        public static ProvisioningStateMessage FromBytes(byte[] data, int offset)
        {
            ProvisioningStateMessage message = new ProvisioningStateMessage();
            message.ReadMatrix(data, offset);
            return message;
        }

        public int ReadMatrix(byte[] buffer, int offset)
        {
            offset = EnumCodec.ReadProvisioningStateType(buffer, offset, out provisioningState);
            return offset;
        }

        public int MatrixLength()
        {
            int size = 0;
            // The width is computed for the current value, so a size taken before
            // ProvisioningState changes may not fit a later write.
            size += EnumCodec.GetProvisioningStateTypeSize(ProvisioningState);
            return size;
        }

        public override string ToString()
        {
            string text = StringLookup.GetString(23614);
            text += StringLookup.GetString(93135);
            // Prints the enum member's name, or its number if the value matches no member.
            text += ((object)ProvisioningState).ToString();
            text += StringLookup.GetString(24020);
            return text;
        }
    }
