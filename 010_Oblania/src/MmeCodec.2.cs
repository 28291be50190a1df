/// <summary>
/// Static codec for management-message fields. Every Read/Write takes the buffer and a start offset
/// and returns the offset just past the field, so calls can be chained to walk a message. There are
/// no bounds checks: the caller must make sure offset plus the field length fits, or an
/// IndexOutOfRangeException is thrown.
/// </summary>
public class MmeCodec
{
    /// <summary>
    /// The message type is two bytes, little-endian. Example: bytes A0 00 at offset read as 0x00A0?
    /// No: byte 1 is shifted in first, so bytes 38 60 give 0x6038, CM_NW_INFO_REQ.
    /// </summary>
    public static int ReadMmeType(byte[] buffer, int offset, out MmeType value)
    {
        uint raw = 0;
        // High byte first, then the low byte below it; reversing these two lines would read the
        // value big-endian.
        raw = (raw << 8) | buffer[offset + 1];
        raw = (raw << 8) | buffer[offset + 0];
        // Any 16-bit value is accepted, including ones with no named member; GetMmeTypeName
        // reports those as "unknown".
        value = (MmeType)raw;
        return offset + 2;
    }

    /// <summary>
    /// Writes the low byte first, so 0xA050 (VS_SET_KEY) becomes 50 A0. Members above 0xFFFF would
    /// lose their upper bits.
    /// </summary>
    public static int WriteMmeType(byte[] buffer, int offset, MmeType value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        buffer[offset + 1] = (byte)((raw >> 8) & 0xFF);
        return offset + 2;
    }

    /// <summary>
    /// The length is fixed and does not depend on the value; the parameter only keeps the signature
    /// the same as the other fields.
    /// </summary>
    public static int GetMmeTypeLength(MmeType value)
    {
        return 2;
    }

    /// <summary>
    /// Gives the member name for display and returns "unknown" for any value not listed, so it
    /// never throws.
    /// </summary>
    public static string GetMmeTypeName(MmeType value)
    {
        switch (value)
        {
            case MmeType.CM_NW_INFO_REQ:
                return "CM_NW_INFO_REQ";
            case MmeType.CM_NW_INFO_CNF:
                return "CM_NW_INFO_CNF";
            case MmeType.VS_SW_VER:
                return "VS_SW_VER";
            case MmeType.VS_SW_VER_CNF:
                return "VS_SW_VER_CNF";
            case MmeType.VS_NW_INFO:
                return "VS_NW_INFO";
            case MmeType.VS_NW_INFO_CNF:
                return "VS_NW_INFO_CNF";
            case MmeType.CM_GET_KEY:
                return "CM_GET_KEY";
            case MmeType.CM_GET_KEY_CNF:
                return "CM_GET_KEY_CNF";
            case MmeType.VS_LNK_STATS:
                return "VS_LNK_STATS";
            case MmeType.VS_LNK_STATS_CNF:
                return "VS_LNK_STATS_CNF";
            case MmeType.VS_GET_NVM:
                return "VS_GET_NVM";
            case MmeType.VS_GET_NVM_CNF:
                return "VS_GET_NVM_CNF";
            case MmeType.VS_SET_KEY:
                return "VS_SET_KEY";
            case MmeType.VS_SET_KEY_CNF:
                return "VS_SET_KEY_CNF";
            case MmeType.VS_MODULE_OPERATION:
                return "VS_MODULE_OPERATION";
            case MmeType.VS_MODULE_OPERATION_CNF:
                return "VS_MODULE_OPERATION_CNF";
            case MmeType.VS_HOST_ACTION:
                return "VS_HOST_ACTION";
        }
        return "unknown";
    }

