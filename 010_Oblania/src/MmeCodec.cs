/*
 * Converts a set of fixed-width enumerated fields between their numeric wire form and typed
 * values. Each enum has four static helpers: Read decodes from a byte array at an offset, Write
 * encodes into one, GetSize gives the fixed byte width, and Describe gives a printable name.
 * MmeType, ModOpType and ModOpStatus take two bytes, least significant byte first; every other
 * enum takes one byte. Read and Write both return the offset just past the field, so callers can
 * chain calls to walk a message field by field, with each call starting where the previous one
 * ended.
 */
using System;

  public partial class MmeCodec
    {
        /// <summary>
        /// Each _CNF value is its counterpart plus one (for example CM_GET_KEY 0x600C and
        /// CM_GET_KEY_CNF 0x600D); VS_HOST_ACTION is the only value here with no such partner, and
        /// CM_NW_INFO_REQ pairs with CM_NW_INFO_CNF.
        /// </summary>
        public enum MmeType   //ushort
        {
            CM_GET_KEY                 = 0x600C,
            CM_GET_KEY_CNF             = 0x600D,
            CM_NW_INFO_REQ             = 0x6038,
            CM_NW_INFO_CNF             = 0x6039,
            VS_SW_VER                  = 0xA000,
            VS_SW_VER_CNF              = 0xA001,
            VS_GET_NVM                 = 0xA010,
            VS_GET_NVM_CNF             = 0xA011,
            VS_SET_KEY                 = 0xA050,
            VS_SET_KEY_CNF             = 0xA051,
            VS_LNK_STATS               = 0xA030,
            VS_LNK_STATS_CNF           = 0xA031,
            VS_NW_INFO                 = 0xA038,
            VS_NW_INFO_CNF             = 0xA039,
            VS_MODULE_OPERATION        = 0xA0B0,
            VS_MODULE_OPERATION_CNF    = 0xA0B1,
            VS_HOST_ACTION             = 0xA062,
        }

        /// <summary>
        /// Decodes two bytes as a little-endian 16-bit value: buf[offset] is the low byte and
        /// buf[offset+1] the high byte. Both bytes must exist, otherwise the array access throws
        /// IndexOutOfRangeException and val is never assigned.
        /// </summary>
        public static int ReadMmeType(byte[] buf, int offset, out MmeType val)
        {
            uint tmp = 0;
            // The high byte goes in first so that the next shift moves it into bits 8–15. For
            // bytes 0x0C,0x60: tmp becomes 0x60, then (0x60 << 8) | 0x0C = 0x600C, which is
            // CM_GET_KEY.
            tmp = (tmp << 8) | buf[offset+1];
            tmp = (tmp << 8) | buf[offset];
            // The cast does not check that the number is a listed member, so any 16-bit value
            // comes through as an MmeType; DescribeMmeType reports such values as "Unknown".
            val = (MmeType)tmp;

            // The returned offset points at the first byte after this field, ready for the next
            // Read call.
            return offset + 2;
        }

        /// <summary>
        /// Writes the inverse of ReadMmeType, low byte first. For VS_MODULE_OPERATION (0xA0B0),
        /// buf[offset] gets 0xB0 and buf[offset+1] gets 0xA0, so a Read at the same offset gives
        /// back the same value.
        /// </summary>
        public static int WriteMmeType(byte[] buf, int offset, MmeType val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;
            buf[offset+1] = (byte)((tmp >> 8) & 0xFF) ;

            return offset + 2;
        }

        /// <summary>
        /// The width is constant and the argument is ignored; it matches the two bytes that
        /// ReadMmeType and WriteMmeType consume.
        /// </summary>
        public static int GetMmeTypeSize(MmeType val) { return 2; }

        /// <summary>
        /// The strings repeat the identifiers exactly. Unlike Enum.ToString, which prints the
        /// number for an undefined value, the default branch collapses every unlisted value into
        /// the single text "Unknown".
        /// </summary>
        public static string DescribeMmeType(MmeType mmeType)
        {
          switch (mmeType)
          {
            case MmeType.CM_GET_KEY: return "CM_GET_KEY";
            case MmeType.CM_GET_KEY_CNF: return "CM_GET_KEY_CNF";
            case MmeType.CM_NW_INFO_REQ: return "CM_NW_INFO_REQ";
            case MmeType.CM_NW_INFO_CNF: return "CM_NW_INFO_CNF";
            case MmeType.VS_SW_VER: return "VS_SW_VER";
            case MmeType.VS_SW_VER_CNF: return "VS_SW_VER_CNF";
            case MmeType.VS_GET_NVM: return "VS_GET_NVM";
            case MmeType.VS_GET_NVM_CNF: return "VS_GET_NVM_CNF";
            case MmeType.VS_SET_KEY: return "VS_SET_KEY";
            case MmeType.VS_SET_KEY_CNF: return "VS_SET_KEY_CNF";
            case MmeType.VS_LNK_STATS: return "VS_LNK_STATS";
            case MmeType.VS_LNK_STATS_CNF: return "VS_LNK_STATS_CNF";
            case MmeType.VS_NW_INFO: return "VS_NW_INFO";
            case MmeType.VS_NW_INFO_CNF: return "VS_NW_INFO_CNF";
            case MmeType.VS_MODULE_OPERATION: return "VS_MODULE_OPERATION";
            case MmeType.VS_MODULE_OPERATION_CNF: return "VS_MODULE_OPERATION_CNF";
            case MmeType.VS_HOST_ACTION: return "VS_HOST_ACTION";

            default: return "Unknown";
          }
        }

        /// <summary>
        /// Only 0x00 and 0x0F are named; they are carried on the wire as a single byte.
        /// </summary>
        public enum SetKeyPeks
        {
            PEKS_RemoteKeySet = 0x00,
            PEKS_LocalKeySet = 0x0F
        }

        /// <summary>
        /// Shifting the zero-initialised tmp by 8 does nothing here; it keeps the same shape as the
        /// two-byte readers. Any byte 0–255 becomes a SetKeyPeks, named or not.
        /// </summary>
        public static int ReadSetKeyPeks(byte[] buf, int offset, out SetKeyPeks val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset];
            val = (SetKeyPeks)tmp;

            return offset + 1;
        }

        /// <summary>
        /// The 0xFF mask keeps only the low eight bits, so a value cast outside the byte range
        /// would lose its upper bits (0x10F would be written as 0x0F); both named values fit
        /// unchanged.
        /// </summary>
        public static int WriteSetKeyPeks(byte[] buf, int offset, SetKeyPeks val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;

            return offset + 1;
        }

        /// <summary>
        /// One byte, regardless of the argument; the same width is used by the Read and Write
        /// helpers above.
        /// </summary>
        public static int GetSetKeyPeksSize(SetKeyPeks val) { return 1; }

        /// <summary>
        /// Values other than the two named ones, for example a byte 0x01 read from the wire, give
        /// "Unknown".
        /// </summary>
        public static string DescribeSetKeyPeks(SetKeyPeks peks)
        {
          switch (peks)
          {
            case SetKeyPeks.PEKS_RemoteKeySet: return "PEKS_RemoteKeySet";
            case SetKeyPeks.PEKS_LocalKeySet:  return "PEKS_LocalKeySet";
            default: return "Unknown";
          }
        }

        // SKEY Result codes
        public enum SetKeyStatus
        {
            /// <summary>
            /// Zero means success; the failure codes run without gaps from 0x10 to 0x15, so any
            /// byte 0x01–0x0F or above 0x15 decodes to an unnamed value.
            /// </summary>
            SKEY_Success                    = 0,
            SKEY_InvalidEKS                 = 0x10,
            SKEY_InvalidPEKS                = 0x11,
            SKEY_InvalidPEKSEncryptedPayload = 0x12,
            SKEY_RemoteFailure              = 0x13,
            SKEY_InvalidRemoteAnswer        = 0x14,
            SKEY_RemoteDecryptionFailed     = 0x15
        };

        /// <summary>
        /// Reads exactly one byte at offset and returns offset + 1; the cast accepts any byte value
        /// without checking.
        /// </summary>
        public static int ReadSetKeyStatus(byte[] buf, int offset, out SetKeyStatus val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset];
            val = (SetKeyStatus)tmp;

            return offset + 1;
        }

        /// <summary>
        /// Writes the low eight bits of the status; every listed code is at most 0x15, so it is
        /// stored unchanged.
        /// </summary>
        public static int WriteSetKeyStatus(byte[] buf, int offset, SetKeyStatus val)
        {
            uint tmp = (uint)val;
            buf[offset] = (byte)((tmp >> 0) & 0xFF);

            return offset + 1;
        }

        public static int GetSetKeyStatusSize(SetKeyStatus val) { return 1; }

        /// <summary>
        /// The switch maps each of the seven listed codes to its identifier text; any other byte
        /// gives "Unknown".
        /// </summary>
        public static string DescribeSetKeyStatus(SetKeyStatus status)
        {
            switch (status)
            {
                case SetKeyStatus.SKEY_Success: return "SKEY_Success";
                case SetKeyStatus.SKEY_InvalidEKS: return "SKEY_InvalidEKS";
                case SetKeyStatus.SKEY_InvalidPEKS: return "SKEY_InvalidPEKS";
                case SetKeyStatus.SKEY_InvalidPEKSEncryptedPayload: return "SKEY_InvalidPEKSEncryptedPayload";
                case SetKeyStatus.SKEY_RemoteFailure: return "SKEY_RemoteFailure";
                case SetKeyStatus.SKEY_InvalidRemoteAnswer: return "SKEY_InvalidRemoteAnswer";
                case SetKeyStatus.SKEY_RemoteDecryptionFailed: return "SKEY_RemoteDecryptionFailed";

                default: return "Unknown";
            }
        }

        //  Station Role
        public enum StationRole
        {
            /// <summary>
            /// The three roles are the consecutive numbers 0, 1 and 2, stored as one byte.
            /// </summary>
            StationRole_STA          = 0,
            StationRole_ProxyCoordinator = 1,
            StationRole_CCo          = 2
        }

        /// <summary>
        /// A byte of 3 or more still decodes to a StationRole, but one that DescribeStationRole
        /// reports as "Unknown".
        /// </summary>
        public static int ReadStationRole(byte[] buf, int offset, out StationRole val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset];
            val = (StationRole)tmp;

            return offset + 1;
        }

        public static int WriteStationRole(byte[] buf, int offset, StationRole val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;

            return offset + 1;
        }

        public static int GetStationRoleSize(StationRole val) { return 1; }

        /// <summary>
        /// Because the named roles are 0–2, this returns a real name for exactly those three bytes
        /// and "Unknown" for the other 253.
        /// </summary>
        public static string DescribeStationRole(StationRole role)
        {
          switch (role)
          {
            case StationRole.StationRole_STA: return "StationRole_STA";
            case StationRole.StationRole_ProxyCoordinator: return "StationRole_ProxyCoordinator";
            case StationRole.StationRole_CCo: return "StationRole_CCo";

            default: return "Unknown";
          }
        }

        //  Key Type
        public enum KeyType
        {
            /// <summary>
            /// Key types are consecutive from 0x00 to 0x05 and take one byte on the wire.
            /// </summary>
            kKeyType_DAK   = 0x00,
            kKeyType_NMK   = 0x01,
            kKeyType_NEK   = 0x02,
            kKeyType_TEK   = 0x03,
            kKeyType_HashKey = 0x04,
            kKeyType_NonceOnly = 0x05
        }

        /// <summary>
        /// One byte is read and cast with no range check, so bytes 0x06–0xFF come through as
        /// unnamed KeyType values.
        /// </summary>
        public static int ReadKeyType(byte[] buf, int offset, out KeyType val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset];
            val = (KeyType)tmp;

            return offset + 1;
        }

        public static int WriteKeyType(byte[] buf, int offset, KeyType val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;

            return offset + 1;
        }

        public static int GetKeyTypeSize(KeyType val) { return 1; }

        /// <summary>
        /// Each named key type maps to its identifier text; unnamed values fall to "Unknown".
        /// </summary>
        public static string DescribeKeyType(KeyType keyType)
        {
          switch (keyType)
          {
            case KeyType.kKeyType_DAK: return "kKeyType_DAK";
            case KeyType.kKeyType_NMK: return "kKeyType_NMK";
            case KeyType.kKeyType_NEK: return "kKeyType_NEK";
            case KeyType.kKeyType_TEK: return "kKeyType_TEK";
            case KeyType.kKeyType_HashKey: return "kKeyType_HashKey";
            case KeyType.kKeyType_NonceOnly: return "kKeyType_NonceOnly";

            default: return "Unknown";
          }
        }

        //  Key Request Type
        public enum KeyRequestType
        {
            /// <summary>
            /// Two values, 0x00 and 0x01, stored in one byte.
            /// </summary>
            kKeyRequset_Direct   = 0x00,
            kKeyRequest_Relayed   = 0x01
        }

        /// <summary>
        /// Same single-byte pattern as the other readers: consumes buf[offset] and returns offset +
        /// 1.
        /// </summary>
        public static int ReadKeyRequestType(byte[] buf, int offset, out KeyRequestType val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset];
            val = (KeyRequestType)tmp;

            return offset + 1;
        }

        public static int WriteKeyRequestType(byte[] buf, int offset, KeyRequestType val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;

            return offset + 1;
        }

        public static int GetKeyRequestTypeSize(KeyRequestType val) { return 1; }

        /// <summary>
        /// The returned strings copy the enum identifiers character for character, so renaming a
        /// member without editing its string here would make printed names disagree with the code.
        /// </summary>
        public static string DescribeKeyRequestType(KeyRequestType keyRequestType)
        {
          switch (keyRequestType)
          {
            case KeyRequestType.kKeyRequset_Direct: return "kKeyRequset_Direct";
            case KeyRequestType.kKeyRequest_Relayed: return "kKeyRequest_Relayed";

            default: return "Unknown";
          }
        }

        //  Key Request Result
        public enum KeyRequestResult
        {
            /// <summary>
            /// Three results, 0x00 to 0x02, each encoded as one byte.
            /// </summary>
            kKeyRequest_Granted   = 0x00,
            kKeyRequest_Refused   = 0x01,
            kKeyRequest_Unsupported   = 0x02
        }

        /// <summary>
        /// Any byte above 0x02 decodes to an unnamed KeyRequestResult instead of failing.
        /// </summary>
        public static int ReadKeyRequestResult(byte[] buf, int offset, out KeyRequestResult val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset];
            val = (KeyRequestResult)tmp;

            return offset + 1;
        }

        public static int WriteKeyRequestResult(byte[] buf, int offset, KeyRequestResult val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;

            return offset + 1;
        }

        public static int GetKeyRequestResultSize(KeyRequestResult val) { return 1; }

        /// <summary>
        /// Maps each of the three results to its identifier text and everything else to "Unknown".
        /// </summary>
        public static string DescribeKeyRequestResult(KeyRequestResult result)
        {
          switch (result)
          {
            case KeyRequestResult.kKeyRequest_Granted: return "kKeyRequest_Granted";
            case KeyRequestResult.kKeyRequest_Refused: return "kKeyRequest_Refused";
            case KeyRequestResult.kKeyRequest_Unsupported: return "kKeyRequest_Unsupported";
            default: return "Unknown";
          }
        }

        //  Encryption Key Select (EKS)
        public enum EncryptionKeySelect
        {
            /// <summary>
            /// The sixteen members cover every value 0–15 with no gaps, which is the full range of
            /// a four-bit number, yet the field is still read and written as a whole byte.
            /// </summary>
            kEKS_DestinationSTAsDAK = 0,
            kEKS_NMK_KnownToSTA     = 1,
            kEKS_TEK2               = 2,
            kEKS_TEK3               = 3,
            kEKS_TEK4               = 4,
            kEKS_TEK5               = 5,
            kEKS_TEK6               = 6,
            kEKS_TEK7               = 7,
            kEKS_TEK8               = 8,
            kEKS_TEK9               = 9,
            kEKS_TEK10              = 10,
            kEKS_TEK11              = 11,
            kEKS_TEK12              = 12,
            kEKS_TEK13              = 13,
            kEKS_TEK14              = 14,
            kEKS_NoKey              = 15,
        }

        /// <summary>
        /// The whole byte is taken, not just its low four bits, so a byte such as 0x1F decodes to
        /// 31 rather than to kEKS_NoKey.
        /// </summary>
        public static int ReadEncryptionKeySelect(byte[] buf, int offset, out EncryptionKeySelect val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset];
            val = (EncryptionKeySelect)tmp;

            return offset + 1;
        }

        public static int WriteEncryptionKeySelect(byte[] buf, int offset, EncryptionKeySelect val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;

            return offset + 1;
        }

        public static int GetEncryptionKeySelectSize(EncryptionKeySelect val) { return 1; }

        /// <summary>
        /// Every value 0–15 has a case, so "Unknown" is returned only for decoded values of 16 or
        /// more.
        /// </summary>
        public static string DescribeEncryptionKeySelect(EncryptionKeySelect eks)
        {
            switch (eks)
            {
                case EncryptionKeySelect.kEKS_DestinationSTAsDAK: return "kEKS_DestinationSTAsDAK";
                case EncryptionKeySelect.kEKS_NMK_KnownToSTA: return "kEKS_NMK_KnownToSTA";
                case EncryptionKeySelect.kEKS_TEK2: return "kEKS_TEK2";
                case EncryptionKeySelect.kEKS_TEK3: return "kEKS_TEK3";
                case EncryptionKeySelect.kEKS_TEK4: return "kEKS_TEK4";
                case EncryptionKeySelect.kEKS_TEK5: return "kEKS_TEK5";
                case EncryptionKeySelect.kEKS_TEK6: return "kEKS_TEK6";
                case EncryptionKeySelect.kEKS_TEK7: return "kEKS_TEK7";
                case EncryptionKeySelect.kEKS_TEK8: return "kEKS_TEK8";
                case EncryptionKeySelect.kEKS_TEK9: return "kEKS_TEK9";
                case EncryptionKeySelect.kEKS_TEK10: return "kEKS_TEK10";
                case EncryptionKeySelect.kEKS_TEK11: return "kEKS_TEK11";
                case EncryptionKeySelect.kEKS_TEK12: return "kEKS_TEK12";
                case EncryptionKeySelect.kEKS_TEK13: return "kEKS_TEK13";
                case EncryptionKeySelect.kEKS_TEK14: return "kEKS_TEK14";
                case EncryptionKeySelect.kEKS_NoKey: return "kEKS_NoKey";
                default: return "Unknown";
            }
        }

        // Link Stats Enums
        public enum LinkMcontrol
        {
            /// <summary>
            /// Two one-byte control values, 0x00 and 0x01.
            /// </summary>
            kLinkControl_Read   = 0x00,
            kLinkControl_Clear  = 0x01,
        }

        /// <summary>
        /// Consumes one byte and returns offset + 1; values other than 0 and 1 pass through
        /// unchecked.
        /// </summary>
        public static int ReadLinkMcontrol(byte[] buf, int offset, out LinkMcontrol val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset];
            val = (LinkMcontrol)tmp;

            return offset + 1;
        }

        public static int WriteLinkMcontrol(byte[] buf, int offset, LinkMcontrol val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;

            return offset + 1;
        }

        public static int GetLinkMcontrolSize(LinkMcontrol val) { return 1; }

        /// <summary>
        /// Returns "Unknown" for any control byte other than 0x00 and 0x01.
        /// </summary>
        public static string DescribeLinkMcontrol(LinkMcontrol linkControl)
        {
            switch (linkControl)
            {
                case LinkMcontrol.kLinkControl_Read: return "kLinkControl_Read";
                case LinkMcontrol.kLinkControl_Clear: return "kLinkControl_Clear";
                default: return "Unknown";
            }
        }

        /// <summary>
        /// Only one value, 0xFA, is named; any other link id byte is still legal for the cast but
        /// has no member name.
        /// </summary>
        public enum LinkId
        {
            kLinkId_SumOfAllStatsForPeer  = 0xFA
        }

        /// <summary>
        /// The cast keeps any byte 0–255, so a numeric link id other than 0xFA is carried through
        /// as an unnamed LinkId and can be written back unchanged by WriteLinkId.
        /// </summary>
        public static int ReadLinkId(byte[] buf, int offset, out LinkId val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset];
            val = (LinkId)tmp;

            return offset + 1;
        }

        public static int WriteLinkId(byte[] buf, int offset, LinkId val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;

            return offset + 1;
        }

        public static int GetLinkIdSize(LinkId val) { return 1; }

        /// <summary>
        /// With a single named value, an if/else does the job of a switch: 0xFA yields its
        /// identifier text and every other id yields "Unknown".
        /// </summary>
        public static string DescribeLinkId(LinkId linkId)
        {
            if (linkId == LinkId.kLinkId_SumOfAllStatsForPeer)
            {
                return "kLinkId_SumOfAllStatsForPeer";
            }
            else
            {
                return "Unknown";
            }
        }

        /// <summary>
        /// Directions are 0x00, 0x01 and 0x02 in one byte.
        /// </summary>
        public enum LinkStatsDirection
        {
            kLinkDirection_TX   = 0x00,
            kLinkDirection_RX   = 0x01,
            kLinkDirection_TXRX = 0x02
        }

        /// <summary>
        /// Reads buf[offset] only; a byte above 0x02 becomes an unnamed direction.
        /// </summary>
        public static int ReadLinkStatsDirection(byte[] buf, int offset, out LinkStatsDirection val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset];
            val = (LinkStatsDirection)tmp;

            return offset + 1;
        }

        public static int WriteLinkStatsDirection(byte[] buf, int offset, LinkStatsDirection val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;

            return offset + 1;
        }

        public static int GetLinkStatsDirectionSize(LinkStatsDirection val) { return 1; }

        /// <summary>
        /// Maps each of the three directions to its identifier text; any other value gives
        /// "Unknown".
        /// </summary>
        public static string DescribeLinkStatsDirection(LinkStatsDirection direction)
        {
            switch (direction)
            {
                case LinkStatsDirection.kLinkDirection_TX: return "kLinkDirection_TX";
                case LinkStatsDirection.kLinkDirection_RX: return "kLinkDirection_RX";
                case LinkStatsDirection.kLinkDirection_TXRX: return "kLinkDirection_TXRX";
                default: return "Unknown";
            }
        }

        /// <summary>
        /// The codes are not contiguous: after 0x00–0x02 they jump to 0x10 and 0x20, so bytes such
        /// as 0x03 or 0x11 decode to unnamed statuses.
        /// </summary>
        public enum LinkStatsStatus
        {
            kLinkStats_Success             = 0x00,
            kLinkStats_InvalidControl      = 0x01,
            kLinkStats_InvalidDirection    = 0x02,
            kLinkStats_InvalidLink         = 0x10,
            kLinkStats_InvalidMAC          = 0x20
        }

        /// <summary>
        /// Same one-byte reader as the other statuses; the returned offset is offset + 1.
        /// </summary>
        public static int ReadLinkStatsStatus(byte[] buf, int offset, out LinkStatsStatus val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset];
            val = (LinkStatsStatus)tmp;

            return offset + 1;
        }

        public static int WriteLinkStatsStatus(byte[] buf, int offset, LinkStatsStatus val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;

            return offset + 1;
        }

        public static int GetLinkStatsStatusSize(LinkStatsStatus val) { return 1; }

        /// <summary>
        /// Only the five listed codes get names; the gaps between 0x02, 0x10 and 0x20 all print as
        /// "Unknown".
        /// </summary>
        public static string DescribeLinkStatsStatus(LinkStatsStatus status)
        {
            switch (status)
            {
                case LinkStatsStatus.kLinkStats_Success: return "kLinkStats_Success";
                case LinkStatsStatus.kLinkStats_InvalidControl: return "kLinkStats_InvalidControl";
                case LinkStatsStatus.kLinkStats_InvalidDirection: return "kLinkStats_InvalidDirection";
                case LinkStatsStatus.kLinkStats_InvalidLink: return "kLinkStats_InvalidLink";
                case LinkStatsStatus.kLinkStats_InvalidMAC: return "kLinkStats_InvalidMAC";
                default: return "Unknown";
            }
        }

        // Module Operation Enums
        public enum ModOpType
        {
            /// <summary>
            /// Every listed value fits in one byte, but this field is two bytes wide on the wire,
            /// so the high byte is zero when these values are written.
            /// </summary>
            kModOp_ReadModuleFromMemory = 0x00,
            kModOp_ReadModuleFromNVM    = 0x01,
            kModOp_StartWriteSession    = 0x10,
            kModOp_WriteModuleToMemory  = 0x11,
            kModOp_CommitModuleToNVM    = 0x12
        }

        /// <summary>
        /// Two-byte little-endian read. For bytes 0x12,0x00: tmp becomes 0x00, then (0x00 &lt;&lt;
        /// 8) | 0x12 = 0x0012, which is kModOp_CommitModuleToNVM. A nonzero second byte gives a
        /// value no member matches.
        /// </summary>
        public static int ReadModOpType(byte[] buf, int offset, out ModOpType val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset+1];
            tmp = (tmp << 8) | buf[offset];
            val = (ModOpType)tmp;

            return offset + 2;
        }

        /// <summary>
        /// Writes the low byte first and the high byte second, matching ReadModOpType; for
        /// kModOp_StartWriteSession the two bytes are 0x10, 0x00.
        /// </summary>
        public static int WriteModOpType(byte[] buf, int offset, ModOpType val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;
            buf[offset+1] = (byte)((tmp >> 8) & 0xFF) ;

            return offset + 2;
        }

        /// <summary>
        /// Two bytes, unlike most of the neighbouring one-byte fields; treating this field as one
        /// byte would shift every later offset in a message by one.
        /// </summary>
        public static int GetModOpTypeSize(ModOpType val) { return 2; }

        public static string DescribeModOpType(ModOpType type)
        {
            switch (type)
            {
                case ModOpType.kModOp_ReadModuleFromMemory: return "kModOp_ReadModuleFromMemory";
                case ModOpType.kModOp_ReadModuleFromNVM: return "kModOp_ReadModuleFromNVM";
                case ModOpType.kModOp_StartWriteSession: return "kModOp_StartWriteSession";
                case ModOpType.kModOp_WriteModuleToMemory: return "kModOp_WriteModuleToMemory";
                case ModOpType.kModOp_CommitModuleToNVM: return "kModOp_CommitModuleToNVM";
                default: return "Unknown";
            }
        }

        /// <summary>
        /// Two-byte status codes with gaps: 0x0013, 0x0015 and 0x0016 lie inside the listed range
        /// but have no member.
        /// </summary>
        public enum ModOpStatus
        {
            kModOpStatus_Success                = 0x0000,
            kModOpStatus_InvalidNumModOps       = 0x0010,
            kModOpStatus_InvalidModOpID         = 0x0011,
            kModOpStatus_InvalidSessionID       = 0x0012,
            kModOpStatus_ModuleIDNotFound       = 0x0014,
            kModOpStatus_InvalidDataLength      = 0x0017
        }

        /// <summary>
        /// Assembles the status exactly as ReadModOpType does, from buf[offset] (low) and
        /// buf[offset+1] (high), and returns offset + 2.
        /// </summary>
        public static int ReadModOpStatus(byte[] buf, int offset, out ModOpStatus val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset+1];
            tmp = (tmp << 8) | buf[offset];
            val = (ModOpStatus)tmp;

            return offset + 2;
        }

        /// <summary>
        /// Stores the status low byte first; for kModOpStatus_InvalidDataLength (0x0017) the bytes
        /// are 0x17, 0x00.
        /// </summary>
        public static int WriteModOpStatus(byte[] buf, int offset, ModOpStatus val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;
            buf[offset+1] = (byte)((tmp >> 8) & 0xFF) ;

            return offset + 2;
        }

        public static int GetModOpStatusSize(ModOpStatus val) { return 2; }

        /// <summary>
        /// Only the six listed status codes get names; every other 16-bit value, including those
        /// inside the gaps, gives "Unknown".
        /// </summary>
        public static string DescribeModOpStatus(ModOpStatus status)
        {
            switch (status)
            {
                case ModOpStatus.kModOpStatus_Success: return "kModOpStatus_Success";
                case ModOpStatus.kModOpStatus_InvalidNumModOps: return "kModOpStatus_InvalidNumModOps";
                case ModOpStatus.kModOpStatus_InvalidModOpID: return "kModOpStatus_InvalidModOpID";
                case ModOpStatus.kModOpStatus_InvalidSessionID: return "kModOpStatus_InvalidSessionID";
                case ModOpStatus.kModOpStatus_ModuleIDNotFound: return "kModOpStatus_ModuleIDNotFound";
                case ModOpStatus.kModOpStatus_InvalidDataLength: return "kModOpStatus_InvalidDataLength";
                default: return "Unknown";
            }
        }

        // Host Action Enums
        public enum HostActionReq
        {
            /// <summary>
            /// Six consecutive values 0x00–0x05, stored in one byte.
            /// </summary>
            HA_BootloaderReadyForHostLoad  = 0x00,
            HA_FirmwareUpgradeReady        = 0x01,
            HA_PIBUpgradeReady             = 0x02,
            HA_FirmwareAndPIBUpgradeReady  = 0x03,
            HA_SDRAMConfiguration          = 0x04,
            HA_ResetToFactory              = 0x05
        }

        /// <summary>
        /// Reads buf[offset] alone; a byte of 0x06 or more becomes an unnamed request.
        /// </summary>
        public static int ReadHostActionReq(byte[] buf, int offset, out HostActionReq val)
        {
            uint tmp = 0;
            tmp = (tmp << 8) | buf[offset];
            val = (HostActionReq)tmp;

            return offset + 1;
        }

        public static int WriteHostActionReq(byte[] buf, int offset, HostActionReq val)
        {
            uint tmp = (uint)val;
            buf[offset]   = (byte)((tmp >> 0) & 0xFF) ;

            return offset + 1;
        }

        public static int GetHostActionReqSize(HostActionReq val) { return 1; }

        /// <summary>
        /// Each of the six requests maps to its identifier text; unlisted values give "Unknown".
        /// </summary>
        public static string DescribeHostActionReq(HostActionReq request)
        {
            switch (request)
            {
                case HostActionReq.HA_BootloaderReadyForHostLoad: return "HA_BootloaderReadyForHostLoad";
                case HostActionReq.HA_FirmwareUpgradeReady: return "HA_FirmwareUpgradeReady";
                case HostActionReq.HA_PIBUpgradeReady: return "HA_PIBUpgradeReady";
                case HostActionReq.HA_FirmwareAndPIBUpgradeReady: return "HA_FirmwareAndPIBUpgradeReady";
                case HostActionReq.HA_SDRAMConfiguration: return "HA_SDRAMConfiguration";
                case HostActionReq.HA_ResetToFactory: return "HA_ResetToFactory";
                default: return "Unknown";
            }
        }
    }
