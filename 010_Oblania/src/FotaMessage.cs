/*
 * Encodes FOTA request kinds, response kinds and response result codes as single bytes, with a
 * Read, Write, Size and Name helper for each of the three enums. Read and Write take a buffer and
 * a position and return the position just past the byte they touched, so calls can be chained
 * through a packet field by field. Read does not check the byte against the enum, and each Name
 * helper falls back to "unknown" for a value with no member.
 */
using System;

public class FotaProtocol
{
    /// <summary>
    /// Members take their declaration position as their value, from Begin at 0 through RelayQuery
    /// at 8, and that value is the wire byte, so inserting or reordering members changes the code
    /// of every later member.
    /// </summary>
    public enum FotaMessage
    {
        kMessageType_Begin,          //!< Begin a programming session.
        kMessageType_ProgramChunk,   //!< Sends a chunk of data to be programmed.
        kMessageType_Finish,         //!< Finish a programming session.
        kMessageType_Cancel,         //!< Cancel a programming session.
        kMessageType_Begin2,          //!< Begin a programming session.
        kMessageType_EraseRegion,    //!< Erases a region of flash.
        kMessageType_GetVersion,
        kMessageType_Relay,          //!< Relays a packet
        kMessageType_RelayQuery      //!< Queries the Relay state
    };
    /// <summary>
    /// Values are given explicitly, so each member's wire byte does not depend on declaration
    /// order.
    /// </summary>
    public enum FotaRespType
    {
        kMessageType_BeginCnf = 0,
        kMessageType_FinishCnf = 1,
        kMessageType_Error = 2,
        kMessageType_ChunkRequest = 3,
        kMessageType_Beacon_KL15 = 4,
        kMessageType_EraseCnf = 5,
        kMessageType_VersionResponse = 6,
        kMessageType_Beacon_EFM32 = 7, 	// EFM32 FOTA beacon
        kMessageType_RelayResponse = 8,		//!< Relay confirmation
        kMessageType_Beacon_EFM32_HighVoltage = 9 // EFM32 HighVoltage FOTA beacon
    };
    /// <summary>
    /// Zero is the success code and each value from 1 to 6 names one failure.
    /// </summary>
    public enum FotaRespCode
    {
        kResponseType_OK = 0,
        kResponseType_ChecksumError = 1,
        kResponseType_UpdateInProgressError = 2,
        kResponseType_UpdateNotInProgressError = 3,
        kResponseType_InvalidAddrError = 4,
        kResponseType_UnknownMessageError = 5,
        kResponseType_BadImageCrc = 6
    };

    /// <summary>
    /// Casts the byte at pos with no range check, so a byte such as 0x20 gives a value outside the
    /// members; a pos past the end of the buffer throws IndexOutOfRangeException.
    /// </summary>
    public static Int32 ReadFotaMessage(byte[] buffer, Int32 pos, out FotaMessage value)
    {
        value = (FotaMessage)buffer[pos];
        return pos + 1;
    }
    /// <summary>
    /// Keeps only the low 8 bits; all members lie in 0 to 8, so they are written unchanged and
    /// ReadFotaMessage reads them back as the same member.
    /// </summary>
    public static Int32 WriteFotaMessage(byte[] buffer, Int32 pos, FotaMessage value)
    {
        buffer[pos] = (byte)((UInt32)value & 0xFF);
        return pos + 1;
    }
    /// <summary>
    /// Returns 1 whatever the value, matching the single byte that Read and Write move over.
    /// </summary>
    public static Int32 GetFotaMessageSize(FotaMessage value)
    {
        return 1;
    }
    /// <summary>
    /// Gives the member's identifier as text; a value with no member, such as one read from a stray
    /// byte, gives "unknown" rather than throwing.
    /// </summary>
    public static string FotaMessageName(FotaMessage value)
    {
        switch (value)
        {
            case FotaMessage.kMessageType_Begin:
                return "kMessageType_Begin";
            case FotaMessage.kMessageType_ProgramChunk:
                return "kMessageType_ProgramChunk";
            case FotaMessage.kMessageType_Finish:
                return "kMessageType_Finish";
            case FotaMessage.kMessageType_Cancel:
                return "kMessageType_Cancel";
            case FotaMessage.kMessageType_Begin2:
                return "kMessageType_Begin2";
            case FotaMessage.kMessageType_EraseRegion:
                return "kMessageType_EraseRegion";
            case FotaMessage.kMessageType_GetVersion:
                return "kMessageType_GetVersion";
            case FotaMessage.kMessageType_Relay:
                return "kMessageType_Relay";
            case FotaMessage.kMessageType_RelayQuery:
                return "kMessageType_RelayQuery";
            default:
                return "unknown";
        }
    }