    /// <summary>
    /// The single-byte readers below all follow one pattern. The shift on a zero start is a no-op,
    /// and any byte 0 to 255 is cast to the enum even if it has no named member.
    /// </summary>
    public static int ReadSetKeyPeks(byte[] buffer, int offset, out SetKeyPeks value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 0];
        value = (SetKeyPeks)raw;
        return offset + 1;
    }

    /// <summary>
    /// The single-byte writers keep only the low 8 bits, so an enum value above 0xFF would be
    /// silently truncated.
    /// </summary>
    public static int WriteSetKeyPeks(byte[] buffer, int offset, SetKeyPeks value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        return offset + 1;
    }

    public static int GetSetKeyPeksLength(SetKeyPeks value)
    {
        return 1;
    }

    /// <summary>
    /// Only 0 and 0xF have names; every other byte maps to "unknown".
    /// </summary>
    public static string GetSetKeyPeksName(SetKeyPeks value)
    {
        switch (value)
        {
            case SetKeyPeks.PEKS_RemoteKeySet:
                return "PEKS_RemoteKeySet";
            case SetKeyPeks.PEKS_LocalKeySet:
                return "PEKS_LocalKeySet";
        }
        return "unknown";
    }

    public static int ReadSetKeyStatus(byte[] buffer, int offset, out SetKeyStatus value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 0];
        value = (SetKeyStatus)raw;
        return offset + 1;
    }

    public static int WriteSetKeyStatus(byte[] buffer, int offset, SetKeyStatus value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        return offset + 1;
    }

    public static int GetSetKeyStatusLength(SetKeyStatus value)
    {
        return 1;
    }

    /// <summary>
    /// Status codes jump from 0 to the 0x10 range, so bytes 1 to 0xF print as "unknown".
    /// </summary>
    public static string GetSetKeyStatusName(SetKeyStatus value)
    {
        switch (value)
        {
            case SetKeyStatus.SKEY_Success:
                return "SKEY_Success";
            case SetKeyStatus.SKEY_InvalidEKS:
                return "SKEY_InvalidEKS";
            case SetKeyStatus.SKEY_InvalidPEKS:
                return "SKEY_InvalidPEKS";
            case SetKeyStatus.SKEY_InvalidPEKSEncryptedPayload:
                return "SKEY_InvalidPEKSEncryptedPayload";
            case SetKeyStatus.SKEY_RemoteFailure:
                return "SKEY_RemoteFailure";
            case SetKeyStatus.SKEY_InvalidRemoteAnswer:
                return "SKEY_InvalidRemoteAnswer";
            case SetKeyStatus.SKEY_RemoteDecryptionFailed:
                return "SKEY_RemoteDecryptionFailed";
        }
        return "unknown";
    }

    public static int ReadStationRole(byte[] buffer, int offset, out StationRole value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 0];
        value = (StationRole)raw;
        return offset + 1;
    }

    public static int WriteStationRole(byte[] buffer, int offset, StationRole value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        return offset + 1;
    }

    public static int GetStationRoleLength(StationRole value)
    {
        return 1;
    }

    public static string GetStationRoleName(StationRole value)
    {
        switch (value)
        {
            case StationRole.StationRole_STA:
                return "StationRole_STA";
            case StationRole.StationRole_ProxyCoordinator:
                return "StationRole_ProxyCoordinator";
            case StationRole.StationRole_CCo:
                return "StationRole_CCo";
        }
        return "unknown";
    }

    public static int ReadKeyType(byte[] buffer, int offset, out KeyType value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 0];
        value = (KeyType)raw;
        return offset + 1;
    }

    public static int WriteKeyType(byte[] buffer, int offset, KeyType value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        return offset + 1;
    }

    public static int GetKeyTypeLength(KeyType value)
    {
        return 1;
    }

    public static string GetKeyTypeName(KeyType value)
    {
        switch (value)
        {
            case KeyType.kKeyType_DAK:
                return "kKeyType_DAK";
            case KeyType.kKeyType_NMK:
                return "kKeyType_NMK";
            case KeyType.kKeyType_NEK:
                return "kKeyType_NEK";
            case KeyType.kKeyType_TEK:
                return "kKeyType_TEK";
            case KeyType.kKeyType_HashKey:
                return "kKeyType_HashKey";
            case KeyType.kKeyType_NonceOnly:
                return "kKeyType_NonceOnly";
        }
        return "unknown";
    }

    public static int ReadKeyRequestType(byte[] buffer, int offset, out KeyRequestType value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 0];
        value = (KeyRequestType)raw;
        return offset + 1;
    }

    public static int WriteKeyRequestType(byte[] buffer, int offset, KeyRequestType value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        return offset + 1;
    }

    public static int GetKeyRequestTypeLength(KeyRequestType value)
    {
        return 1;
    }

    /// <summary>
    /// The returned string repeats the member name exactly as spelled, so renaming the member means
    /// changing this text too.
    /// </summary>
    public static string GetKeyRequestTypeName(KeyRequestType value)
    {
        switch (value)
        {
            case KeyRequestType.kKeyRequset_Direct:
                return "kKeyRequset_Direct";
            case KeyRequestType.kKeyRequest_Relayed:
                return "kKeyRequest_Relayed";
        }
        return "unknown";
    }

    public static int ReadKeyRequestResult(byte[] buffer, int offset, out KeyRequestResult value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 0];
        value = (KeyRequestResult)raw;
        return offset + 1;
    }

    public static int WriteKeyRequestResult(byte[] buffer, int offset, KeyRequestResult value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        return offset + 1;
    }

    public static int GetKeyRequestResultLength(KeyRequestResult value)
    {
        return 1;
    }

    public static string GetKeyRequestResultName(KeyRequestResult value)
    {
        switch (value)
        {
            case KeyRequestResult.kKeyRequest_Granted:
                return "kKeyRequest_Granted";
            case KeyRequestResult.kKeyRequest_Refused:
                return "kKeyRequest_Refused";
            case KeyRequestResult.kKeyRequest_Unsupported:
                return "kKeyRequest_Unsupported";
        }
        return "unknown";
    }

    public static int ReadEncryptionKeySelect(byte[] buffer, int offset, out EncryptionKeySelect value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 0];
        value = (EncryptionKeySelect)raw;
        return offset + 1;
    }

    public static int WriteEncryptionKeySelect(byte[] buffer, int offset, EncryptionKeySelect value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        return offset + 1;
    }

    public static int GetEncryptionKeySelectLength(EncryptionKeySelect value)
    {
        return 1;
    }

    /// <summary>
    /// All sixteen values from 0 to 0xF have names, so "unknown" appears only for bytes 0x10 and
    /// above.
    /// </summary>
    public static string GetEncryptionKeySelectName(EncryptionKeySelect value)
    {
        switch (value)
        {
            case EncryptionKeySelect.kEKS_DestinationSTAsDAK:
                return "kEKS_DestinationSTAsDAK";
            case EncryptionKeySelect.kEKS_NMK_KnownToSTA:
                return "kEKS_NMK_KnownToSTA";
            case EncryptionKeySelect.kEKS_TEK2:
                return "kEKS_TEK2";
            case EncryptionKeySelect.kEKS_TEK3:
                return "kEKS_TEK3";
            case EncryptionKeySelect.kEKS_TEK4:
                return "kEKS_TEK4";
            case EncryptionKeySelect.kEKS_TEK5:
                return "kEKS_TEK5";
            case EncryptionKeySelect.kEKS_TEK6:
                return "kEKS_TEK6";
            case EncryptionKeySelect.kEKS_TEK7:
                return "kEKS_TEK7";
            case EncryptionKeySelect.kEKS_TEK8:
                return "kEKS_TEK8";
            case EncryptionKeySelect.kEKS_TEK9:
                return "kEKS_TEK9";
            case EncryptionKeySelect.kEKS_TEK10:
                return "kEKS_TEK10";
            case EncryptionKeySelect.kEKS_TEK11:
                return "kEKS_TEK11";
            case EncryptionKeySelect.kEKS_TEK12:
                return "kEKS_TEK12";
            case EncryptionKeySelect.kEKS_TEK13:
                return "kEKS_TEK13";
            case EncryptionKeySelect.kEKS_TEK14:
                return "kEKS_TEK14";
            case EncryptionKeySelect.kEKS_NoKey:
                return "kEKS_NoKey";
        }
        return "unknown";
    }

    public static int ReadLinkMcontrol(byte[] buffer, int offset, out LinkMcontrol value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 0];
        value = (LinkMcontrol)raw;
        return offset + 1;
    }

    public static int WriteLinkMcontrol(byte[] buffer, int offset, LinkMcontrol value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        return offset + 1;
    }

    public static int GetLinkMcontrolLength(LinkMcontrol value)
    {
        return 1;
    }

    public static string GetLinkMcontrolName(LinkMcontrol value)
    {
        switch (value)
        {
            case LinkMcontrol.kLinkControl_Read:
                return "kLinkControl_Read";
            case LinkMcontrol.kLinkControl_Clear:
                return "kLinkControl_Clear";
        }
        return "unknown";
    }

    public static int ReadLinkId(byte[] buffer, int offset, out LinkId value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 0];
        value = (LinkId)raw;
        return offset + 1;
    }

    public static int WriteLinkId(byte[] buffer, int offset, LinkId value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        return offset + 1;
    }

    public static int GetLinkIdLength(LinkId value)
    {
        return 1;
    }

    /// <summary>
    /// Only 0xFA has a name; every other link byte prints as "unknown".
    /// </summary>
    public static string GetLinkIdName(LinkId value)
    {
        switch (value)
        {
            case LinkId.kLinkId_SumOfAllStatsForPeer:
                return "kLinkId_SumOfAllStatsForPeer";
        }
        return "unknown";
    }

    public static int ReadLinkStatsDirection(byte[] buffer, int offset, out LinkStatsDirection value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 0];
        value = (LinkStatsDirection)raw;
        return offset + 1;
    }

    public static int WriteLinkStatsDirection(byte[] buffer, int offset, LinkStatsDirection value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        return offset + 1;
    }

    public static int GetLinkStatsDirectionLength(LinkStatsDirection value)
    {
        return 1;
    }

    public static string GetLinkStatsDirectionName(LinkStatsDirection value)
    {
        switch (value)
        {
            case LinkStatsDirection.kLinkDirection_TX:
                return "kLinkDirection_TX";
            case LinkStatsDirection.kLinkDirection_RX:
                return "kLinkDirection_RX";
            case LinkStatsDirection.kLinkDirection_TXRX:
                return "kLinkDirection_TXRX";
        }
        return "unknown";
    }

    public static int ReadLinkStatsStatus(byte[] buffer, int offset, out LinkStatsStatus value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 0];
        value = (LinkStatsStatus)raw;
        return offset + 1;
    }

    public static int WriteLinkStatsStatus(byte[] buffer, int offset, LinkStatsStatus value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        return offset + 1;
    }

    public static int GetLinkStatsStatusLength(LinkStatsStatus value)
    {
        return 1;
    }

    /// <summary>
    /// Failure codes are 1, 2, 0x10 and 0x20, so the gaps between them print as "unknown".
    /// </summary>
    public static string GetLinkStatsStatusName(LinkStatsStatus value)
    {
        switch (value)
        {
            case LinkStatsStatus.kLinkStats_Success:
                return "kLinkStats_Success";
            case LinkStatsStatus.kLinkStats_InvalidControl:
                return "kLinkStats_InvalidControl";
            case LinkStatsStatus.kLinkStats_InvalidDirection:
                return "kLinkStats_InvalidDirection";
            case LinkStatsStatus.kLinkStats_InvalidLink:
                return "kLinkStats_InvalidLink";
            case LinkStatsStatus.kLinkStats_InvalidMAC:
                return "kLinkStats_InvalidMAC";
        }
        return "unknown";
    }

    /// <summary>
    /// Module operation types take two bytes, little-endian, even though every named value fits in
    /// one. Bytes 11 00 read as 0x11, kModOp_WriteModuleToMemory.
    /// </summary>
    public static int ReadModOpType(byte[] buffer, int offset, out ModOpType value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 1];
        raw = (raw << 8) | buffer[offset + 0];
        value = (ModOpType)raw;
        return offset + 2;
    }

    public static int WriteModOpType(byte[] buffer, int offset, ModOpType value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        buffer[offset + 1] = (byte)((raw >> 8) & 0xFF);
        return offset + 2;
    }

    public static int GetModOpTypeLength(ModOpType value)
    {
        return 2;
    }

    public static string GetModOpTypeName(ModOpType value)
    {
        switch (value)
        {
            case ModOpType.kModOp_ReadModuleFromMemory:
                return "kModOp_ReadModuleFromMemory";
            case ModOpType.kModOp_ReadModuleFromNVM:
                return "kModOp_ReadModuleFromNVM";
            case ModOpType.kModOp_StartWriteSession:
                return "kModOp_StartWriteSession";
            case ModOpType.kModOp_WriteModuleToMemory:
                return "kModOp_WriteModuleToMemory";
            case ModOpType.kModOp_CommitModuleToNVM:
                return "kModOp_CommitModuleToNVM";
        }
        return "unknown";
    }

    /// <summary>
    /// The status is two bytes, little-endian, like the operation type. Bytes 17 00 give
    /// kModOpStatus_InvalidDataLength.
    /// </summary>
    public static int ReadModOpStatus(byte[] buffer, int offset, out ModOpStatus value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 1];
        raw = (raw << 8) | buffer[offset + 0];
        value = (ModOpStatus)raw;
        return offset + 2;
    }

    public static int WriteModOpStatus(byte[] buffer, int offset, ModOpStatus value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        buffer[offset + 1] = (byte)((raw >> 8) & 0xFF);
        return offset + 2;
    }

    public static int GetModOpStatusLength(ModOpStatus value)
    {
        return 2;
    }

    public static string GetModOpStatusName(ModOpStatus value)
    {
        switch (value)
        {
            case ModOpStatus.kModOpStatus_Success:
                return "kModOpStatus_Success";
            case ModOpStatus.kModOpStatus_InvalidNumModOps:
                return "kModOpStatus_InvalidNumModOps";
            case ModOpStatus.kModOpStatus_InvalidModOpID:
                return "kModOpStatus_InvalidModOpID";
            case ModOpStatus.kModOpStatus_InvalidSessionID:
                return "kModOpStatus_InvalidSessionID";
            case ModOpStatus.kModOpStatus_ModuleIDNotFound:
                return "kModOpStatus_ModuleIDNotFound";
            case ModOpStatus.kModOpStatus_InvalidDataLength:
                return "kModOpStatus_InvalidDataLength";
        }
        return "unknown";
    }

    public static int ReadHostActionReq(byte[] buffer, int offset, out HostActionReq value)
    {
        uint raw = 0;
        raw = (raw << 8) | buffer[offset + 0];
        value = (HostActionReq)raw;
        return offset + 1;
    }

    public static int WriteHostActionReq(byte[] buffer, int offset, HostActionReq value)
    {
        uint raw = (uint)value;
        buffer[offset + 0] = (byte)(raw & 0xFF);
        return offset + 1;
    }

    public static int GetHostActionReqLength(HostActionReq value)
    {
        return 1;
    }

    public static string GetHostActionReqName(HostActionReq value)
    {
        switch (value)
        {
            case HostActionReq.HA_BootloaderReadyForHostLoad:
                return "HA_BootloaderReadyForHostLoad";
            case HostActionReq.HA_FirmwareUpgradeReady:
                return "HA_FirmwareUpgradeReady";
            case HostActionReq.HA_PIBUpgradeReady:
                return "HA_PIBUpgradeReady";
            case HostActionReq.HA_FirmwareAndPIBUpgradeReady:
                return "HA_FirmwareAndPIBUpgradeReady";
            case HostActionReq.HA_SDRAMConfiguration:
                return "HA_SDRAMConfiguration";
            case HostActionReq.HA_ResetToFactory:
                return "HA_ResetToFactory";
        }
        return "unknown";
    }

    /// <summary>
    /// The numeric values below are the wire encodings. Changing one changes what is sent and how
    /// received bytes are understood.
    /// </summary>
    public enum EncryptionKeySelect
    {
        kEKS_DestinationSTAsDAK = 0,
        kEKS_NMK_KnownToSTA = 1,
        kEKS_TEK2 = 2,
        kEKS_TEK3 = 3,
        kEKS_TEK4 = 4,
        kEKS_TEK5 = 5,
        kEKS_TEK6 = 6,
        kEKS_TEK7 = 7,
        kEKS_TEK8 = 8,
        kEKS_TEK9 = 9,
        kEKS_TEK10 = 0xA,
        kEKS_TEK11 = 0xB,
        kEKS_TEK12 = 0xC,
        kEKS_TEK13 = 0xD,
        kEKS_TEK14 = 0xE,
        kEKS_NoKey = 0xF,
    }

    public enum HostActionReq
    {
        HA_BootloaderReadyForHostLoad = 0,
        HA_FirmwareUpgradeReady = 1,
        HA_PIBUpgradeReady = 2,
        HA_FirmwareAndPIBUpgradeReady = 3,
        HA_SDRAMConfiguration = 4,
        HA_ResetToFactory = 5,
    }

    public enum KeyRequestResult
    {
        kKeyRequest_Granted = 0,
        kKeyRequest_Refused = 1,
        kKeyRequest_Unsupported = 2,
    }

    public enum KeyRequestType
    {
        kKeyRequset_Direct = 0,
        kKeyRequest_Relayed = 1,
    }

    public enum KeyType
    {
        kKeyType_DAK = 0,
        kKeyType_NMK = 1,
        kKeyType_NEK = 2,
        kKeyType_TEK = 3,
        kKeyType_HashKey = 4,
        kKeyType_NonceOnly = 5,
    }

    /// <summary>
    /// A single-byte field, so every value has to stay within 0 to 0xFF.
    /// </summary>
    public enum LinkId
    {
        kLinkId_SumOfAllStatsForPeer = 0xFA,
    }

    public enum LinkMcontrol
    {
        kLinkControl_Read = 0,
        kLinkControl_Clear = 1,
    }

    public enum LinkStatsDirection
    {
        kLinkDirection_TX = 0,
        kLinkDirection_RX = 1,
        kLinkDirection_TXRX = 2,
    }

    public enum LinkStatsStatus
    {
        kLinkStats_Success = 0,
        kLinkStats_InvalidControl = 1,
        kLinkStats_InvalidDirection = 2,
        kLinkStats_InvalidLink = 0x10,
        kLinkStats_InvalidMAC = 0x20,
    }

    /// <summary>
    /// Request and confirm types differ only in the lowest bit. For example, 0xA030 and its confirm
    /// 0xA031.
    /// </summary>
    public enum MmeType
    {
        CM_NW_INFO_REQ = 0x6038,
        CM_NW_INFO_CNF = 0x6039,
        VS_SW_VER = 0xA000,
        VS_SW_VER_CNF = 0xA001,
        VS_SET_KEY = 0xA050,
        VS_SET_KEY_CNF = 0xA051,
        VS_NW_INFO = 0xA038,
        VS_NW_INFO_CNF = 0xA039,
        CM_GET_KEY = 0x600C,
        CM_GET_KEY_CNF = 0x600D,
        VS_LNK_STATS = 0xA030,
        VS_LNK_STATS_CNF = 0xA031,
        VS_GET_NVM = 0xA010,
        VS_GET_NVM_CNF = 0xA011,
        VS_MODULE_OPERATION = 0xA0B0,
        VS_MODULE_OPERATION_CNF = 0xA0B1,
        VS_HOST_ACTION = 0xA062,
    }

    /// <summary>
    /// Wire values for a two-byte field. The gaps, such as 0x13, are not named and print as
    /// "unknown".
    /// </summary>
    public enum ModOpStatus
    {
        kModOpStatus_Success = 0,
        kModOpStatus_InvalidNumModOps = 0x10,
        kModOpStatus_InvalidModOpID = 0x11,
        kModOpStatus_InvalidSessionID = 0x12,
        kModOpStatus_ModuleIDNotFound = 0x14,
        kModOpStatus_InvalidDataLength = 0x17,
    }

    public enum ModOpType
    {
        kModOp_ReadModuleFromMemory = 0,
        kModOp_ReadModuleFromNVM = 1,
        kModOp_StartWriteSession = 0x10,
        kModOp_WriteModuleToMemory = 0x11,
        kModOp_CommitModuleToNVM = 0x12,
    }

    public enum SetKeyPeks
    {
        PEKS_RemoteKeySet = 0,
        PEKS_LocalKeySet = 0xF,
    }

    public enum SetKeyStatus
    {
        SKEY_Success = 0,
        SKEY_InvalidEKS = 0x10,
        SKEY_InvalidPEKS = 0x11,
        SKEY_InvalidPEKSEncryptedPayload = 0x12,
        SKEY_RemoteFailure = 0x13,
        SKEY_InvalidRemoteAnswer = 0x14,
        SKEY_RemoteDecryptionFailed = 0x15,
    }

    public enum StationRole
    {
        StationRole_STA = 0,
        StationRole_ProxyCoordinator = 1,
        StationRole_CCo = 2,
    }
}
