using System;

/// <summary>
/// Provides alternative, extended description to enum fields decorated with the attribute.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ExtendedDescriptionAttribute : Attribute
{
    /// <summary>
    /// Never assigned, so it stays null.
    /// </summary>
    public static readonly ExtendedDescriptionAttribute Empty;

    /// <summary>
    /// Full name of an enum. Usually in english, used in log output.
    /// </summary>
    public virtual string FullName
    {
        get { return _fullName; }
    }

    /// <summary>
    /// The alternative extended description.
    /// </summary>
    public virtual string RussianDescription
    {
        get { return _acceptanceName; }
    }

    /// <summary>
    /// Returns the third constructor argument, which is empty unless the three-argument form is
    /// used.
    /// </summary>
    public virtual string EngDescription
    {
        get { return _description; }
    }

    /// <summary>
    /// The main, primary description.
    /// </summary>
    private string _description = "";
    private string _fullName = "";
    private string _acceptanceName = "";

    public ExtendedDescriptionAttribute(string fullNameArg, string acceptanceNameArg, string descriptionArg)
    {
        _fullName = fullNameArg;
        _acceptanceName = acceptanceNameArg;
        _description = descriptionArg;
    }

    /// <summary>
    /// The second argument is stored as RussianDescription, not EngDescription.
    /// </summary>
    public ExtendedDescriptionAttribute(string fullNameArg, string descriptionArg)
        : this(fullNameArg, descriptionArg, "")
    {
    }

    /// <summary>
    /// One text serves as both FullName and RussianDescription.
    /// </summary>
    public ExtendedDescriptionAttribute(string descriptionArg)
        : this(descriptionArg, descriptionArg, "")
    {
    }
}
