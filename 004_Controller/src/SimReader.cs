  /// <summary>
  /// Parses a SIM firmware file. It checks the header magic, then walks the records that follow,
  /// passing data records to an ISectionSink and keeping a running byte sum. A checksum record must
  /// equal the two's complement of that sum, and an end record passes its entry address to the
  /// sink. Bad magic, overlong data, null, unknown or mismatched records return a failure string.
  /// </summary>
  public class SimReader : IImageParser {
    private const uint SimFileMagic = 0x7F494152u;

    public Result<FirmwareImage, string> ParseSimFile(byte[] byteArray, ISectionSink loader) {
      int head;
      uint checksum;
      string failure;

      var fileHdr = new SimFileHeader();
      head = fileHdr.Read(byteArray, 0);
      if (fileHdr.magic != SimFileMagic) {
          failure = string.Format("Invalid SIM file; Read magic number {0}, expected {1}", fileHdr.magic, SimFileMagic);
          return ResultFactory.Failure<FirmwareImage, string>(failure);
      }
        
      // The running sum starts with every header byte, from offset 0 up to head.
      checksum = ChecksumBytes(byteArray, head);

      while (head < byteArray.Length) {
        var record = new SimRecordHeader();
        // Read returns the offset just past the record header, so rbytes is the header's own size.
        var rbytes = record.Read(byteArray, head) - head;

        switch(record.type) {
          case SimProtocol.RecordType.End:
            checksum += ChecksumBytes(byteArray, rbytes, head);
            loader.End(record.end.entryAddress);
            break;
          case SimProtocol.RecordType.Data:
            // The sum is done in long so a very large length cannot wrap around and pass the size
            // check.
            if ((long)head + rbytes + record.data.length > byteArray.Length) {
              failure = string.Format("SIM data record length {0} exceeds remaining file size", record.data.length);
              return ResultFactory.Failure<FirmwareImage, string>(failure);
            }
            checksum += ChecksumBytes(byteArray, rbytes + (int)record.data.length, head);
            // The 16-byte record at 0x400 and zero-length records count toward the checksum but
            // are not loaded.
            if( !record.data.IsHeaderRecord() && !record.data.IsEndRecord() ) {
              SectionExtensions.AddSectionChunks(loader, record.data.dataDestinationAddress, byteArray, head + rbytes, record.data.length);
            }
            // Skips the payload; the shared head += rbytes below then skips the record header.
            head += (int)record.data.length;
            break;
          case SimProtocol.RecordType.Checksum:
            // Only the first byte of the checksum record is added to the sum.
            checksum += ChecksumBytes(byteArray, 1, head);
            // Two's complement of the sum: a sum of 0x100 expects 0xFFFFFF00, so the sum plus the
            // stored value wraps to 0.
            uint adjustedChecksum = ~checksum+1;
            if (record.check.checksum != adjustedChecksum) {
              failure = string.Format("SIM checksums didn't match! Calculated {0}, Read {1}", adjustedChecksum, record.check.checksum);
              return ResultFactory.Failure<FirmwareImage, string>(failure);
            }
            break;
          case SimProtocol.RecordType.Null:
            return ResultFactory.Failure<FirmwareImage, string>("Invalid SIM record");
          default:
            failure = string.Format("Encountered unknown SIM record type {0}", (uint)record.type);
            return ResultFactory.Failure<FirmwareImage, string>(failure);
        }

        head += rbytes;
      }
      // Parsing continues past End and Checksum records until the bytes run out, and the sink then
      // builds the result.
      return loader.EndResult();
    }

    /// <summary>
    /// Unsigned sum of count bytes from start, which wraps silently on overflow.
    /// </summary>
    private static uint ChecksumBytes(byte[] byteArray, int count, int start = 0) {
      var checksum = 0u;
      for (var i=0; i<count; ++i) {
        checksum += byteArray[start+i];
      }
      return checksum;
    }
  }
