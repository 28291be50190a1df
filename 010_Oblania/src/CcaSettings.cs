/// <summary>
/// Binary codec for the radio channel settings: the six fields are always written and read in one
/// fixed order, so the byte layout is exactly the declaration order below.
/// </summary>
public class CcaSettings : IGroupCodec
    {
        // Fields
        private ushort _ccaTkn;
        /// <summary>
        /// Gets or sets the CCATkn field
        /// </summary>
        public ushort ccaTkn
        {
            get { return this._ccaTkn; }
            set {this._ccaTkn = value; }
        }

        private ushort _phyTkn;
        /// <summary>
        /// Gets or sets the PhyTkn field
        /// </summary>
        public ushort phyTkn
        {
            get { return this._phyTkn; }
            set {this._phyTkn = value; }
        }

        private EnumCodec.PAMode _paMode;
        /// <summary>
        /// Gets or sets the PAMode field
        /// </summary>
        public EnumCodec.PAMode PaMode
        {
            get { return this._paMode; }
            set {this._paMode = value; }
        }

        private short _actualCCAVal;
        /// <summary>
        /// Gets or sets the ActualCCAVal field
        /// </summary>
        public short actualCCAVal
        {
            get { return this._actualCCAVal; }
            set {this._actualCCAVal = value; }
        }

        private sbyte _transmitPower;
        /// <summary>
        /// Gets or sets the TransmitPower field
        /// </summary>
        public sbyte transmitPower
        {
            get { return this._transmitPower; }
            set {this._transmitPower = value; }
        }

        private ushort _transmitPowerMode;
        /// <summary>
        /// Gets or sets the TransmitPowerMode field
        /// </summary>
        public ushort transmitPowerMode
        {
            get { return this._transmitPowerMode; }
            set {this._transmitPowerMode = value; }
        }


        // Methods
        /// <summary>
        /// Create an empty CcaSettings
        /// </summary>
        public CcaSettings() {}

        /// <summary>
        /// Create a CcaSettings
        /// </summary>
        public CcaSettings(ushort ccaTkn, ushort phyTkn, EnumCodec.PAMode paMode, short actualCCAVal, sbyte transmitPower, ushort transmitPowerMode) 
        { 
            this._ccaTkn = ccaTkn;
            this._phyTkn = phyTkn;
            this._paMode = paMode;
            this._actualCCAVal = actualCCAVal;
            this._transmitPower = transmitPower;
            this._transmitPowerMode = transmitPowerMode;
        }

        /// <summary>
        /// Serialize CcaSettings to byte[]
        /// </summary>
        public byte[] ToBytes()
        {
            // The buffer is sized from SerialLength, so that method and Serialize must list the
            // same fields in the same order, or the write will run short or overrun.
            byte[] bytes = new byte[this.SerialLength()];
            this.Serialize(bytes, 0);
            return bytes;
        }

        /// <summary>
        /// Serialize CcaSettings into byte[] at index
        /// </summary>
        public int Serialize(byte[] buffer, int offset)
        {
            // Write order must mirror Deserialize field for field; swapping any two lines here
            // moves every later field to the wrong offset on the other side.
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, ccaTkn);
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, phyTkn);
            // The enum width comes from EnumCodec, so the offset advance here follows
            // GetPAModeSize rather than a fixed count.
            offset = EnumCodec.WritePAMode(buffer, offset, PaMode);
            offset = PrimitiveCodec.WriteInt16(buffer, offset, actualCCAVal);
            // Only one byte is written here, so the signed value must stay within -128..127.
            offset = PrimitiveCodec.WriteSByte(buffer, offset, transmitPower);
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, transmitPowerMode);
            return offset;
        }

        /// <summary>
        /// Deserialize CcaSettings from byte[] at index 0
        /// </summary>
        public static CcaSettings FromBytes(byte[] data)
        {
            return CcaSettings.FromBytesAt(data, 0);
        }

        /// <summary>
        /// Deserialize CcaSettings from byte[] at index
        /// </summary>
        public static CcaSettings FromBytesAt(byte[] data, int offset)
        {
            CcaSettings result = new CcaSettings();
            result.Deserialize(data, offset);
            return result;
        }

        /// <summary>
        /// Deserialize CcaSettings from byte[] at index
        /// </summary>
        public int Deserialize(byte[] buffer, int offset)
        {
            // Reads straight into the backing fields in the same order Serialize wrote them; the
            // buffer must hold at least SerialLength bytes from offset.
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out this._ccaTkn);
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out this._phyTkn);
            offset = EnumCodec.ReadPAMode(buffer, offset, out this._paMode);
            offset = PrimitiveCodec.ReadInt16(buffer, offset, out this._actualCCAVal);
            offset = PrimitiveCodec.ReadSByte(buffer, offset, out this._transmitPower);
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out this._transmitPowerMode);
            return offset;
        }

        /// <summary>
        /// Calculate serial length of CcaSettings
        /// </summary>
        public int SerialLength()
        {
            // Total is 9 bytes plus the PAMode size, for example 10 if that enum takes one byte.
            int length = 0;
            length += 2;  // UInt16
            length += 2;  // UInt16
            // Sized from the current PaMode value, so the length is computed before a buffer is
            // allocated and must match what WritePAMode advances.
            length += EnumCodec.GetPAModeSize(this.PaMode);  // PAMode
            length += 2;  // Int16
            length += 1;  // Int8
            length += 2;  // UInt16
            return length;
        }

        /// <summary>
        /// Format CcaSettings as string
        /// </summary>
        public override string ToString()
        {
            // Unsigned tokens print as four-digit hex, while the signed values print in decimal so
            // that negative readings stay readable.
            string text = "{";
            text += "ccaTkn: ";
            text += "0x" + ccaTkn.ToString("x4");
            text += ", ";
            text += "phyTkn: ";
            text += "0x" + phyTkn.ToString("x4");
            text += ", ";
            text += "paMode: ";
            text += PaMode.ToString();
            text += ", ";
            text += "actualCCAVal: ";
            text += actualCCAVal.ToString();
            text += ", ";
            text += "transmitPower: ";
            text += transmitPower.ToString();
            text += ", ";
            text += "transmitPowerMode: ";
            text += "0x" + transmitPowerMode.ToString("x4");
            text += "}\n";
            return text;
        }
    }
