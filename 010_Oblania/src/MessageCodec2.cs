/// <summary>
/// Encodes two protocol enumerations, a message kind and a silence option, each as exactly one
/// byte, and maps their values to display names. The read and write helpers take a byte array and
/// an offset and return the offset just past that byte, so callers can chain them. The length
/// helpers report that fixed size so callers can size buffers before writing.
/// </summary>
public class MessageCodec2 {

  public enum LPMessage : int {
    LP_WhosOutThere = 0,
    LP_WhosOutThereResp = 1,
    LP_NetworkJoinNotify = 9,
    LP_SilenceNotifies = 10,
    LP_RequestRepeaterState = 11,
  }
  public enum LPSilenceEnum : int {
    kLPSilenceEnum_unsilence = 0,
    kLPSilenceEnum_silence = 1,
    kLPSilenceEnum_silenceAndSignalDuplicatePositionError = 2,
  }
  public static int ReadMessage(byte[] buffer, int offset, out MessageCodec2.LPMessage value) {
    uint raw = 0;
    // Starting from zero, the shift is a no-op, so raw is just the one byte at offset, from 0 to
    // 255.
    raw = (raw << 8) | buffer[offset];
    // There is no range check: a byte with no named member, such as 5, still becomes an LPMessage
    // value, and MessageName reports it as unknown.
    value = (MessageCodec2.LPMessage)(int)raw;
    return offset+1;
  }

  public static int WriteMessage(byte[] buffer, int offset, MessageCodec2.LPMessage value) {
    uint raw = (uint)(int)value;
    // Only the low 8 bits are stored, so LP_NetworkJoinNotify (9) is written as the byte 0x09.
    buffer[offset] = (byte)(raw & 0xff);
    return offset+1;
  }

  public static int MessageLength(MessageCodec2.LPMessage value) {
    // This is fixed at one byte for every kind, matching the single byte that WriteMessage stores.
    return 1;
  }

  public static string MessageName(MessageCodec2.LPMessage value) {
    switch(value) {
    case LPMessage.LP_WhosOutThere: return "LP_WhosOutThere";
    case LPMessage.LP_WhosOutThereResp: return "LP_WhosOutThereResp";
    case LPMessage.LP_NetworkJoinNotify: return "LP_NetworkJoinNotify";
    case LPMessage.LP_SilenceNotifies: return "LP_SilenceNotifies";
    case LPMessage.LP_RequestRepeaterState: return "LP_RequestRepeaterState";
    default: return "unknown";
    }
  }
  public static int ReadSilence(byte[] buffer, int offset, out MessageCodec2.LPSilenceEnum value) {
    uint raw = 0;
    raw = (raw << 8) | buffer[offset];
    // As with message kinds, bytes 3 to 255 yield unnamed LPSilenceEnum values rather than an
    // error.
    value = (MessageCodec2.LPSilenceEnum)(int)raw;
    return offset+1;
  }

  public static int WriteSilence(byte[] buffer, int offset, MessageCodec2.LPSilenceEnum value) {
    uint raw = (uint)(int)value;
    buffer[offset] = (byte)(raw & 0xff);
    return offset+1;
  }

  public static int SilenceLength(MessageCodec2.LPSilenceEnum value) {
    return 1;
  }

  public static string SilenceName(MessageCodec2.LPSilenceEnum value) {
    switch(value) {
    case LPSilenceEnum.kLPSilenceEnum_unsilence: return "kLPSilenceEnum_unsilence";
    case LPSilenceEnum.kLPSilenceEnum_silence: return "kLPSilenceEnum_silence";
    case LPSilenceEnum.kLPSilenceEnum_silenceAndSignalDuplicatePositionError: return "kLPSilenceEnum_silenceAndSignalDuplicatePositionError";
    default: return "unknown";
    }
  }
}