    /// <summary>
    /// Same scheme as ReadFotaMessage: byte 3 becomes kMessageType_ChunkRequest, and any byte above
    /// 9 becomes a value with no member.
    /// </summary>
    public static Int32 ReadFotaRespType(byte[] buffer, Int32 pos, out FotaRespType value)
    {
        value = (FotaRespType)buffer[pos];
        return pos + 1;
    }
    public static Int32 WriteFotaRespType(byte[] buffer, Int32 pos, FotaRespType value)
    {
        buffer[pos] = (byte)((UInt32)value & 0xFF);
        return pos + 1;
    }
    public static Int32 GetFotaRespTypeSize(FotaRespType value)
    {
        return 1;
    }
    public static string FotaRespTypeName(FotaRespType value)
    {
        switch (value)
        {
            case FotaRespType.kMessageType_BeginCnf:
                return "kMessageType_BeginCnf";
            case FotaRespType.kMessageType_FinishCnf:
                return "kMessageType_FinishCnf";
            case FotaRespType.kMessageType_Error:
                return "kMessageType_Error";
            case FotaRespType.kMessageType_ChunkRequest:
                return "kMessageType_ChunkRequest";
            case FotaRespType.kMessageType_Beacon_KL15:
                return "kMessageType_Beacon_KL15";
            case FotaRespType.kMessageType_EraseCnf:
                return "kMessageType_EraseCnf";
            case FotaRespType.kMessageType_VersionResponse:
                return "kMessageType_VersionResponse";
            case FotaRespType.kMessageType_Beacon_EFM32:
                return "kMessageType_Beacon_EFM32";
            case FotaRespType.kMessageType_RelayResponse:
                return "kMessageType_RelayResponse";
            case FotaRespType.kMessageType_Beacon_EFM32_HighVoltage:
                return "kMessageType_Beacon_EFM32_HighVoltage";
            default:
                return "unknown";
        }
    }

    /// <summary>
    /// Byte 6 becomes kResponseType_BadImageCrc; byte 7 or higher becomes a value that
    /// FotaRespCodeName reports as "unknown".
    /// </summary>
    public static Int32 ReadFotaRespCode(byte[] buffer, Int32 pos, out FotaRespCode value)
    {
        value = (FotaRespCode)buffer[pos];
        return pos + 1;
    }
    public static Int32 WriteFotaRespCode(byte[] buffer, Int32 pos, FotaRespCode value)
    {
        buffer[pos] = (byte)((UInt32)value & 0xFF);
        return pos + 1;
    }
    public static Int32 GetFotaRespCodeSize(FotaRespCode value)
    {
        return 1;
    }
    public static string FotaRespCodeName(FotaRespCode value)
    {
        switch (value)
        {
            case FotaRespCode.kResponseType_OK:
                return "kResponseType_OK";
            case FotaRespCode.kResponseType_ChecksumError:
                return "kResponseType_ChecksumError";
            case FotaRespCode.kResponseType_UpdateInProgressError:
                return "kResponseType_UpdateInProgressError";
            case FotaRespCode.kResponseType_UpdateNotInProgressError:
                return "kResponseType_UpdateNotInProgressError";
            case FotaRespCode.kResponseType_InvalidAddrError:
                return "kResponseType_InvalidAddrError";
            case FotaRespCode.kResponseType_UnknownMessageError:
                return "kResponseType_UnknownMessageError";
            case FotaRespCode.kResponseType_BadImageCrc:
                return "kResponseType_BadImageCrc";
            default:
                return "unknown";
        }
    }
}
