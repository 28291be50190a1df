    /*
     * Serializes an ImageVersion and an OblaniaEUI64 back to back, with the ImageVersion first.
     * Each part encodes itself, and WriteMatrix, ReadMatrix and MatrixLength pass the buffer and
     * running offset to the two parts in turn, chaining the offsets they return. FromBytes creates
     * default parts and has them read themselves in place.
     */
    using Oblania.Generated;

    public class ExtendedAddressMessage : IMatrixSerializer
    {
        private ImageVersion shortAddress;

        private Oblania.Generated.OblaniaEUI64 extendedAddress;

        public ImageVersion ShortAddress
        {
            get
            {
                return shortAddress;
            }
            set
            {
                shortAddress = value;
            }
        }

        public Oblania.Generated.OblaniaEUI64 ExtendedAddress
        {
            get
            {
                return extendedAddress;
            }
            set
            {
                extendedAddress = value;
            }
        }

        /// <summary>
        /// Both parts are created here because ReadMatrix calls methods on existing objects rather
        /// than building new ones.
        /// </summary>
        public ExtendedAddressMessage()
        {
            shortAddress = new ImageVersion();
            extendedAddress = new Oblania.Generated.OblaniaEUI64();
        }

        /// <summary>
        /// The given objects are stored, not copied, so the message and the caller share them.
        /// </summary>
        public ExtendedAddressMessage(ImageVersion shortValue, Oblania.Generated.OblaniaEUI64 extendedValue)
        {
            shortAddress = shortValue;
            extendedAddress = extendedValue;
        }

        public byte[] ToBytes()
        {
            byte[] buffer = new byte[MatrixLength()];
            WriteMatrix(buffer, 0);
            return buffer;
        }

        public int WriteMatrix(byte[] buffer, int offset)
        {
            // This order must match ReadMatrix, which reads the ImageVersion before the
            // OblaniaEUI64.
            offset = ShortAddress.WriteTo(buffer, offset);
            offset = ExtendedAddress.serialize(buffer, offset);
            return offset;
        }

        public static ExtendedAddressMessage FromBytes(byte[] data)
        {
            return FromBytes(data, 0);
        }

        public static ExtendedAddressMessage FromBytes(byte[] data, int offset)
        {
            ExtendedAddressMessage message = new ExtendedAddressMessage();
            message.ReadMatrix(data, offset);
            return message;
        }

        public int ReadMatrix(byte[] buffer, int offset)
        {
            offset = ShortAddress.ReadFrom(buffer, offset);
            offset = ExtendedAddress.deserialize(buffer, offset);
            return offset;
        }

        public int MatrixLength()
        {
            int size = 0;
            // Each part reports its own size, so the total is right as long as each size method
            // agrees with what that part writes.
            size += ShortAddress.GetSize();
            size += ExtendedAddress.serialLength();
            return size;
        }

        public override string ToString()
        {
            string text = StringLookup.GetString(23614);
            text += StringLookup.GetString(93096);
            text += ShortAddress.ToString();
            text += StringLookup.GetString(23589);
            text += StringLookup.GetString(93058);
            // Each part formats itself, and a looked-up label comes before each one.
            text += ExtendedAddress.ToString();
            text += StringLookup.GetString(24020);
            return text;
        }
    }
