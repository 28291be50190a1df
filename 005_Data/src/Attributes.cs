using System;

/// <summary>
/// Display metadata for enum fields; valid only on fields.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class LabelAttribute : Attribute
{
    /// <summary>
    /// Never assigned here, so it stays null.
    /// </summary>
    public static readonly LabelAttribute Default;

    /// <summary>
    /// Gets the display string of the enum
    /// </summary>
    public virtual string Label
    {
        get
        {
            return label;
        }
    }

    /// <summary>
    /// Gets the display string of the unit (optional)
    /// </summary>
    public virtual string Description
    {
        get
        {
            return description;
        }
    }

    /// <summary>
    /// Gets the description (optional)
    /// </summary>
    public virtual string Category
    {
        get
        {
            return category;
        }
    }
    /// <summary>
    /// Empty-string defaults are always replaced by the constructors, which may also pass null.
    /// </summary>
    private string category = "";
    private string label = "";
    private string description = "";

    public LabelAttribute(string label, string description, string category)
    {
        this.label = label;
        this.description = description;
        this.category = category;
    }
    public LabelAttribute(string label, string description)
        : this(label, description, "")
    {
    }

    /// <summary>
    /// With one argument, the label is also used as the description and the category is empty.
    /// </summary>
    public LabelAttribute(string label)
        : this(label, label, "")
    {
    }
}
