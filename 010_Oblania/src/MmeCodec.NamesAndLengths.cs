public partial class MmeCodec
{

    /// <summary>
    /// Gives the width in bytes of an MmeType field on the wire. The argument is never read, so
    /// every MmeType value, listed or not, counts as 2 bytes.
    /// </summary>
    public static int GetMmeTypeLength(MmeType value)
    {
        return 2;
    }

    /// <summary>
    /// Maps an MmeType to the text of its enum member for display. Each string matches its member
    /// name exactly, so renaming a member without editing its case makes the two differ.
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
        // Reached for any value with no case above, such as an integer cast to MmeType. The method
        // returns text instead of throwing, so callers can still print a type they don't
        // recognise.
        return "unknown";
    }

    /// <summary>
    /// A SetKeyPeks field takes a single byte, whatever value is passed.
    /// </summary>
    public static int GetSetKeyPeksLength(SetKeyPeks value)
    {
        return 1;
    }

    /// <summary>
    /// Has cases for only the two listed SetKeyPeks members; any other value falls through to
    /// "unknown".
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

    /// <summary>
    /// A SetKeyStatus field is one byte wide for every value.
    /// </summary>
    public static int GetSetKeyStatusLength(SetKeyStatus value)
    {
        return 1;
    }

    /// <summary>
    /// Turns a set-key result code into its member name for logs. Seven members have cases, and any
    /// other code yields "unknown".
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

    /// <summary>
    /// A StationRole field takes one byte; the value is not consulted.
    /// </summary>
    public static int GetStationRoleLength(StationRole value)
    {
        return 1;
    }

    /// <summary>
    /// Names the three listed station roles; unmatched values print as "unknown".
    /// </summary>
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

    /// <summary>
    /// A KeyType field takes one byte, independent of which key type is given.
    /// </summary>
    public static int GetKeyTypeLength(KeyType value)
    {
        return 1;
    }

    /// <summary>
    /// Six key types have names here; anything else returns "unknown".
    /// </summary>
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

    /// <summary>
    /// A KeyRequestType field takes one byte.
    /// </summary>
    public static int GetKeyRequestTypeLength(KeyRequestType value)
    {
        return 1;
    }

    /// <summary>
    /// The returned strings are copied verbatim from the member names, spelling included, so any
    /// text comparison against these results must use the same spelling.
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

    /// <summary>
    /// A KeyRequestResult field takes one byte.
    /// </summary>
    public static int GetKeyRequestResultLength(KeyRequestResult value)
    {
        return 1;
    }

    /// <summary>
    /// Names the granted, refused and unsupported outcomes; other values give "unknown".
    /// </summary>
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

    /// <summary>
    /// An EncryptionKeySelect field takes one byte for every value.
    /// </summary>
    public static int GetEncryptionKeySelectLength(EncryptionKeySelect value)
    {
        return 1;
    }

    /// <summary>
    /// Sixteen members have cases: the DAK and NMK selectors, TEK2 through TEK14, and NoKey. Any
    /// other selector prints as "unknown".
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

    /// <summary>
    /// A LinkMcontrol field takes one byte.
    /// </summary>
    public static int GetLinkMcontrolLength(LinkMcontrol value)
    {
        return 1;
    }

    /// <summary>
    /// Only the read and clear controls have names; other values give "unknown".
    /// </summary>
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

    /// <summary>
    /// A LinkId field takes one byte.
    /// </summary>
    public static int GetLinkIdLength(LinkId value)
    {
        return 1;
    }

    /// <summary>
    /// Only kLinkId_SumOfAllStatsForPeer has a name here, so every other LinkId value prints as
    /// "unknown".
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

    /// <summary>
    /// A LinkStatsDirection field takes one byte.
    /// </summary>
    public static int GetLinkStatsDirectionLength(LinkStatsDirection value)
    {
        return 1;
    }

    /// <summary>
    /// Names the TX, RX and combined TXRX directions; unmatched values fall through to "unknown".
    /// </summary>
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

    /// <summary>
    /// A LinkStatsStatus field takes one byte.
    /// </summary>
    public static int GetLinkStatsStatusLength(LinkStatsStatus value)
    {
        return 1;
    }

    /// <summary>
    /// Five status members have cases, and any other code returns "unknown".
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
    /// ModOpType is one of the three enums here given 2 bytes, with MmeType and ModOpStatus, while
    /// the rest take 1. A layout holding a ModOpType and a ModOpStatus therefore adds 2 + 2 = 4
    /// bytes.
    /// </summary>
    public static int GetModOpTypeLength(ModOpType value)
    {
        return 2;
    }

    /// <summary>
    /// Names the five module operations, from the two read variants through the write session to
    /// the commit. Other values give "unknown".
    /// </summary>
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
    /// ModOpStatus is 2 bytes wide regardless of value, matching ModOpType.
    /// </summary>
    public static int GetModOpStatusLength(ModOpStatus value)
    {
        return 2;
    }

    /// <summary>
    /// Six status members have cases, and any unmatched status yields "unknown".
    /// </summary>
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

    /// <summary>
    /// A HostActionReq field takes one byte.
    /// </summary>
    public static int GetHostActionReqLength(HostActionReq value)
    {
        return 1;
    }

    /// <summary>
    /// Six host action requests have names here.
    /// </summary>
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
        // Uses the same fallback as every name method in this class: an unmatched value produces
        // "unknown" rather than an exception.
        return "unknown";
    }
}
