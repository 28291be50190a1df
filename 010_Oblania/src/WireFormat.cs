/// <summary>
/// Defines the enumerations carried on the wire and, for each one, a reader, a writer, a fixed size
/// and a display-name lookup. Every reader and writer takes a byte array and an offset and returns
/// the offset just past the field, so calls chain when a packet is built or parsed field by field.
/// Multi-byte values are big-endian, with the high byte first. The size functions ignore their
/// argument and return the byte count the paired reader and writer use: two for status codes,
/// operation kinds and target kinds, one for mode kinds and cloud event message types.
/// </summary>
public class WireFormat {
    public const int TimeoutSeconds=60;
    /// <summary>
    /// Status codes travel as two-byte big-endian numbers. Each value is explicit; 0 means no
    /// status and 0xFF, 255, marks an unknown status, which still fits in the two bytes with a zero
    /// high byte.
    /// </summary>
    public enum N4StatusCode:int {
        N4Status_NoStatus=0,
        N4Status_InvalidJSONPayload=1,
        N4Status_JSONToN4ObjectError=2,
        N4Status_NotFound=3,
        N4Status_InvalidObject=4,
        N4Status_InvalidRoute=5,
        N4Status_InvalidQuery=6,
        N4Status_InvalidWebRequestType=7,
        N4Status_NotImplemented=8,
        N4Status_OblaniaNetworkFail=9,
        N4Status_AlreadyProvisioned=10,
        N4Status_AlreadyDeprovisioned=11,
        N4Status_NotInProvisioningMode=12,
        N4Status_NotOnDeviceNetwork=13,
        N4Status_NoPANExists=14,
        N4Status_PANAlreadyExists=15,
        N4Status_InvalidPANChannel=16,
        N4Status_NetworkGenFailed=17,
        N4Status_PANNotEmpty=18,
        N4Status_SceneNotFound=19,
        N4Status_FirmwareUpdateAlreadyStarted=20,
        N4Status_FirmwareUpdateNotRunning=21,
        N4Status_AlreadyInProvisioningMode=22,
        N4Status_AlreadyInNormalMode=23,
        N4Status_GroupNameAlreadyInUse=24,
        N4Status_GroupDoesNotExist=25,
        N4Status_GroupIsNotEmpty=26,
        N4Status_GroupIsChild=27,
        N4Status_NotAControlTarget=28,
        N4Status_AlreadyAMember=29,
        N4Status_InvalidGroupRelationship=30,
        N4Status_AlreadyMarkedForDeletion=31,
        N4Status_UserAlreadyLoggedIn=32,
        N4Status_NoUserLoggedIn=33,
        N4Status_InternetConnectionError=34,
        N4Status_InvalidUserCredentials=35,
        N4Status_PublishingAlreadyRunning=36,
        N4Status_PublishingNotRunning=37,
        N4Status_InvalidOperationWhilePublishing=38,
        N4Status_InvalidOperationWhileFWUpdating=39,
        /// <summary>
        /// Declared out of numeric order, with 42 before 40 and 41; since every value is explicit,
        /// the wire number and not the declaration position identifies the member.
        /// </summary>
        N4Status_NoPublishingRequired=42,
        N4Status_AlreadyActivated=40,
        N4Status_AlreadyDeactivated=41,
        N4Status_InvalidLevelValue=43,
        N4Status_UseActionButtonOrFaceplateCmdInstead=44,
        N4Status_InvalidOperationInSlaveMode=45,
        N4Status_UserAlreadyExists=46,
        N4Status_UserDoesNotExist=47,
        N4Status_InvalidOperation=48,
        N4Status_PingFailed=49,
        N4Status_OblaniaControllerInitFailed=50,
        N4Status_InvalidOblaniaControllerKey=51,
        N4Status_InvalidUUID=52,
        N4Status_ResponseDeserializationFailed=53,
        N4Status_ResponseEmpty=54,
        N4Status_UnauthorizedAccessToGroup=55,
        N4Status_WebsocketHandleError=56,
        N4Status_BufferFull=57,
        N4Status_StatusResponseTimeout=58,

