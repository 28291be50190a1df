    /// <summary>
    /// Packs six single bytes, two 32-bit words and one 16-bit value into a fixed 16-byte record
    /// and unpacks it again. WriteMatrix and ReadMatrix walk the fields in the same fixed order and
    /// chain each codec call's returned offset into the next. MatrixLength adds up the field
    /// widths, ToBytes uses that total to allocate the array, and FromBytes fills a default
    /// instance through ReadMatrix. ToString lists every field with a looked-up label and format.
    /// </summary>
    public class DeviceDescriptorMessage : IMatrixSerializer
    {
        /// <summary>
        /// On the wire the six byte fields come first, in declaration order, followed by the two
        /// words and then the short.
        /// </summary>
        private byte firstByte;

        private byte secondByte;

        private byte thirdByte;

        private byte fourthByte;

        private byte fifthByte;

        private byte sixthByte;

        private uint firstWord;

        private uint secondWord;

        private ushort shortValue;

        public byte FirstByte
        {
            get
            {
                return firstByte;
            }
            set
            {
                firstByte = value;
            }
        }

        public byte SecondByte
        {
            get
            {
                return secondByte;
            }
            set
            {
                secondByte = value;
            }
        }

        public byte ThirdByte
        {
            get
            {
                return thirdByte;
            }
            set
            {
                thirdByte = value;
            }
        }

        public byte FourthByte
        {
            get
            {
                return fourthByte;
            }
            set
            {
                fourthByte = value;
            }
        }

        public byte FifthByte
        {
            get
            {
                return fifthByte;
            }
            set
            {
                fifthByte = value;
            }
        }

        public byte SixthByte
        {
            get
            {
                return sixthByte;
            }
            set
            {
                sixthByte = value;
            }
        }

        public uint FirstWord
        {
            get
            {
                return firstWord;
            }
            set
            {
                firstWord = value;
            }
        }

        public uint SecondWord
        {
            get
            {
                return secondWord;
            }
            set
            {
                secondWord = value;
            }
        }

        public ushort ShortValue
        {
            get
            {
                return shortValue;
            }
            set
            {
                shortValue = value;
            }
        }

        public DeviceDescriptorMessage()
        {
        }

        /// <summary>
        /// Each argument maps to one field, in wire order. Nothing is checked, because every value
        /// of each type is accepted.
        /// </summary>
        public DeviceDescriptorMessage(byte first, byte second, byte third, byte fourth, byte fifth, byte sixth, uint wordOne, uint wordTwo, ushort shortPart)
        {
            firstByte = first;
            secondByte = second;
            thirdByte = third;
            fourthByte = fourth;
            fifthByte = fifth;
            sixthByte = sixth;
            firstWord = wordOne;
            secondWord = wordTwo;
            shortValue = shortPart;
        }

        public byte[] ToBytes()
        {
            // MatrixLength returns 16, so WriteMatrix fills the array exactly and its end offset
            // can be ignored.
            byte[] buffer = new byte[MatrixLength()];
            WriteMatrix(buffer, 0);
            return buffer;
        }

        /// <summary>
        /// Starting at offset 10, the bytes land at 10 to 15, FirstWord at 16 to 19, SecondWord at
        /// 20 to 23 and ShortValue at 24 to 25, and 26 is returned. The buffer therefore needs 16
        /// bytes free from offset.
        /// </summary>
        public int WriteMatrix(byte[] buffer, int offset)
        {
            offset = BigEndianCodec.WriteByte(buffer, offset, FirstByte);
            offset = BigEndianCodec.WriteByte(buffer, offset, SecondByte);
            offset = BigEndianCodec.WriteByte(buffer, offset, ThirdByte);
            offset = BigEndianCodec.WriteByte(buffer, offset, FourthByte);
            offset = BigEndianCodec.WriteByte(buffer, offset, FifthByte);
            offset = BigEndianCodec.WriteByte(buffer, offset, SixthByte);
            // The words and the short are handed to the codec whole, so their byte order is
            // whatever BigEndianCodec uses. The reading side must use the same codec.
            offset = BigEndianCodec.WriteUInt32(buffer, offset, FirstWord);
            offset = BigEndianCodec.WriteUInt32(buffer, offset, SecondWord);
            offset = BigEndianCodec.WriteUInt16(buffer, offset, ShortValue);
            return offset;
        }

        public static DeviceDescriptorMessage FromBytes(byte[] data)
        {
            return FromBytes(data, 0);
        }

        public static DeviceDescriptorMessage FromBytes(byte[] data, int offset)
        {
            DeviceDescriptorMessage message = new DeviceDescriptorMessage();
            message.ReadMatrix(data, offset);
            return message;
        }

        /// <summary>
        /// Fields must be read in exactly the order WriteMatrix writes them. Moving one call on
        /// only one side shifts every later field; for example, reading FirstWord one step early
        /// would pull SixthByte into its top byte.
        /// </summary>
        public int ReadMatrix(byte[] buffer, int offset)
        {
            // out targets the backing fields directly, so the property setters are not run during
            // a read.
            offset = BigEndianCodec.ReadByte(buffer, offset, out firstByte);
            offset = BigEndianCodec.ReadByte(buffer, offset, out secondByte);
            offset = BigEndianCodec.ReadByte(buffer, offset, out thirdByte);
            offset = BigEndianCodec.ReadByte(buffer, offset, out fourthByte);
            offset = BigEndianCodec.ReadByte(buffer, offset, out fifthByte);
            offset = BigEndianCodec.ReadByte(buffer, offset, out sixthByte);
            offset = BigEndianCodec.ReadUInt32(buffer, offset, out firstWord);
            offset = BigEndianCodec.ReadUInt32(buffer, offset, out secondWord);
            offset = BigEndianCodec.ReadUInt16(buffer, offset, out shortValue);
            return offset;
        }

        /// <summary>
        /// Adds 1 for each of the six bytes, 4 for each word and 2 for the short, giving 6 + 8 + 2
        /// = 16. ToBytes allocates from this total, so it must change whenever WriteMatrix gains or
        /// widens a field.
        /// </summary>
        public int MatrixLength()
        {
            int size = 0;
            size += 1;
            size += 1;
            size += 1;
            size += 1;
            size += 1;
            size += 1;
            size += 4;
            size += 4;
            size += 2;
            return size;
        }

        public override string ToString()
        {
            // Writes one labelled entry per field, in wire order, with the same looked-up
            // separator between entries. The byte fields share one format string, the two words
            // another and the short a third.
            string text = StringLookup.GetString(23614);
            text += StringLookup.GetString(31161);
            text = text + StringLookup.GetString(23326) + FirstByte.ToString(StringLookup.GetString(23495));
            text += StringLookup.GetString(23589);
            text += StringLookup.GetString(91249);
            text = text + StringLookup.GetString(23326) + SecondByte.ToString(StringLookup.GetString(23495));
            text += StringLookup.GetString(23589);
            text += StringLookup.GetString(31126);
            text = text + StringLookup.GetString(23326) + ThirdByte.ToString(StringLookup.GetString(23495));
            text += StringLookup.GetString(23589);
            text += StringLookup.GetString(91233);
            text = text + StringLookup.GetString(23326) + FourthByte.ToString(StringLookup.GetString(23495));
            text += StringLookup.GetString(23589);
            text += StringLookup.GetString(91228);
            text = text + StringLookup.GetString(23326) + FifthByte.ToString(StringLookup.GetString(23495));
            text += StringLookup.GetString(23589);
            text += StringLookup.GetString(91211);
            text = text + StringLookup.GetString(23326) + SixthByte.ToString(StringLookup.GetString(23495));
            text += StringLookup.GetString(23589);
            text += StringLookup.GetString(91174);
            text = text + StringLookup.GetString(23326) + FirstWord.ToString(StringLookup.GetString(23549));
            text += StringLookup.GetString(23589);
            text += StringLookup.GetString(91176);
            text = text + StringLookup.GetString(23326) + SecondWord.ToString(StringLookup.GetString(23549));
            text += StringLookup.GetString(23589);
            text += StringLookup.GetString(91152);
            text = text + StringLookup.GetString(23326) + ShortValue.ToString(StringLookup.GetString(23325));
            text += StringLookup.GetString(24020);
            return text;
        }
    }
