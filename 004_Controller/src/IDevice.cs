/*
 * A device contract that exposes an error code, status, status code and text, along with ready,
 * busy and completion flags and a Task.
 */
using System.Threading.Tasks;

public interface IDevice
{
    int ErrorCode { get; }
    bool IsCompleted { get; }
    Oblania.Generated.OblaniaStatus Status { get; }
    StatusResponseHandler2.STATUS_CODE StatusCode { get; }
    string StatusText { get; }

    /// <summary>
    /// Connect has no return value, so its progress is seen through these members.
    /// </summary>
    void Connect();

    void WaitForCompletion();

    bool IsReady { get; }
    bool IsBusy { get; }
    Task Task { get; }
}