        /// <summary>
        /// Written on the wire as bytes 0x00 0xFF.
        /// </summary>
        N4Status_UnknownStatus=0xFF 
    }
    /// <summary>
    /// Shifts in the first byte then the second, so bytes 0x00 0x05 give 5, InvalidRoute, and 0x01
    /// 0x00 give 256. Any 16-bit number is cast without checking, so an undeclared one such as 256
    /// becomes an enum value with no name. The buffer must hold index offset+1, or indexing throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int ReadStatusCode(byte[] buffer,int offset,out WireFormat.N4StatusCode status) {
        uint value=0;
        value = (value<<8) | (buffer[offset]);
        value = (value<<8) | (buffer[offset+1]);
        status=(WireFormat.N4StatusCode)value;
        return offset+2;
    }
    /// <summary>
    /// Writes the high byte then the low byte, and the masks keep only the low 16 bits of the
    /// value; StatusResponseTimeout, 58, becomes 0x00 0x3A.
    /// </summary>
    public static int WriteStatusCode(byte[] buffer,int offset,WireFormat.N4StatusCode status) {
        var value=(uint)status;
        buffer[offset] = (byte)((value>>8) & 0xff);
        buffer[offset+1] = (byte)(value & 0xff);
        return offset+2;
    }
    /// <summary>
    /// Fixed at 2 whatever status is passed, matching the two bytes ReadStatusCode and
    /// WriteStatusCode move.
    /// </summary>
    public static int GetStatusCodeSize(WireFormat.N4StatusCode status) { return 2; }
    /// <summary>
    /// Maps each declared status to a looked-up display string; a value with no case, such as an
    /// undeclared number read from the wire, takes the default lookup that every name function in
    /// this class shares.
    /// </summary>
    public static string GetStatusCodeName(WireFormat.N4StatusCode status) {
        switch(status) {
            case WireFormat.N4StatusCode.N4Status_NoStatus: return StringLookup.GetString(83374);
            case WireFormat.N4StatusCode.N4Status_InvalidJSONPayload: return StringLookup.GetString(83356);
            case WireFormat.N4StatusCode.N4Status_JSONToN4ObjectError: return StringLookup.GetString(83568);
            case WireFormat.N4StatusCode.N4Status_NotFound: return StringLookup.GetString(83541);
            case WireFormat.N4StatusCode.N4Status_InvalidObject: return StringLookup.GetString(83523);
            case WireFormat.N4StatusCode.N4Status_InvalidRoute: return StringLookup.GetString(83514);
            case WireFormat.N4StatusCode.N4Status_InvalidQuery: return StringLookup.GetString(83476);
            case WireFormat.N4StatusCode.N4Status_InvalidWebRequestType: return StringLookup.GetString(83470);
            case WireFormat.N4StatusCode.N4Status_NotImplemented: return StringLookup.GetString(83681);
            case WireFormat.N4StatusCode.N4Status_OblaniaNetworkFail: return StringLookup.GetString(83673);
            case WireFormat.N4StatusCode.N4Status_AlreadyProvisioned: return StringLookup.GetString(83647);
            case WireFormat.N4StatusCode.N4Status_AlreadyDeprovisioned: return StringLookup.GetString(83603);
            case WireFormat.N4StatusCode.N4Status_NotInProvisioningMode: return StringLookup.GetString(83829);
            case WireFormat.N4StatusCode.N4Status_NotOnDeviceNetwork: return StringLookup.GetString(83796);
            case WireFormat.N4StatusCode.N4Status_NoPANExists: return StringLookup.GetString(83784);
            case WireFormat.N4StatusCode.N4Status_PANAlreadyExists: return StringLookup.GetString(83749);
            case WireFormat.N4StatusCode.N4Status_InvalidPANChannel: return StringLookup.GetString(83739);
            case WireFormat.N4StatusCode.N4Status_NetworkGenFailed: return StringLookup.GetString(83966);
            case WireFormat.N4StatusCode.N4Status_PANNotEmpty: return StringLookup.GetString(83924);
            case WireFormat.N4StatusCode.N4Status_SceneNotFound: return StringLookup.GetString(83905);
            case WireFormat.N4StatusCode.N4Status_FirmwareUpdateAlreadyStarted: return StringLookup.GetString(83896);
            case WireFormat.N4StatusCode.N4Status_FirmwareUpdateNotRunning: return StringLookup.GetString(83842);
            case WireFormat.N4StatusCode.N4Status_AlreadyInProvisioningMode: return StringLookup.GetString(82016);
            case WireFormat.N4StatusCode.N4Status_AlreadyInNormalMode: return StringLookup.GetString(81999);
            case WireFormat.N4StatusCode.N4Status_GroupNameAlreadyInUse: return StringLookup.GetString(81952);
            case WireFormat.N4StatusCode.N4Status_GroupDoesNotExist: return StringLookup.GetString(81923);
            case WireFormat.N4StatusCode.N4Status_GroupIsNotEmpty: return StringLookup.GetString(82150);
            case WireFormat.N4StatusCode.N4Status_GroupIsChild: return StringLookup.GetString(82143);
            case WireFormat.N4StatusCode.N4Status_NotAControlTarget: return StringLookup.GetString(82121);
            case WireFormat.N4StatusCode.N4Status_AlreadyAMember: return StringLookup.GetString(82092);
            case WireFormat.N4StatusCode.N4Status_InvalidGroupRelationship: return StringLookup.GetString(82052);
            case WireFormat.N4StatusCode.N4Status_AlreadyMarkedForDeletion: return StringLookup.GetString(82274);
            case WireFormat.N4StatusCode.N4Status_UserAlreadyLoggedIn: return StringLookup.GetString(82240);
            case WireFormat.N4StatusCode.N4Status_NoUserLoggedIn: return StringLookup.GetString(82213);
            case WireFormat.N4StatusCode.N4Status_InternetConnectionError: return StringLookup.GetString(82205);
            case WireFormat.N4StatusCode.N4Status_InvalidUserCredentials: return StringLookup.GetString(82426);
            case WireFormat.N4StatusCode.N4Status_PublishingAlreadyRunning: return StringLookup.GetString(82394);
            case WireFormat.N4StatusCode.N4Status_PublishingNotRunning: return StringLookup.GetString(82360);
            case WireFormat.N4StatusCode.N4Status_InvalidOperationWhilePublishing: return StringLookup.GetString(82330);
            case WireFormat.N4StatusCode.N4Status_InvalidOperationWhileFWUpdating: return StringLookup.GetString(82531);
            case WireFormat.N4StatusCode.N4Status_NoPublishingRequired: return StringLookup.GetString(82504);
            case WireFormat.N4StatusCode.N4Status_AlreadyActivated: return StringLookup.GetString(82474);
            case WireFormat.N4StatusCode.N4Status_AlreadyDeactivated: return StringLookup.GetString(82432);
            case WireFormat.N4StatusCode.N4Status_InvalidLevelValue: return StringLookup.GetString(82660);
            case WireFormat.N4StatusCode.N4Status_UseActionButtonOrFaceplateCmdInstead: return StringLookup.GetString(82651);
            case WireFormat.N4StatusCode.N4Status_InvalidOperationInSlaveMode: return StringLookup.GetString(82605);
            case WireFormat.N4StatusCode.N4Status_UserAlreadyExists: return StringLookup.GetString(82806);
            case WireFormat.N4StatusCode.N4Status_UserDoesNotExist: return StringLookup.GetString(82797);
            case WireFormat.N4StatusCode.N4Status_InvalidOperation: return StringLookup.GetString(82755);
            case WireFormat.N4StatusCode.N4Status_PingFailed: return StringLookup.GetString(82745);
            case WireFormat.N4StatusCode.N4Status_OblaniaControllerInitFailed: return StringLookup.GetString(82709);
            case WireFormat.N4StatusCode.N4Status_InvalidOblaniaControllerKey: return StringLookup.GetString(82928);
            case WireFormat.N4StatusCode.N4Status_InvalidUUID: return StringLookup.GetString(82911);
            case WireFormat.N4StatusCode.N4Status_ResponseDeserializationFailed: return StringLookup.GetString(82888);
            case WireFormat.N4StatusCode.N4Status_ResponseEmpty: return StringLookup.GetString(82835);
            case WireFormat.N4StatusCode.N4Status_UnauthorizedAccessToGroup: return StringLookup.GetString(82826);
            case WireFormat.N4StatusCode.N4Status_WebsocketHandleError: return StringLookup.GetString(97385);
            case WireFormat.N4StatusCode.N4Status_BufferFull: return StringLookup.GetString(97355);
            case WireFormat.N4StatusCode.N4Status_StatusResponseTimeout: return StringLookup.GetString(97319);
            case WireFormat.N4StatusCode.N4Status_UnknownStatus: return StringLookup.GetString(97286);
            default: return StringLookup.GetString(23269);
        }
    }
    /// <summary>
    /// Numbering starts at 1, so Choice2 is 2 and Choice3 is 3; a zero read from the wire matches
    /// no member and gets the default name.
    /// </summary>
    public enum OperationKind:int {
        Choice1=1,
        Choice2,
        Choice3,
    }
    /// <summary>
    /// Same two-byte big-endian decoding as ReadStatusCode, on one line; bytes 0x00 0x03 give
    /// Choice3.
    /// </summary>
    public static int ReadOperationKind(byte[] buffer,int offset,out WireFormat.OperationKind kind) {
        uint value=0;value=(value<<8) | (buffer[offset]);value=(value<<8) | (buffer[offset+1]);kind=(WireFormat.OperationKind)value;return offset+2;}
    /// <summary>
    /// Writes Choice1 as 0x00 0x01.
    /// </summary>
    public static int WriteOperationKind(byte[] buffer,int offset,WireFormat.OperationKind kind) {
        var value=(uint)kind;
        buffer[offset] = (byte)((value>>8) & 0xff);
        buffer[offset+1] = (byte)(value & 0xff);
        return offset+2;
    }
    /// <summary>
    /// Fixed at 2, matching the reader and writer above.
    /// </summary>
    public static int GetOperationKindSize(WireFormat.OperationKind kind) { return 2; }
    public static string GetOperationKindName(WireFormat.OperationKind kind) {
        switch(kind) {
            case WireFormat.OperationKind.Choice1: return StringLookup.GetString(97521);
            case WireFormat.OperationKind.Choice2: return StringLookup.GetString(97483);
            case WireFormat.OperationKind.Choice3: return StringLookup.GetString(97435);
            default: return StringLookup.GetString(23269);
        }
    }
    /// <summary>
    /// Mode kinds 0 to 3 travel in a single byte.
    /// </summary>
    public enum ModeKind:int {
        Slot0=0,
        Slot1,
        Slot2,
        Slot3,
    }
    /// <summary>
    /// Reads one byte; shifting the starting zero changes nothing, so the result is the byte
    /// itself, from 0 to 255, and only 0 to 3 name a declared member.
    /// </summary>
    public static int ReadModeKind(byte[] buffer,int offset,out WireFormat.ModeKind mode) {
        uint value=0;value=(value<<8) | (buffer[offset]);mode=(WireFormat.ModeKind)value;return offset+1;}
    /// <summary>
    /// Keeps only the low 8 bits; for the declared members 0 to 3 that is the whole value, so Slot2
    /// becomes the single byte 0x02.
    /// </summary>
    public static int WriteModeKind(byte[] buffer,int offset,WireFormat.ModeKind mode) {
        var value=(uint)mode;
        buffer[offset] = (byte)(value & 0xff);
        return offset+1;
    }
    /// <summary>
    /// Fixed at 1, matching the one byte ReadModeKind and WriteModeKind move.
    /// </summary>
    public static int GetModeKindSize(WireFormat.ModeKind mode) { return 1; }
    /// <summary>
    /// Unlisted values, from 4 to 255 when read from the wire, get the shared default name.
    /// </summary>
    public static string GetModeKindName(WireFormat.ModeKind mode) {
        switch(mode) {
            case WireFormat.ModeKind.Slot0: return StringLookup.GetString(97629);
            case WireFormat.ModeKind.Slot1: return StringLookup.GetString(97598);
            case WireFormat.ModeKind.Slot2: return StringLookup.GetString(97780);
            case WireFormat.ModeKind.Slot3: return StringLookup.GetString(97730);
            default: return StringLookup.GetString(23269);
        }
    }
    /// <summary>
    /// One-byte message type: EventLogEntry is 0 and WebSocketNotification follows as 1.
    /// </summary>
    public enum TCloudEventMessageType:int {
        kCloudEventMessage_EventLogEntry=0,
        kCloudEventMessage_WebSocketNotification,
    }
    /// <summary>
    /// Same single-byte decoding as ReadModeKind; returns offset+1.
    /// </summary>
    public static int ReadCloudEventMessageType(byte[] buffer,int offset,out WireFormat.TCloudEventMessageType messageType) {
        uint value=0;value=(value<<8) | (buffer[offset]);messageType=(WireFormat.TCloudEventMessageType)value;return offset+1;}
    /// <summary>
    /// Writes EventLogEntry as 0x00 and WebSocketNotification as 0x01.
    /// </summary>
    public static int WriteCloudEventMessageType(byte[] buffer,int offset,WireFormat.TCloudEventMessageType messageType) {
        var value=(uint)messageType;
        buffer[offset] = (byte)(value & 0xff);
        return offset+1;
    }
    /// <summary>
    /// Fixed at 1, matching the single-byte reader and writer.
    /// </summary>
    public static int GetCloudEventMessageTypeSize(WireFormat.TCloudEventMessageType messageType) { return 1; }
    public static string GetCloudEventMessageTypeName(WireFormat.TCloudEventMessageType messageType) {
        switch(messageType) {
            case WireFormat.TCloudEventMessageType.kCloudEventMessage_EventLogEntry: return StringLookup.GetString(97691);
            case WireFormat.TCloudEventMessageType.kCloudEventMessage_WebSocketNotification: return StringLookup.GetString(97912);
            default: return StringLookup.GetString(23269);
        }
    }
    /// <summary>
    /// Target kinds use two bytes on the wire even though the declared values 0 to 3 fit in one, so
    /// the first byte of every declared member is 0x00.
    /// </summary>
    public enum TargetKind:int {
        Target0=0,
        Target1,
        Target2,
        Target3,
    }
    /// <summary>
    /// Big-endian two-byte read like ReadStatusCode; bytes 0x00 0x02 give Target2, and bytes 0x01
    /// 0x00 give 256, which names no member.
    /// </summary>
    public static int ReadTargetKind(byte[] buffer,int offset,out WireFormat.TargetKind target) {
        uint value=0;value=(value<<8) | (buffer[offset]);value=(value<<8) | (buffer[offset+1]);target=(WireFormat.TargetKind)value;return offset+2;}
    /// <summary>
    /// Writes Target3 as 0x00 0x03.
    /// </summary>
    public static int WriteTargetKind(byte[] buffer,int offset,WireFormat.TargetKind target) {
        var value=(uint)target;
        buffer[offset] = (byte)((value>>8) & 0xff);
        buffer[offset+1] = (byte)(value & 0xff);
        return offset+2;
    }
    /// <summary>
    /// Fixed at 2, matching ReadTargetKind and WriteTargetKind.
    /// </summary>
    public static int GetTargetKindSize(WireFormat.TargetKind target) { return 2; }
    /// <summary>
    /// Returns a looked-up name for Target0 to Target3 and the shared default string for any other
    /// value.
    /// </summary>
    public static string GetTargetKindName(WireFormat.TargetKind target) {
        switch(target) {
            case WireFormat.TargetKind.Target0: return StringLookup.GetString(97857);
            case WireFormat.TargetKind.Target1: return StringLookup.GetString(97828);
            case WireFormat.TargetKind.Target2: return StringLookup.GetString(97793);
            case WireFormat.TargetKind.Target3: return StringLookup.GetString(98026);
            default: return StringLookup.GetString(23269);
        }
    }
}
