using System;
using System.ComponentModel;
using System.Linq;
using Oblania.Utils.Reporting;

/// <summary>
/// A report of one failure in provisioning, publishing or diagnostics, as the screens show it: a
/// short title, a long message with its header, and the text written to the event log. The
/// report families of Oblania.UI.Reporting derive from it and fill these from their own texts.
/// </summary>
public abstract partial class ProvisioningError
{
    protected ProvisioningError(string message)
    {
        ErrorString = message ?? "";
        var title = (DescriptionAttribute)Attribute.GetCustomAttribute(GetType(), typeof(DescriptionAttribute));
        Description = title != null ? title.Description : GetType().Name;
    }

    /// <summary>
    /// The condition the report stands for.
    /// </summary>
    public ErrorCondition ErrorCondition { get; set; }

    /// <summary>
    /// The message the report was raised with.
    /// </summary>
    public string ErrorString { get; private set; }

    /// <summary>
    /// The title of the report's class ([Description]).
    /// </summary>
    public string Description { get; private set; }

    public abstract string UserShortMessage { get; }
    public abstract string UserLongMessageHeader { get; }
    public abstract string UserLongMessage { get; }
    public abstract string InstallerShortMessage { get; }
    public abstract string InstallerLongMessageHeader { get; }
    public abstract string InstallerLongMessage { get; }
    public abstract string EventMessage { get; }

    /// <summary>
    /// The first of the texts that is not empty, or "".
    /// </summary>
    protected static string FirstText(params string[] texts)
    {
        return texts.FirstOrDefault(t => !string.IsNullOrEmpty(t)) ?? "";
    }
}
