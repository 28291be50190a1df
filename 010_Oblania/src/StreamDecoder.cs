/*
 * Reads a header of a skipped flag, a compression flag and a length-prefixed block XORed with a
 * 4-byte key, then copies or decompresses the remaining bytes into a MemoryStream rewound to
 * position zero.
 */
using System.IO;

internal class StreamDecoder
{
    public static MemoryStream DecodeStream(Stream stream)
    {
        BinaryReader reader = new BinaryReader(stream);

        reader.ReadBoolean();
        bool compressed = reader.ReadBoolean();

        int filenameLength = reader.ReadUInt16();
        byte[] original = new byte[filenameLength];
        reader.Read(original, 0, filenameLength);

        byte[] xorKey = new byte[4];
        reader.Read(xorKey, 0, 4);

        for (int i = 0; i < filenameLength; i++)
        {
            // The key repeats every four bytes: byte 5 uses key byte 1.
            original[i] = (byte)(original[i]
                               ^ xorKey[i % 4]);
        }

        BinaryReader fileNameReader
         = new BinaryReader(new MemoryStream(original,
                                             false));
        // Decodes the block as a length-prefixed string and discards the result; the base stream
        // is already past it.
        fileNameReader.ReadString();

        MemoryStream decompressedStream = new MemoryStream();
        if (compressed)
        {
            StreamHelpers.kllralegdr(reader.BaseStream, decompressedStream);
        }
        else
        {
            CopyStream(reader.BaseStream, decompressedStream);
        }

        // Rewinding lets callers read the payload from its start.
        decompressedStream.Position = 0;
        return decompressedStream;
    }

    private static void CopyStream(Stream source,
                                   Stream destination)
    {
        // Copies in 4096-byte chunks until Read returns 0.
        byte[] buffer = new byte[4096];
        int bytesRead;
        while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
        {
            destination.Write(buffer, 0, bytesRead);
        }
    }
}
