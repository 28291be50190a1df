using static Oblania.Types.dnjtzmvurv;

static class RecordExtensions
{
    public static bool IsHeaderRecord(this mnpsnfkdax rec)
    {
        // A record is a header record when it is at address 0x400 and has length 16.
        return rec.ararbpdsai == 0x400 && rec.ararbpdsaj == 16;
    }
    public static bool IsEmptyRecord(this mnpsnfkdax rec)
    {
        return rec.ararbpdsaj == 0;
    }
}
