using Oblania.Generated;
using Oblania.UI.Reporting;
using Oblania.Utils.Reporting;

/// <summary>
/// The outcome for one target of a device command (a device, an emitter, an address, a message
/// index) that did not go through. It is a report like the others (a device's reports are device
/// results too), so a ProvisioningException carries it among its errors and the publishing code
/// picks it out by its target.
/// </summary>
public class DeviceResult<T> : FileLogReport
{
    public DeviceResult(T value, string message = "") : base(message)
    {
        Value = value;
        Status = new OblaniaStatus(EnumCodec.OblaniaStatusCode.kStatus_NoStatusSet, 0);
    }

    /// <summary>
    /// The target the result is about.
    /// </summary>
    public T Value { get; private set; }

    /// <summary>
    /// The device's status reply; kStatus_NoStatusSet where none came back.
    /// </summary>
    public OblaniaStatus Status { get; set; }

    public string LongMessage { get; set; }
    public string LocalizedMessage { get; set; }
    public string ActionMessage { get; set; }
    public string Report { get; set; }

}

/// <summary>
/// A failed result with the texts it was raised with: its message, long message, localized
/// message, action and report, or a condition and the device's status reply.
/// </summary>
public class FailureResult<T> : DeviceResult<T>
{
    public FailureResult(T target) : this(target, "")
    {
    }

    public FailureResult(T target, string message, string longMessage = "", string localizedMessage = "", string actionMessage = "", string report = "")
        : base(target, message)
    {
        LongMessage = longMessage;
        LocalizedMessage = localizedMessage;
        ActionMessage = actionMessage;
        Report = report;
    }

    public FailureResult(T target, ErrorCondition condition, string message, string longMessage = "", string localizedMessage = "", string actionMessage = "", string report = "")
        : this(target, message, longMessage, localizedMessage, actionMessage, report)
    {
        ErrorCondition = condition;
    }

    public FailureResult(T target, string message, OblaniaStatus status) : this(target, message)
    {
        Status = status;
    }

    public FailureResult(T target, ErrorCondition condition, OblaniaStatus status) : this(target, condition, "")
    {
        Status = status;
    }

    public override string UserShortMessage { get { return FirstText(LocalizedMessage, Description); } }
    public override string UserLongMessageHeader { get { return FirstText(LongMessage, ErrorString); } }
    public override string UserLongMessage { get { return ActionMessage ?? ""; } }
    public override string InstallerShortMessage { get { return FirstText(ErrorString, Description); } }
    public override string InstallerLongMessageHeader { get { return FirstText(LongMessage, LocalizedMessage); } }
    public override string InstallerLongMessage { get { return FirstText(ActionMessage, Report); } }
    public override string EventMessage { get { return FirstText(Report, ErrorString + (Status != null && Status.oblaniaStatus != EnumCodec.OblaniaStatusCode.kStatus_NoStatusSet ? " " + Status : "")); } }
}
