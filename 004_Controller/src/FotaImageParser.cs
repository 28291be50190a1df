/*
 * Walks a hex-style firmware image record by record after checking its header's magic value.
 * Address records move the firmware builder's write position, and data records copy their payload
 * into it unless they are header or empty records. The raw bytes of every record go into a running
 * sum; at the end-of-file record, the two's complement of that sum must equal the stored checksum.
 * An invalid or unknown record type stops with an error; otherwise the builder's Finish result is
 * returned.
 */
using Oblania.Types;
using Oblania.Utils;
using Oblania.Utils.Restun;

using System.Net.Sockets;

using static Oblania.Types.GeneratedRecords;

/// <summary>
/// Parses a FOTA firmware image and verifies its checksum
/// </summary>
public class FotaImageParser :unnshajblb
{
    ///This is an implementation of engine for FOTA New Image
    public Outcome<IRecordInfo, string> Parse(byte[] data, unnshajbks firmware)
    {
        mnpsnfkdaw hex = new mnpsnfkdaw();

        int offset = hex.dfdiftwymr(data, 0);
        if (hex.mmvvtbxpvq != 0x7F494152) return ResultHelpers.crqdblgqeh<IRecordInfo, string>(string.Format(StringTable.Resolve(1572), hex.mmvvtbxpvq, 0x7F494152));

        // The sum starts with every header byte, from index 0 up to offset.
        uint csCxu = HexTotalChecksum(data, offset);
        while (offset < data.Length)
        {
            mnpsnfkdba rec = new mnpsnfkdba();
            // The record parser returns the position just past the record header, so hexBytes is
            // that header's length.
            int hexBytes = rec.nivbwwsayh(data, offset) - offset;

            switch (rec.pgjqgohdrc)
            {
                case mnpsnfkdav.RecordType.Address: csCxu += HexTotalChecksum(data, hexBytes, offset);
                    firmware.Seek(rec.pgjqgohdre.dqphefbiqe);
                    break;
                case mnpsnfkdav.RecordType.Data:
                    csCxu += HexTotalChecksum(data, hexBytes + (int)rec.pgjqgohdrd.Length, offset);
                    if (!rec.pgjqgohdrd.IsHeaderRecord() && !rec.pgjqgohdrd.IsEmptyRecord())
                    {
                        firmware.AddDataChunks(rec.pgjqgohdrd.Address, data, (int)(offset + hexBytes), rec.pgjqgohdrd.Length);
                    }
                    // The payload length is added here and hexBytes at the bottom of the loop, so
                    // offset moves past both header and data.
                    offset += (int)rec.pgjqgohdrd.Length;
                    break;
                case mnpsnfkdav.RecordType.EndOfFile:
                    csCxu += HexTotalChecksum(data, 1, offset);
                    // The negation is the two's complement, e.g. a sum of 5 gives 0xFFFFFFFB.
                    uint csBlock = ~csCxu + 1;
                    if (rec.pgjqgohdrf.jhqcgyniml != csBlock)
                        return ResultHelpers.crqdblgqeh<IRecordInfo, string>(string.Format(StringTable.Resolve(1646), csBlock, rec.pgjqgohdrf.jhqcgyniml));
                    break;
                case mnpsnfkdav.RecordType.Invalid:
                    return ResultHelpers.crqdblgqeh<IRecordInfo, string>(StringTable.Resolve(1617));
                default:
                    return ResultHelpers.crqdblgqeh<IRecordInfo, string>(string.Format(StringTable.Resolve(1702), (uint)rec.pgjqgohdrc));
            }

            offset += hexBytes;
        }

        return firmware.Finish();
    }
    private static uint HexTotalChecksum(byte[] data, int len, int index = 0)
    {
        uint cs = 0;
        for (int i = 0; i < len; i++)
        {
            cs += data[index + i];
        }
        return cs;
    }
}
