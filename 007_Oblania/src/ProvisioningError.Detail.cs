/// <summary>
/// A report's texts as the detail screen's dialogs and event log read them: Design Studio is the
/// installer's tool, so its dialogs show the installer's texts (short message as the title, the long message's header
/// and the long message as its advice); the event log gets the report's event text, and its source is the report's
/// class title. Each text stands under several names (the hub IP option and the channel change read them too).
/// </summary>
public abstract partial class ProvisioningError
{
    public string Title => InstallerShortMessage;

    public string ErrorType => InstallerShortMessage;

    public string Message => InstallerLongMessageHeader;

    public string Text => InstallerLongMessageHeader;

    public string Suggestion => InstallerLongMessage;

    public string Protip => InstallerLongMessage;

    public string EventText => EventMessage;

    public string ErrorText => EventMessage;

    public string Source => Description;

    public string ExceptionMessage => EventMessage;

    public string ErrorMessage => EventMessage;

    public string Help => InstallerLongMessage;
}
