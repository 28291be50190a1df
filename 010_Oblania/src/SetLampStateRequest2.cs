/// <summary>
/// Encodes and decodes a request made of a LightSettings block, a 16-bit timeout, a
/// SetLampStateOptions value and one packed flag byte. That byte carries a 4-bit reserved field and
/// four one-bit flags. Serialize and Deserialize walk these parts in the same order and return the
/// offset just past the flag byte, and SerialLength adds the same parts so that ToBytes can
/// allocate an exact array. The flag properties are plain uints, and only their low bits survive a
/// round trip through the byte.
/// </summary>
public class SetLampStateRequest2 : IGroupCodec
    {
        // Fields
        private LightSettings _lampState;
        /// <summary>
        /// Gets or sets the LampState field
        /// </summary>
        public LightSettings State
        {
            get { return this._lampState; }
            set {this._lampState = value; }
        }

        private ushort _timeoutSec;
        /// <summary>
        /// Gets or sets the TimeoutSec field
        /// </summary>
        public ushort TimeoutSec
        {
            get { return this._timeoutSec; }
            set {this._timeoutSec = value; }
        }

        private EnumCodec.SetLampStateOptions _lampStateOptions;
        /// <summary>
        /// Gets or sets the LampStateOptions field
        /// </summary>
        public EnumCodec.SetLampStateOptions LampStateOptions
        {
            get { return this._lampStateOptions; }
            set {this._lampStateOptions = value; }
        }

        /// <summary>
        /// Only the low 4 bits reach the wire, in bits 7 to 4 of the flag byte. For example, 0x1F
        /// is written as 0xF and reads back as 15.
        /// </summary>
        private uint _reserved;
        /// <summary>
        /// Gets or sets the Reserved field
        /// </summary>
        public uint Reserved
        {
            get { return this._reserved; }
            set {this._reserved = value; }
        }

        /// <summary>
        /// Stored in bit 3 of the flag byte, and only the lowest bit is kept. For example, a value
        /// of 2 is written as 0 and reads back as 0.
        /// </summary>
        private uint _reportDeviceFamily;
        /// <summary>
        /// Gets or sets the ReportDeviceFamily field
        /// </summary>
        public uint ReportDeviceFamily
        {
            get { return this._reportDeviceFamily; }
            set {this._reportDeviceFamily = value; }
        }

        /// <summary>
        /// Stored in bit 2 of the flag byte, keeping only its lowest bit.
        /// </summary>
        private uint _showLockedRadios;
        /// <summary>
        /// Gets or sets the ShowLockedRadios field
        /// </summary>
        public uint ShowLockedRadios
        {
            get { return this._showLockedRadios; }
            set {this._showLockedRadios = value; }
        }

        /// <summary>
        /// Stored in bit 1 of the flag byte, keeping only its lowest bit.
        /// </summary>
        private uint _enableNewResponseOpcode;
        /// <summary>
        /// Gets or sets the EnableNewResponseOpcode field
        /// </summary>
        public uint EnableNewResponseOpcode
        {
            get { return this._enableNewResponseOpcode; }
            set {this._enableNewResponseOpcode = value; }
        }

        /// <summary>
        /// Stored in bit 0 of the flag byte, keeping only its lowest bit.
        /// </summary>
        private uint _unstagedDevicesOnly;
        /// <summary>
        /// Gets or sets the UnstagedDevicesOnly field
        /// </summary>
        public uint UnstagedDevicesOnly
        {
            get { return this._unstagedDevicesOnly; }
            set {this._unstagedDevicesOnly = value; }
        }


        // Methods
        /// <summary>
        /// Create an empty SetLampStateRequest2
        /// </summary>
        public SetLampStateRequest2() 
        { 
            // Only the LightSettings block is allocated. All numeric fields start at zero, so a
            // fresh instance writes its flag byte as 0x00.
            this._lampState = new LightSettings();
        }

        /// <summary>
        /// Create a SetLampStateRequest2
        /// </summary>
        public SetLampStateRequest2(LightSettings lampState, ushort timeoutSec, EnumCodec.SetLampStateOptions lampStateOptions, uint reserved, uint reportDeviceFamily, uint showLockedRadios, uint enableNewResponseOpcode, uint unstagedDevicesOnly) 
        { 
            // Values are stored unmasked. Masking happens only in Serialize, so a property returns
            // what was given until the object is rebuilt from bytes.
            this._lampState = lampState;
            this._timeoutSec = timeoutSec;
            this._lampStateOptions = lampStateOptions;
            this._reserved = reserved;
            this._reportDeviceFamily = reportDeviceFamily;
            this._showLockedRadios = showLockedRadios;
            this._enableNewResponseOpcode = enableNewResponseOpcode;
            this._unstagedDevicesOnly = unstagedDevicesOnly;
        }

        /// <summary>
        /// Serialize SetLampStateRequest2 to byte[]
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] bytes = new byte[this.SerialLength()];
            this.Serialize(bytes, 0);
            return bytes;
        }

        /// <summary>
        /// Serialize SetLampStateRequest2 into byte[] at index
        /// </summary>
        public int Serialize(byte[] buffer, int offset)
        {
            // The flag byte comes after the options value, so its position depends on the sizes of
            // the LightSettings block and the options value.
            offset = this.State.Serialize(buffer, offset);  // LampState
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, TimeoutSec);
            offset = EnumCodec.WriteSetLampStateOptions(buffer, offset, LampStateOptions);
            // The next lines only OR bits into this byte, so it must be cleared first. In a reused
            // buffer, stale bits from an earlier message would otherwise stay set.
            System.Array.Clear(buffer, offset, 1);
            uint reserved = this.Reserved;
            // For example, Reserved 5, ReportDeviceFamily 1 and UnstagedDevicesOnly 1, with the
            // other flags 0, build 0x50 | 0x08 | 0x01 = 0x59.
            buffer[offset] = (byte)(buffer[offset] | ((byte)((reserved & 15u) << 4)));
            uint reportDeviceFamily = this.ReportDeviceFamily;
            buffer[offset] = (byte)(buffer[offset] | ((byte)((reportDeviceFamily & 1u) << 3)));
            uint showLockedRadios = this.ShowLockedRadios;
            buffer[offset] = (byte)(buffer[offset] | ((byte)((showLockedRadios & 1u) << 2)));
            uint enableNewResponseOpcode = this.EnableNewResponseOpcode;
            buffer[offset] = (byte)(buffer[offset] | ((byte)((enableNewResponseOpcode & 1u) << 1)));
            uint unstagedDevicesOnly = this.UnstagedDevicesOnly;
            buffer[offset] = (byte)(buffer[offset] | ((byte)(unstagedDevicesOnly & 1u)));
            // The offset advances only once, after all five fields have been packed into the same
            // byte.
            offset += 1;
            return offset;
        }

        /// <summary>
        /// Deserialize SetLampStateRequest2 from byte[] at index 0
        /// </summary>
        public static SetLampStateRequest2 FromBytes(byte[] data)
        {
            return SetLampStateRequest2.FromBytesAt(data, 0);
        }

        /// <summary>
        /// Deserialize SetLampStateRequest2 from byte[] at index
        /// </summary>
        public static SetLampStateRequest2 FromBytesAt(byte[] data, int offset)
        {
            SetLampStateRequest2 result = new SetLampStateRequest2();
            result.Deserialize(data, offset);
            return result;
        }

        /// <summary>
        /// Deserialize SetLampStateRequest2 from byte[] at index
        /// </summary>
        public int Deserialize(byte[] buffer, int offset)
        {
            offset = this.State.Deserialize(buffer, offset);  // LampState
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out this._timeoutSec);
            offset = EnumCodec.ReadSetLampStateOptions(buffer, offset, out this._lampStateOptions);
            uint reserved = 0;
            // Each accumulator starts at zero, so shifting it and ORing leaves just the extracted
            // bits. For example, a flag byte of 0x59 gives reserved = (0x59 >> 4) & 15 = 5.
            reserved = (uint)((reserved << 4) | (uint)((buffer[offset] >> 4) & 15));
            this._reserved = reserved;
            uint reportDeviceFamily = 0;
            // With 0x59 (binary 0101 1001), (0x59 >> 3) & 1 = 1.
            reportDeviceFamily = (uint)((reportDeviceFamily << 1) | (uint)((buffer[offset] >> 3) & 1));
            this._reportDeviceFamily = reportDeviceFamily;
            uint showLockedRadios = 0;
            // With 0x59, (0x59 >> 2) is 0x16, and & 1 gives 0.
            showLockedRadios = (uint)((showLockedRadios << 1) | (uint)((buffer[offset] >> 2) & 1));
            this._showLockedRadios = showLockedRadios;
            uint enableNewResponseOpcode = 0;
            // With 0x59, (0x59 >> 1) is 0x2C, and & 1 gives 0.
            enableNewResponseOpcode = (uint)((enableNewResponseOpcode << 1) | (uint)((buffer[offset] >> 1) & 1));
            this._enableNewResponseOpcode = enableNewResponseOpcode;
            uint unstagedDevicesOnly = 0;
            // With 0x59, the lowest bit is 1, so the byte 0x59 round-trips to the values in the
            // Serialize example.
            unstagedDevicesOnly = (uint)((unstagedDevicesOnly << 1) | (uint)((buffer[offset] >> 0) & 1));
            this._unstagedDevicesOnly = unstagedDevicesOnly;
            // Reading the flag byte indexes buffer[offset] directly, so a buffer that ends before
            // it throws IndexOutOfRangeException.
            offset += 1;
            return offset;
        }

        /// <summary>
        /// Calculate serial length of SetLampStateRequest2
        /// </summary>
        public int SerialLength()
        {
            int length = 0;
            length += this.State.SerialLength();  // LampState
            length += 2;  // UInt16
            length += EnumCodec.SizeOfSetLampStateOptions(this.LampStateOptions);  // SetLampStateOptions
            // One byte holds all five packed fields.
            length += 1;
            return length;
        }

        /// <summary>
        /// Format SetLampStateRequest2 as string
        /// </summary>
        public override string ToString()
        {
            string text = "{";
            text += "lampState: ";
            text += State.ToString();
            text += ", ";
            text += "timeoutSec: ";
            text += "0x" + TimeoutSec.ToString("x4");
            text += ", ";
            text += "lampStateOptions: ";
            text += LampStateOptions.ToString();
            text += ", ";
            text += "reserved: ";
            // Each packed field prints as a full eight-digit uint, so a set flag appears as
            // 0x00000001.
            text += "0x" + Reserved.ToString("x8");
            text += ", ";
            text += "reportDeviceFamily: ";
            text += "0x" + ReportDeviceFamily.ToString("x8");
            text += ", ";
            text += "showLockedRadios: ";
            text += "0x" + ShowLockedRadios.ToString("x8");
            text += ", ";
            text += "enableNewResponseOpcode: ";
            text += "0x" + EnableNewResponseOpcode.ToString("x8");
            text += ", ";
            text += "unstagedDevicesOnly: ";
            text += "0x" + UnstagedDevicesOnly.ToString("x8");
            text += "}\n";
            return text;
        }
    }
