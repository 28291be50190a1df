/*
 * Entry points that parse a firmware image from bytes or a file. Each one chooses which image
 * types are accepted by giving Parse an ImageBuilder with a particular loader chain. The File
 * variants read the whole file and pass the bytes on.
 */
using System.IO;

public static class ImageParserExtensions
{
    public static Outcome<IRecordInfo, string> LoadDefault(this IImageParser self, byte[] image)
    {
        // LoadDefault tries all three loaders, whereas LoadBootloader accepts only bootloader
        // images.
        return self.Parse(image, new ImageBuilder(new DefaultLoader()));
    }

    public static Outcome<IRecordInfo, string> LoadDefaultFile(this IImageParser self, string filename)
    {
        return self.LoadDefault(File.ReadAllBytes(filename));
    }

    public static Outcome<IRecordInfo, string> LoadApplication(this IImageParser self, byte[] image)
    {
        return self.Parse(image, new ImageBuilder(new ApplicationLoader()));
    }

    public static Outcome<IRecordInfo, string> LoadApplicationFile(this IImageParser self, string filename)
    {
        return self.LoadApplication(File.ReadAllBytes(filename));
    }

    public static Outcome<IRecordInfo, string> LoadBootloader(this IImageParser self, byte[] image)
    {
        return self.Parse(image, new ImageBuilder(new BootloaderLoader()));
    }

    public static Outcome<IRecordInfo, string> LoadBootloaderFile(this IImageParser self, string filename)
    {
        return self.LoadBootloader(File.ReadAllBytes(filename));
    }

    public static Outcome<IRecordInfo, string> LoadApplicationWithSignature(this IImageParser self, byte[] image, uint blockLengthBytes)
    {
        // blockLengthBytes only picks the loader set and is not passed on. Any nonzero value tries
        // the application rules, then the signed rules. 0 falls back to LoadDefault, which also
        // tries the bootloader rules.
        if (blockLengthBytes >= 1)
        {
            var nodeCreator = new CompositeLoader(
                new ApplicationLoader(),
                new SignedFirmwareLoader());

            return self.Parse(image, new ImageBuilder(nodeCreator));
        }

        return self.LoadDefault(image);
    }

    public static Outcome<IRecordInfo, string> LoadApplicationWithSignatureFile(this IImageParser self, string filename, uint blockLengthBytes)
    {
        return self.LoadApplicationWithSignature(File.ReadAllBytes(filename), blockLengthBytes);
    }
}
