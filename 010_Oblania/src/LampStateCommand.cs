/// <summary>
/// Lamp-state command: network parameters, timeout, group, logical address, lamp state, options and
/// a staging byte, in that order.
/// </summary>
public partial class LampStateCommand : IGroupCodec
    {
        // Fields
        private NetworkParameters _networkParams;
        /// <summary>
        /// Gets or sets the NetworkParams field
        /// </summary>
        public NetworkParameters NetworkParams
        {
            get { return this._networkParams; }
            set {this._networkParams = value; }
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

        private ushort _group;
        /// <summary>
        /// Gets or sets the Group field
        /// </summary>
        public ushort Group
        {
            get { return this._group; }
            set {this._group = value; }
        }

        private ushort _logicalAddress;
        /// <summary>
        /// Gets or sets the LogicalAddress field
        /// </summary>
        public ushort LogicalAddress
        {
            get { return this._logicalAddress; }
            set {this._logicalAddress = value; }
        }

        private LightSettings _lampState;
        /// <summary>
        /// Gets or sets the LampState field
        /// </summary>
        public LightSettings State
        {
            get { return this._lampState; }
            set {this._lampState = value; }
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

        private byte _shouldStage;
        /// <summary>
        /// Gets or sets the ShouldStage field
        /// </summary>
        public byte ShouldStage
        {
            get { return this._shouldStage; }
            set {this._shouldStage = value; }
        }


        // Methods
        /// <summary>
        /// Create an empty LampStateCommand
        /// </summary>
        public LampStateCommand() 
        { 
            // Both nested objects are allocated here because Deserialize fills them in place
            // rather than replacing them.
            this._networkParams = new NetworkParameters();
            this._lampState = new LightSettings();
        }

        /// <summary>
        /// Create a LampStateCommand
        /// </summary>
        public LampStateCommand(NetworkParameters networkParams, ushort timeoutSec, ushort group, ushort logicalAddress, LightSettings lampState, EnumCodec.SetLampStateOptions lampStateOptions, byte shouldStage) 
        { 
            this._networkParams = networkParams;
            this._timeoutSec = timeoutSec;
            this._group = group;
            this._logicalAddress = logicalAddress;
            this._lampState = lampState;
            this._lampStateOptions = lampStateOptions;
            this._shouldStage = shouldStage;
        }

        /// <summary>
        /// Serialize LampStateCommand to byte[]
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] bytes = new byte[this.SerialLength()];
            this.Serialize(bytes, 0);
            return bytes;
        }

        /// <summary>
        /// Serialize LampStateCommand into byte[] at index
        /// </summary>
        public int Serialize(byte[] buffer, int offset)
        {
            // The network parameters come first and have variable length, so every later field's
            // offset depends on them.
            offset = this.NetworkParams.SerializeTo(buffer, offset);  // NetworkParams
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, TimeoutSec);
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, Group);
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, LogicalAddress);
            // The lamp state sits between the addresses and the options, unlike
            // SetLampStateRequest2, where it comes first.
            offset = this.State.Serialize(buffer, offset);  // LampState
            offset = EnumCodec.WriteSetLampStateOptions(buffer, offset, LampStateOptions);
            // ShouldStage takes a full byte and is not packed into bits, so any value 0..255 is
            // carried as given.
            offset = PrimitiveCodec.WriteByte(buffer, offset, ShouldStage);
            return offset;
        }

        /// <summary>
        /// Deserialize LampStateCommand from byte[] at index 0
        /// </summary>
        public static LampStateCommand FromBytes(byte[] data)
        {
            return LampStateCommand.FromBytesAt(data, 0);
        }

        /// <summary>
        /// Deserialize LampStateCommand from byte[] at index
        /// </summary>
        public static LampStateCommand FromBytesAt(byte[] data, int offset)
        {
            LampStateCommand result = new LampStateCommand();
            result.Deserialize(data, offset);
            return result;
        }

        /// <summary>
        /// Deserialize LampStateCommand from byte[] at index
        /// </summary>
        public int Deserialize(byte[] buffer, int offset)
        {
            // Reads in exactly the order Serialize writes; NetworkParams and State must be
            // non-null, since both are filled in place.
            offset = this.NetworkParams.DeserializeFrom(buffer, offset);  // NetworkParams
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out this._timeoutSec);
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out this._group);
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out this._logicalAddress);
            offset = this.State.Deserialize(buffer, offset);  // LampState
            offset = EnumCodec.ReadSetLampStateOptions(buffer, offset, out this._lampStateOptions);
            offset = PrimitiveCodec.ReadByte(buffer, offset, out this._shouldStage);
            return offset;
        }

        /// <summary>
        /// Calculate serial length of LampStateCommand
        /// </summary>
        public int SerialLength()
        {
            int length = 0;
            // The fixed part is 2+2+2+1 = 7 bytes, plus the network parameters, lamp state and
            // options sizes.
            length += this.NetworkParams.GetSerializedLength();  // NetworkParams
            length += 2;  // UInt16
            length += 2;  // UInt16
            length += 2;  // UInt16
            length += this.State.SerialLength();  // LampState
            length += EnumCodec.SizeOfSetLampStateOptions(this.LampStateOptions);  // SetLampStateOptions
            length += 1;
            return length;
        }

        /// <summary>
        /// Format LampStateCommand as string
        /// </summary>
        public override string ToString()
        {
            string text = "{";
            text += "networkParams: ";
            text += NetworkParams.ToString();
            text += ", ";
            text += "timeoutSec: ";
            text += "0x" + TimeoutSec.ToString("x4");
            text += ", ";
            text += "group: ";
            text += "0x" + Group.ToString("x4");
            text += ", ";
            text += "logicalAddress: ";
            text += "0x" + LogicalAddress.ToString("x4");
            text += ", ";
            text += "lampState: ";
            text += State.ToString();
            text += ", ";
            text += "lampStateOptions: ";
            text += LampStateOptions.ToString();
            text += ", ";
            text += "shouldStage: ";
            text += "0x" + ShouldStage.ToString("x2");
            text += "}\n";
            return text;
        }
    }
