/*
 * Declares a disposable uploader that downloads, writes and uploads bytes under per-call
 * cancellation tokens; WriteMode.Create is 0, so an unset mode means Create.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.IoC;

public enum WriteMode {
    Create = 0,
    Append = 1,
    Overwrite = 2
}

public interface IUploader: IDisposable {
    CancellationTokenSource Cancellation { get; set; }
    Task DownloadAsync(Uri url, System.Threading.CancellationToken cancellationToken);
    Task WriteAsync(byte[] dataToSend, WriteMode mode, System.Threading.CancellationToken cancellationToken);
    Task<IUploadResult> UploadAsync(byte[] dataToSend, System.Threading.CancellationToken cancellationToken);
}
