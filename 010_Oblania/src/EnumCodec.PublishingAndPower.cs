public partial class EnumCodec
{

    /// <summary>
    /// Decodes the byte at offset into a PublishingPropagatorOpcode and returns offset + 1. This
    /// lets a parser chain reads, as in offset = ReadA(buffer, offset, out a); offset =
    /// ReadB(buffer, offset, out b). Nothing checks bounds: an offset at or past buffer.Length
    /// throws IndexOutOfRangeException from the array access.
    /// </summary>
    public static int ReadPublishingPropagatorOpcode(byte[] buffer, int offset, out PublishingPropagatorOpcode value)
    {
        uint raw = 0;

        // raw starts at zero, so the shift adds nothing and raw ends up equal to the one byte
        // read. For example, 0x02 gives raw 2.
        raw = (raw << 8) | buffer[offset];
        // The cast does no range check. Every byte from 0 to 255 becomes an enum value, including
        // values with no named member, and DescribePublishingPropagatorOpcode then maps those to
        // its default string.
        value = (PublishingPropagatorOpcode)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the opcode as a single byte at offset and returns offset + 1, the same advance as the
    /// Read method. A value below 256, written and then read at the same offset, comes back
    /// unchanged.
    /// </summary>
    public static int WritePublishingPropagatorOpcode(byte[] buffer, int offset, PublishingPropagatorOpcode value)
    {
        uint raw = (uint)value;

        // Only the low eight bits are kept, so a raw value of 0x105 is stored as 0x05 and reads
        // back as 5.
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Returns the fixed encoded length of one byte without looking at value, so a caller can total
    /// a message's length before writing it.
    /// </summary>
    public static int GetPublishingPropagatorOpcodeSize(PublishingPropagatorOpcode value)
    {
        return 1;
    }

    /// <summary>
    /// Turns each named opcode into display text by asking StringLookup for a numeric id. The ids
    /// mean nothing outside StringLookup, and this method only picks which one to request.
    /// </summary>
    public static string DescribePublishingPropagatorOpcode(PublishingPropagatorOpcode value)
    {
        switch (value)
        {
            case PublishingPropagatorOpcode.kPublishingPropagatorOpcode_Start:
                return StringLookup.GetString(47379);
            case PublishingPropagatorOpcode.kPublishingPropagatorOpcode_Stop:
                return StringLookup.GetString(47601);
            case PublishingPropagatorOpcode.kPublishingPropagatorOpcode_GetProgress:
                return StringLookup.GetString(47582);
            case PublishingPropagatorOpcode.kPublishingPropagatorOpcode_GetError:
                return StringLookup.GetString(47526);
            // Every Describe method in this class uses this same fallback id, 23269. An unnamed
            // value decoded from a byte therefore still yields a string instead of throwing.
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads one byte into a PublishingPropagatorResponseOpcode and returns offset + 1, the same
    /// layout as the request opcode above.
    /// </summary>
    public static int ReadPublishingPropagatorResponseOpcode(byte[] buffer, int offset, out PublishingPropagatorResponseOpcode value)
    {
        uint raw = 0;

        // With raw at zero the shift is a no-op, so byte 0x03 yields raw 3 and the cast below
        // yields (PublishingPropagatorResponseOpcode)3.
        raw = (raw << 8) | buffer[offset];
        value = (PublishingPropagatorResponseOpcode)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes one byte and advances by one, so a response built with this call can be parsed back
    /// with ReadPublishingPropagatorResponseOpcode at the same offset.
    /// </summary>
    public static int WritePublishingPropagatorResponseOpcode(byte[] buffer, int offset, PublishingPropagatorResponseOpcode value)
    {
        uint raw = (uint)value;

        // Masking keeps the low byte; any higher bits of the enum value are dropped from the
        // output.
        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Always one byte, matching the single buffer slot the Write method fills.
    /// </summary>
    public static int GetPublishingPropagatorResponseOpcodeSize(PublishingPropagatorResponseOpcode value)
    {
        return 1;
    }

    /// <summary>
    /// Four response opcodes have their own text; any other value, such as an unnamed byte from the
    /// Read method, takes the default branch.
    /// </summary>
    public static string DescribePublishingPropagatorResponseOpcode(PublishingPropagatorResponseOpcode value)
    {
        switch (value)
        {
            case PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_NoExtraData:
                return StringLookup.GetString(47491);
            case PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetProgressResponse:
                return StringLookup.GetString(47699);
            case PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_GetErrorResponse:
                return StringLookup.GetString(47659);
            case PublishingPropagatorResponseOpcode.kPublishingPropagatorResponseOpcode_StartStopResponse:
                return StringLookup.GetString(47844);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads a one-byte StoreXMLSubtreeDataResponseStatus at offset and returns the position after
    /// it. Like every Read here, it accepts any byte without validation.
    /// </summary>
    public static int ReadStoreXMLSubtreeDataResponseStatus(byte[] buffer, int offset, out StoreXMLSubtreeDataResponseStatus value)
    {
        uint raw = 0;

        // The single byte becomes raw directly; for instance 0x04 gives 4.
        raw = (raw << 8) | buffer[offset];
        value = (StoreXMLSubtreeDataResponseStatus)raw;
        return offset + 1;
    }

    /// <summary>
    /// Stores the status in one byte at offset, keeping only its low eight bits, and returns offset
    /// + 1.
    /// </summary>
    public static int WriteStoreXMLSubtreeDataResponseStatus(byte[] buffer, int offset, StoreXMLSubtreeDataResponseStatus value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// The fixed one-byte size holds for every status value passed in.
    /// </summary>
    public static int GetStoreXMLSubtreeDataResponseStatusSize(StoreXMLSubtreeDataResponseStatus value)
    {
        return 1;
    }

    /// <summary>
    /// Seven statuses are named here. A byte that matches none of them, after
    /// ReadStoreXMLSubtreeDataResponseStatus, is described with the shared fallback id.
    /// </summary>
    public static string DescribeStoreXMLSubtreeDataResponseStatus(StoreXMLSubtreeDataResponseStatus value)
    {
        switch (value)
        {
            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_OK:
                return StringLookup.GetString(47806);
            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_TotalLengthTooBig:
                return StringLookup.GetString(47774);
            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_TotalLengthMismatch:
                return StringLookup.GetString(47969);
            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_OffsetError:
                return StringLookup.GetString(47934);
            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_MissingData:
                return StringLookup.GetString(47879);
            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_ConfigStorageError:
                return StringLookup.GetString(48108);
            case StoreXMLSubtreeDataResponseStatus.kStoreXMLSubtreeDataResponse_InvalidXMLFormat:
                return StringLookup.GetString(48060);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Decodes one byte into a GetXMLSubtreeFromConfigurationResponseStatus and returns the offset
    /// of the next field.
    /// </summary>
    public static int ReadGetXMLSubtreeFromConfigurationResponseStatus(byte[] buffer, int offset, out GetXMLSubtreeFromConfigurationResponseStatus value)
    {
        uint raw = 0;

        // Single-byte read: the zeroed raw shifted by 8 is still zero, so raw equals
        // buffer[offset].
        raw = (raw << 8) | buffer[offset];
        value = (GetXMLSubtreeFromConfigurationResponseStatus)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the status's low byte and returns offset + 1, so the result can be passed straight to
    /// the next Write call.
    /// </summary>
    public static int WriteGetXMLSubtreeFromConfigurationResponseStatus(byte[] buffer, int offset, GetXMLSubtreeFromConfigurationResponseStatus value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Reports one byte regardless of value, consistent with the single write above.
    /// </summary>
    public static int GetGetXMLSubtreeFromConfigurationResponseStatusSize(GetXMLSubtreeFromConfigurationResponseStatus value)
    {
        return 1;
    }

    /// <summary>
    /// Four named statuses each map to their own lookup id; every other value falls through to the
    /// default.
    /// </summary>
    public static string DescribeGetXMLSubtreeFromConfigurationResponseStatus(GetXMLSubtreeFromConfigurationResponseStatus value)
    {
        switch (value)
        {
            case GetXMLSubtreeFromConfigurationResponseStatus.kGetXMLSubtreeFromConfigurationResponse_OK:
                return StringLookup.GetString(48014);
            case GetXMLSubtreeFromConfigurationResponseStatus.kGetXMLSubtreeFromConfigurationResponse_TotalLengthTooBig:
                return StringLookup.GetString(46165);
            case GetXMLSubtreeFromConfigurationResponseStatus.kGetXMLSubtreeFromConfigurationResponse_ParentNodeDoesNotExist:
                return StringLookup.GetString(46123);
            case GetXMLSubtreeFromConfigurationResponseStatus.kGetXMLSubtreeFromConfigurationResponse_XMLParseError:
                return StringLookup.GetString(46314);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads StoreTimestampOptions as a single byte. The value is taken as is, so a byte with no
    /// matching named option still produces an enum value.
    /// </summary>
    public static int ReadStoreTimestampOptions(byte[] buffer, int offset, out StoreTimestampOptions value)
    {
        uint raw = 0;

        // For example, byte 0x01 gives raw 1, then (StoreTimestampOptions)1.
        raw = (raw << 8) | buffer[offset];
        value = (StoreTimestampOptions)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the options value into one byte. Bits above the eighth are masked off, and the method
    /// returns offset + 1.
    /// </summary>
    public static int WriteStoreTimestampOptions(byte[] buffer, int offset, StoreTimestampOptions value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Fixed one-byte encoding for the options field.
    /// </summary>
    public static int GetStoreTimestampOptionsSize(StoreTimestampOptions value)
    {
        return 1;
    }

    /// <summary>
    /// Only the two named options have their own text. Any other value, including a combination the
    /// enum type may allow, gets the fallback string.
    /// </summary>
    public static string DescribeStoreTimestampOptions(StoreTimestampOptions value)
    {
        switch (value)
        {
            case StoreTimestampOptions.kStoreTimestampResponse_NoOptions:
                return StringLookup.GetString(46244);
            case StoreTimestampOptions.kStoreTimestampResponse_ForceNewTimestamp:
                return StringLookup.GetString(46210);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads a one-byte StoreTimestampResponseStatus and returns the following offset. Indexing
    /// past the buffer's end throws.
    /// </summary>
    public static int ReadStoreTimestampResponseStatus(byte[] buffer, int offset, out StoreTimestampResponseStatus value)
    {
        uint raw = 0;

        // raw equals the byte read, e.g. 0x00 gives 0.
        raw = (raw << 8) | buffer[offset];
        value = (StoreTimestampResponseStatus)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the response status as one masked byte and advances the offset by one.
    /// </summary>
    public static int WriteStoreTimestampResponseStatus(byte[] buffer, int offset, StoreTimestampResponseStatus value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// One byte for every status value.
    /// </summary>
    public static int GetStoreTimestampResponseStatusSize(StoreTimestampResponseStatus value)
    {
        return 1;
    }

    /// <summary>
    /// Three statuses have dedicated text; all other values use the shared fallback id.
    /// </summary>
    public static string DescribeStoreTimestampResponseStatus(StoreTimestampResponseStatus value)
    {
        switch (value)
        {
            case StoreTimestampResponseStatus.kStoreTimestampResponse_Success:
                return StringLookup.GetString(46440);
            case StoreTimestampResponseStatus.kStoreTimestampResponse_TimestampMismatch:
                return StringLookup.GetString(46408);
            case StoreTimestampResponseStatus.kStoreTimestampResponse_Error:
                return StringLookup.GetString(46366);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads the one-byte CcOutputNormalState at offset and returns offset + 1.
    /// </summary>
    public static int ReadCcOutputNormalState(byte[] buffer, int offset, out CcOutputNormalState value)
    {
        uint raw = 0;

        // The shift of a zero raw leaves just the byte, so 0x01 becomes 1.
        raw = (raw << 8) | buffer[offset];
        value = (CcOutputNormalState)raw;
        return offset + 1;
    }

    /// <summary>
    /// Stores the low byte of the state and returns the next free offset.
    /// </summary>
    public static int WriteCcOutputNormalState(byte[] buffer, int offset, CcOutputNormalState value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// The encoded state is always one byte.
    /// </summary>
    public static int GetCcOutputNormalStateSize(CcOutputNormalState value)
    {
        return 1;
    }

    /// <summary>
    /// The two named states, normally open and normally closed, get their own ids. Any other byte
    /// decoded by ReadCcOutputNormalState lands in the default.
    /// </summary>
    public static string DescribeCcOutputNormalState(CcOutputNormalState value)
    {
        switch (value)
        {
            case CcOutputNormalState.kCCOutputNormalState_NormallyOpen:
                return StringLookup.GetString(46576);
            case CcOutputNormalState.kCCOutputNormalState_NormallyClosed:
                return StringLookup.GetString(46558);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Decodes a single byte into AcMagnitudeStatus and returns the position after it.
    /// </summary>
    public static int ReadAcMagnitudeStatus(byte[] buffer, int offset, out AcMagnitudeStatus value)
    {
        uint raw = 0;

        // raw ends up as the unsigned byte value, 0 to 255.
        raw = (raw << 8) | buffer[offset];
        value = (AcMagnitudeStatus)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the status's low eight bits at offset and returns offset + 1.
    /// </summary>
    public static int WriteAcMagnitudeStatus(byte[] buffer, int offset, AcMagnitudeStatus value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Fixed size of one byte.
    /// </summary>
    public static int GetAcMagnitudeStatusSize(AcMagnitudeStatus value)
    {
        return 1;
    }

    /// <summary>
    /// Four named statuses map to their own lookup ids; unrecognised values share the fallback.
    /// </summary>
    public static string DescribeAcMagnitudeStatus(AcMagnitudeStatus value)
    {
        switch (value)
        {
            case AcMagnitudeStatus.kACMeanStatus_OK:
                return StringLookup.GetString(46522);
            case AcMagnitudeStatus.kACMeanStatus_NotReady:
                return StringLookup.GetString(46507);
            case AcMagnitudeStatus.kACMeanStatus_UnsupportedK3150:
                return StringLookup.GetString(46466);
            case AcMagnitudeStatus.kACMeanStatus_ReadError:
                return StringLookup.GetString(46693);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads BrownoutStatus from one byte with no validation and returns offset + 1.
    /// </summary>
    public static int ReadBrownoutStatus(byte[] buffer, int offset, out BrownoutStatus value)
    {
        uint raw = 0;

        // One byte in, so raw is the byte itself; 0x02 gives 2.
        raw = (raw << 8) | buffer[offset];
        value = (BrownoutStatus)raw;
        return offset + 1;
    }

    /// <summary>
    /// Encodes BrownoutStatus in one byte; higher bits of the value are discarded by the mask.
    /// </summary>
    public static int WriteBrownoutStatus(byte[] buffer, int offset, BrownoutStatus value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Always one byte, whatever the value.
    /// </summary>
    public static int GetBrownoutStatusSize(BrownoutStatus value)
    {
        return 1;
    }

    /// <summary>
    /// Three statuses are named; anything else reports the shared fallback text.
    /// </summary>
    public static string DescribeBrownoutStatus(BrownoutStatus value)
    {
        switch (value)
        {
            case BrownoutStatus.kBrownoutStatus_OK:
                return StringLookup.GetString(46685);
            case BrownoutStatus.kBrownoutStatus_InBrownout:
                return StringLookup.GetString(46664);
            case BrownoutStatus.kBrownoutStatus_Surge:
                return StringLookup.GetString(46639);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads a one-byte TK3150FWStatus at offset and returns offset + 1.
    /// </summary>
    public static int ReadTK3150FWStatus(byte[] buffer, int offset, out TK3150FWStatus value)
    {
        uint raw = 0;

        // The byte value becomes raw unchanged; 0x08 gives 8.
        raw = (raw << 8) | buffer[offset];
        value = (TK3150FWStatus)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the status's low byte and returns the next offset.
    /// </summary>
    public static int WriteTK3150FWStatus(byte[] buffer, int offset, TK3150FWStatus value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// The encoded status occupies exactly one byte.
    /// </summary>
    public static int GetTK3150FWStatusSize(TK3150FWStatus value)
    {
        return 1;
    }

    /// <summary>
    /// The switch names nine distinct statuses, the most of any Describe method before
    /// DescribeTcpOpcode. Since every case returns, their order has no effect on the result.
    /// </summary>
    public static string DescribeTK3150FWStatus(TK3150FWStatus value)
    {
        switch (value)
        {
            case TK3150FWStatus.kK3150FWStatus_notSet:
                return StringLookup.GetString(46617);
            case TK3150FWStatus.kK3150FWStatus_unpatched46:
                return StringLookup.GetString(46835);
            case TK3150FWStatus.kK3150FWStatus_unpatched47:
                return StringLookup.GetString(46806);
            case TK3150FWStatus.kK3150FWStatus_patched46:
                return StringLookup.GetString(46797);
            case TK3150FWStatus.kK3150FWStatus_patched47:
                return StringLookup.GetString(46754);
            case TK3150FWStatus.kK3150FWStatus_unknown:
                return StringLookup.GetString(46747);
            case TK3150FWStatus.kK3150FWStatus_inProgress:
                return StringLookup.GetString(46962);
            case TK3150FWStatus.kK3150FWStatus_bootloaderOnly:
                return StringLookup.GetString(46952);
            case TK3150FWStatus.kK3150FWStatus_okay:
                return StringLookup.GetString(46922);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads TDMXPacketMode as a single byte and returns offset + 1.
    /// </summary>
    public static int ReadTDMXPacketMode(byte[] buffer, int offset, out TDMXPacketMode value)
    {
        uint raw = 0;

        // raw equals buffer[offset]; for example 0x01 gives 1.
        raw = (raw << 8) | buffer[offset];
        value = (TDMXPacketMode)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the packet mode in one masked byte and returns offset + 1.
    /// </summary>
    public static int WriteTDMXPacketMode(byte[] buffer, int offset, TDMXPacketMode value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Fixed one-byte encoding for the packet mode.
    /// </summary>
    public static int GetTDMXPacketModeSize(TDMXPacketMode value)
    {
        return 1;
    }

    /// <summary>
    /// Two modes, fragmented and single, have their own text; other values fall to the default.
    /// </summary>
    public static string DescribeTDMXPacketMode(TDMXPacketMode value)
    {
        switch (value)
        {
            case TDMXPacketMode.kDMXPacketMode_fragmented:
                return StringLookup.GetString(46886);
            case TDMXPacketMode.kDMXPacketMode_single:
                return StringLookup.GetString(46876);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Unlike the other enums handled here, this one is declared inside EnumCodec with explicit
    /// values. On the wire MinimumPacket is byte 0x00 and MaximumPacket is byte 0x01.
    /// </summary>
    public enum BinaryOption
    {
        MinimumPacket = 0,
        MaximumPacket = 1,
    }

    /// <summary>
    /// Reads a BinaryOption byte and returns offset + 1.
    /// </summary>
    public static int ReadBinaryOption(byte[] buffer, int offset, out BinaryOption value)
    {
        uint raw = 0;

        raw = (raw << 8) | buffer[offset];
        // Byte 0x01 casts to MaximumPacket. Byte 0x02 casts to (BinaryOption)2, which has no name,
        // and DescribeBinaryOption returns the fallback string for it.
        value = (BinaryOption)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes MinimumPacket as 0x00 and MaximumPacket as 0x01, following the explicit values in the
    /// declaration above, and returns offset + 1.
    /// </summary>
    public static int WriteBinaryOption(byte[] buffer, int offset, BinaryOption value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// One byte per BinaryOption.
    /// </summary>
    public static int GetBinaryOptionSize(BinaryOption value)
    {
        return 1;
    }

    /// <summary>
    /// Exactly two cases match the enum's two members. Only an out-of-range cast value reaches the
    /// default.
    /// </summary>
    public static string DescribeBinaryOption(BinaryOption value)
    {
        switch (value)
        {
            case BinaryOption.MinimumPacket:
                return StringLookup.GetString(47094);
            case BinaryOption.MaximumPacket:
                return StringLookup.GetString(47082);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads TArtNetConfigurationType from one byte and returns the offset after it.
    /// </summary>
    public static int ReadTArtNetConfigurationType(byte[] buffer, int offset, out TArtNetConfigurationType value)
    {
        uint raw = 0;

        // raw becomes the byte value, 0 to 255.
        raw = (raw << 8) | buffer[offset];
        value = (TArtNetConfigurationType)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the configuration type's low byte and returns offset + 1.
    /// </summary>
    public static int WriteTArtNetConfigurationType(byte[] buffer, int offset, TArtNetConfigurationType value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Fixed one-byte size.
    /// </summary>
    public static int GetTArtNetConfigurationTypeSize(TArtNetConfigurationType value)
    {
        return 1;
    }

    /// <summary>
    /// Only one configuration type has its own text; every other value gets the shared fallback id.
    /// </summary>
    public static string DescribeTArtNetConfigurationType(TArtNetConfigurationType value)
    {
        switch (value)
        {
            case TArtNetConfigurationType.kArtNetConfig_artdmx:
                return StringLookup.GetString(47050);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads PacketHasSource as one byte and returns offset + 1.
    /// </summary>
    public static int ReadPacketHasSource(byte[] buffer, int offset, out PacketHasSource value)
    {
        uint raw = 0;

        // raw equals the byte read.
        raw = (raw << 8) | buffer[offset];
        value = (PacketHasSource)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the flag as one masked byte and returns the next offset.
    /// </summary>
    public static int WritePacketHasSource(byte[] buffer, int offset, PacketHasSource value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// The flag always takes one byte.
    /// </summary>
    public static int GetPacketHasSourceSize(PacketHasSource value)
    {
        return 1;
    }

    /// <summary>
    /// The two named values, with and without a source address, have separate text; other values
    /// use the fallback.
    /// </summary>
    public static string DescribePacketHasSource(PacketHasSource value)
    {
        switch (value)
        {
            case PacketHasSource.kPacket_NoSourceAddress:
                return StringLookup.GetString(47015);
            case PacketHasSource.kPacket_HasSourceAddress:
                return StringLookup.GetString(47007);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads SuppressResponse from a single byte and returns offset + 1.
    /// </summary>
    public static int ReadSuppressResponse(byte[] buffer, int offset, out SuppressResponse value)
    {
        uint raw = 0;

        // For example, byte 0x00 gives raw 0.
        raw = (raw << 8) | buffer[offset];
        value = (SuppressResponse)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the low byte of the value and returns offset + 1.
    /// </summary>
    public static int WriteSuppressResponse(byte[] buffer, int offset, SuppressResponse value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Fixed size of one byte.
    /// </summary>
    public static int GetSuppressResponseSize(SuppressResponse value)
    {
        return 1;
    }

    /// <summary>
    /// Send and suppress are the only named cases; any other value takes the default branch.
    /// </summary>
    public static string DescribeSuppressResponse(SuppressResponse value)
    {
        switch (value)
        {
            case SuppressResponse.kPacket_SendResponse:
                return StringLookup.GetString(45172);
            case SuppressResponse.kPacket_SuppressResponse:
                return StringLookup.GetString(45153);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads BcastAck as one byte and returns the following offset.
    /// </summary>
    public static int ReadBcastAck(byte[] buffer, int offset, out BcastAck value)
    {
        uint raw = 0;

        // raw is the single byte's value.
        raw = (raw << 8) | buffer[offset];
        value = (BcastAck)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes BcastAck's low eight bits and returns offset + 1.
    /// </summary>
    public static int WriteBcastAck(byte[] buffer, int offset, BcastAck value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Always one byte.
    /// </summary>
    public static int GetBcastAckSize(BcastAck value)
    {
        return 1;
    }

    /// <summary>
    /// The two named acknowledgement settings have their own ids; anything else uses the shared
    /// fallback.
    /// </summary>
    public static string DescribeBcastAck(BcastAck value)
    {
        switch (value)
        {
            case BcastAck.kPacket_NoBcastAck:
                return StringLookup.GetString(45126);
            case BcastAck.kPacket_BcastAck:
                return StringLookup.GetString(45109);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads EPublishCmdOptions as a single byte. Any byte is accepted and cast without validation.
    /// </summary>
    public static int ReadEPublishCmdOptions(byte[] buffer, int offset, out EPublishCmdOptions value)
    {
        uint raw = 0;

        // raw equals buffer[offset]; 0x03 gives 3.
        raw = (raw << 8) | buffer[offset];
        value = (EPublishCmdOptions)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the options in one byte, masking off anything above the low eight bits, and returns
    /// offset + 1.
    /// </summary>
    public static int WriteEPublishCmdOptions(byte[] buffer, int offset, EPublishCmdOptions value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Fixed one-byte encoding.
    /// </summary>
    public static int GetEPublishCmdOptionsSize(EPublishCmdOptions value)
    {
        return 1;
    }

    /// <summary>
    /// Four options are described individually. A value matching no single named member, such as an
    /// unnamed byte from the Read method, gets the fallback string.
    /// </summary>
    public static string DescribeEPublishCmdOptions(EPublishCmdOptions value)
    {
        switch (value)
        {
            case EPublishCmdOptions.kPublishCmd_ResponseExpected:
                return StringLookup.GetString(45090);
            case EPublishCmdOptions.kPublishCmd_MultipleResponsesExpected:
                return StringLookup.GetString(45063);
            case EPublishCmdOptions.kPublishCmd_SuppressResponse:
                return StringLookup.GetString(45281);
            case EPublishCmdOptions.kPublishCmd_SaveResponse:
                return StringLookup.GetString(45250);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads SerialOpcode from one byte and returns offset + 1.
    /// </summary>
    public static int ReadSerialOpcode(byte[] buffer, int offset, out SerialOpcode value)
    {
        uint raw = 0;

        // raw becomes the byte value itself.
        raw = (raw << 8) | buffer[offset];
        value = (SerialOpcode)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the serial opcode's low byte and returns the next offset.
    /// </summary>
    public static int WriteSerialOpcode(byte[] buffer, int offset, SerialOpcode value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// One byte for any serial opcode.
    /// </summary>
    public static int GetSerialOpcodeSize(SerialOpcode value)
    {
        return 1;
    }

    /// <summary>
    /// Packet acknowledgement and packet header are the two named opcodes; all others fall back.
    /// </summary>
    public static string DescribeSerialOpcode(SerialOpcode value)
    {
        switch (value)
        {
            case SerialOpcode.kSerialOpcode_PacketAck:
                return StringLookup.GetString(45243);
            case SerialOpcode.kSerialOpcode_PacketHeader:
                return StringLookup.GetString(45203);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads a one-byte TcpOpcode and returns offset + 1, so a parser can move on to the next
    /// field.
    /// </summary>
    public static int ReadTcpOpcode(byte[] buffer, int offset, out TcpOpcode value)
    {
        uint raw = 0;

        // With zero shifted out, raw is just the byte; 0x05 gives 5.
        raw = (raw << 8) | buffer[offset];
        value = (TcpOpcode)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the TCP opcode as one masked byte and returns offset + 1.
    /// </summary>
    public static int WriteTcpOpcode(byte[] buffer, int offset, TcpOpcode value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Fixed one-byte opcode size.
    /// </summary>
    public static int GetTcpOpcodeSize(TcpOpcode value)
    {
        return 1;
    }

    /// <summary>
    /// Ten opcodes are named here. Any byte outside that set, as decoded by ReadTcpOpcode, still
    /// produces a string through the default id.
    /// </summary>
    public static string DescribeTcpOpcode(TcpOpcode value)
    {
        switch (value)
        {
            case TcpOpcode.kTcpOpcode_RemoteUsb:
                return StringLookup.GetString(45430);
            case TcpOpcode.kTcpOpcode_Interpan:
                return StringLookup.GetString(45411);
            case TcpOpcode.kTcpOpcode_VerifiedInterpan:
                return StringLookup.GetString(45407);
            case TcpOpcode.kTcpOpcode_CommitMessage:
                return StringLookup.GetString(45363);
            case TcpOpcode.kTcpOpcode_Ketranet:
                return StringLookup.GetString(45352);
            case TcpOpcode.kTcpOpcode_Keepalive:
                return StringLookup.GetString(45316);
            case TcpOpcode.kTcpOpcode_APIRequest:
                return StringLookup.GetString(45553);
            case TcpOpcode.kTcpOpcode_APIResponse:
                return StringLookup.GetString(45547);
            case TcpOpcode.kTcpOpcode_MultiRemoteUsb:
                return StringLookup.GetString(45506);
            case TcpOpcode.kTcpOpcode_MultiKetranet:
                return StringLookup.GetString(45496);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads EmitterState from one byte and returns the position after it.
    /// </summary>
    public static int ReadEmitterState(byte[] buffer, int offset, out EmitterState value)
    {
        uint raw = 0;

        // raw equals the byte, 0 to 255.
        raw = (raw << 8) | buffer[offset];
        value = (EmitterState)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the state's low byte at offset and returns offset + 1.
    /// </summary>
    public static int WriteEmitterState(byte[] buffer, int offset, EmitterState value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// Fixed size of one byte.
    /// </summary>
    public static int GetEmitterStateSize(EmitterState value)
    {
        return 1;
    }

    /// <summary>
    /// Three named values, valid, invalid and all, have their own text; others get the fallback.
    /// </summary>
    public static string DescribeEmitterState(EmitterState value)
    {
        switch (value)
        {
            case EmitterState.kApplyToValidEmitterState:
                return StringLookup.GetString(45457);
            case EmitterState.kApplyToInvalidEmitterState:
                return StringLookup.GetString(45687);
            case EmitterState.kApplyToAll:
                return StringLookup.GetString(45675);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads APIMethod as a single byte and returns offset + 1.
    /// </summary>
    public static int ReadAPIMethod(byte[] buffer, int offset, out APIMethod value)
    {
        uint raw = 0;

        // For example, byte 0x01 gives raw 1, then (APIMethod)1.
        raw = (raw << 8) | buffer[offset];
        value = (APIMethod)raw;
        return offset + 1;
    }

    /// <summary>
    /// Writes the method's low eight bits and returns the next offset.
    /// </summary>
    public static int WriteAPIMethod(byte[] buffer, int offset, APIMethod value)
    {
        uint raw = (uint)value;

        buffer[offset] = (byte)(raw & 0xff);
        return offset + 1;
    }

    /// <summary>
    /// One byte for every APIMethod value.
    /// </summary>
    public static int GetAPIMethodSize(APIMethod value)
    {
        return 1;
    }

    /// <summary>
    /// Get, Post, Put and Delete are the four named methods; any other value uses the shared
    /// fallback id.
    /// </summary>
    public static string DescribeAPIMethod(APIMethod value)
    {
        switch (value)
        {
            case APIMethod.kAPIMethod_Get:
                return StringLookup.GetString(45663);
            case APIMethod.kAPIMethod_Post:
                return StringLookup.GetString(45646);
            case APIMethod.kAPIMethod_Put:
                return StringLookup.GetString(45630);
            case APIMethod.kAPIMethod_Delete:
                return StringLookup.GetString(45601);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads a one-byte WebSocketOpcode at offset the same way as the other Read methods. It
    /// accepts any byte unchecked and returns offset + 1 for the next field.
    /// </summary>
    public static int ReadWebSocketOpcode(byte[] buffer, int offset, out WebSocketOpcode value)
    {
        uint raw = 0;

        raw = (raw << 8) | buffer[offset];
        value = (WebSocketOpcode)raw;
        return offset + 1;
    }
}
