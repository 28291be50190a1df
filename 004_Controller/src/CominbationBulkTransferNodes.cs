/*
 * The three loaders share one pattern. Each builds its image type from the header part and the
 * remaining frames and returns it as a success, or turns any exception from the image constructor
 * into a failure carrying the exception message. All format checks live in the image constructors.
 */
using System.Collections.Generic;

public class SignedFirmwareLoader : ITableQuery
{
    public Outcome<IRecordInfo, string> Create(uint blockLengthBytes, Frame2 imagePart, IEnumerable<Frame2> imageParts)
    {
        try
        {
            var creator = new SignedFirmwareImage(blockLengthBytes, imagePart, imageParts);
            return ResultHelpers.Ok<SignedFirmwareImage, string>(creator);
        }
        catch (System.Exception e)
        {
            return ResultHelpers.NotOk<IRecordInfo, string>(e.Message);
        }
    }
}

public class BootloaderLoader : ITableQuery
{
    public Outcome<IRecordInfo, string> Create(uint blockLengthBytes, Frame2 imagePart, IEnumerable<Frame2> imageParts)
    {
        try
        {
            var creator = new BootloaderImage(blockLengthBytes, imagePart, imageParts);
            return ResultHelpers.Ok<BootloaderImage, string>(creator);
        }
        catch (System.Exception e)
        {
            return ResultHelpers.NotOk<IRecordInfo, string>(e.Message);
        }
    }
}

internal class ApplicationLoader : ITableQuery
{
    public Outcome<IRecordInfo, string> Create(uint blockLengthBytes, Frame2 imagePart, IEnumerable<Frame2> imageParts)
    {
        try
        {
            var creator = new ApplicationImage(blockLengthBytes, imagePart, imageParts);
            return ResultHelpers.Ok<ApplicationImage, string>(creator);
        }
        catch (System.Exception e)
        {
            return ResultHelpers.NotOk<IRecordInfo, string>(e.Message);
        }
    }
}
