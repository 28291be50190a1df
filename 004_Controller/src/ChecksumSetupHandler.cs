using Oblania.Controller.Response;

/// <summary>
/// Response to an attempt to transfer firmware to a device.
/// </summary>
public class ChecksumSetupHandler : SetupStatusHandler
{
    private byte[] missingDataLedger;

    /// <summary>
    /// The missing block ledger.
    /// </summary>
    public byte[] Payload2
    {
        get { return this.missingDataLedger; }
    }

    /// <summary>
    /// The bit sum (integer representation 0-255) of all of the missing data blocks
    /// </summary>
    public byte Checksum2 { get; set; }

    /// <summary>
    /// A page end reply records which blocks are missing; each set bit in the ledger stands for one
    /// missing block.
    /// </summary>
    internal override void HandleResponse(MessageHeader header, TransferFirmwarePageEnd response)
    {
        this.Command = ProtocolEnums.SetupCommand.FIRMWARE_TRANSFER_PAGE_END;
        this.Status7 = (STATUS_CODE) response.status;
        // A null ledger would make the loop below throw.
        this.missingDataLedger = response.missingDataLedger;
        this.Checksum2 = 0; // Bit sum is a sum of all blocks not found

        // Loop through the ledger and see what blocks aren't there...
        foreach (var chunk in this.missingDataLedger)
        {
            // The sum is a byte, so more than 255 missing blocks wraps around; for example, a
            // ledger of 0xFF and 0x01 gives 9.
            this.Checksum2 += BitsInByte(chunk);
        }

        SignalComplete(SuccessStatus);
    }

    /// <summary>
    /// A function to return the number of bits set in an integer.
    /// </summary>
    /// <param name="input">Input byte (8 bits)</param>
    /// <returns> Number of bits set in the input value</returns>
    private byte BitsInByte(byte input)
    {
        byte count = 0;
        for (int i = 0; i < 8; ++i)
        {
            if ((input & (1 << i)) != 0)
            {
                count++;
            }
        }
        return count;
    }
}
