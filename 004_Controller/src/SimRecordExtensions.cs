  /// <summary>
  /// Classifies SIM data records: a 16-byte record at address 0x400 is the header, and any
  /// zero-length record is an end marker.
  /// </summary>
  static class SimRecordExtensions {
    public static bool IsHeaderRecord(this SimRecordData data) {
      return data.dataDestinationAddress == 0x400 && data.length == 0x10;
    }

    public static bool IsEndRecord(this SimRecordData data) {
      return data.length == 0;
    }
  }
