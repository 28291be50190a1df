using Oblania.Controller.Response;

/// <summary>
/// Response to an attempt to transfer firmware to a device.
/// </summary>
public class ChecksumSetupHandler : SetupStatusHandler
{
    private byte[] missingDataLedger;

    /// <summary>
    /// The block ledger: a set bit for each block of the page the device holds.
    /// </summary>
    public byte[] Payload2
    {
        get { return this.missingDataLedger; }
    }

    /// <summary>
    /// The bit sum (integer representation 0-255) of the blocks the device holds
    /// </summary>
    public byte Checksum2 { get; set; }

    /// <summary>
    /// A page end reply records which blocks arrived; each set bit in the ledger stands for one block
    /// the device holds (FirmwareUpdater ends the page once the sum covers every block).
    /// </summary>
    protected override void ReadStatus(SetupMessage reply)
    {
        // The page end reply is 010's KeyedPacket: the status, then the 16-byte ledger.
        KeyedPacket response = reply.Payload as KeyedPacket;
        if (response == null)
            return;
        this.Command = reply.Command;
        this.Status7 = (STATUS_CODE) response.Index;
        // A null ledger would make the loop below throw.
        this.missingDataLedger = response.Key;
        this.Checksum2 = 0; // Bit sum is a sum of all blocks held

        // Loop through the ledger and count the blocks that are there...
        foreach (var chunk in this.missingDataLedger)
        {
            // Each byte adds its set bits: a ledger of 0xFF and 0x01 gives 9. The 16-byte ledger
            // has at most 128 bits set, so the byte sum never wraps.
            this.Checksum2 += BitsInByte(chunk);
        }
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
