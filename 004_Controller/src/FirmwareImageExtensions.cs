/*
 * Computes a checksum over a firmware image laid out as in memory, and maps an image's interface
 * to a hardware kind.
 */
using System.Linq;

public static class FirmwareImageExtensions
{
    public static uint ToImageBytes(this IRecordInfo self)
    {
        // check_sum is the address cursor and starts at the image start. The running checksum
        // starts from the header bytes.
        var check_sum = self.Length;
        var checksum = Checksum.CalculateCheckSum(self.Header.Bytes);
        foreach (var part in self.ImageParts.OrderBy(p => p.CurrentAddress))
        {
            // add fill in
            if (check_sum != part.CurrentAddress)
            {
                // Gaps are filled with 0xFF bytes. Example: cursor 17600 and a part at 18000 add
                // 400 fill bytes, then the part's data, and the cursor moves to the part's end.
                var fill_in = FillInBytes(part.CurrentAddress - check_sum);
                checksum = Checksum.CalculateCheckSum(fill_in, checksum);
            }

            // add part
            checksum = Checksum.CalculateCheckSum(part.Data, checksum, part.DataLength);
            check_sum = part.CurrentAddress + part.DataLength;
        }

        if (check_sum != self.ImageEnd)
        {
            // Pads with 0xFF from the last part's end up to ImageEnd.
            var final = FillInBytes(self.ImageEnd - check_sum);
            checksum = Checksum.CalculateCheckSum(final, checksum);
        }

        return checksum;
    }

    private static byte[] FillInBytes(uint uint_size)
    {
        return Enumerable.Repeat((byte)0xFF, (int)uint_size).ToArray();
    }

    public static ProtocolEnums.HardwareType GetHardwareKind(this IRecordInfo self)
    {
        // Every case, including default, returns DB9.
        switch (self.MessageInterface)
        {
            case ProtocolEnums.ImageInterface.DIRECT:
            {
                return ProtocolEnums.HardwareType.DB9;
            }
            case ProtocolEnums.ImageInterface.SATELLITE:
            {
                return ProtocolEnums.HardwareType.DB9;
            }
            default:
            {
                return ProtocolEnums.HardwareType.DB9;
            }
        }
    }
}
