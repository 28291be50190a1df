/*
 * Classifies firmware data records: a header record sits at address 0x400 with length 16, and an
 * empty record has length zero.
 */
using static Oblania.Types.GeneratedRecords;

static class RecordExtensions
{
    public static bool IsHeaderRecord(this FirmwareDataRecord rec)
    {
        return rec.Address == 0x400 && rec.Length == 16;
    }
    public static bool IsEmptyRecord(this FirmwareDataRecord rec)
    {
        return rec.Length == 0;
    }
}
