using System;
using Oblania.Data;

/// <summary>
/// The display text of an enum member as the reports write it (its Description attribute, else its name).
/// </summary>
public static class EnumDescriptionExtensions
{
    public static string GetDescription(this Enum value)
    {
        return DescriptionAttributeHelper.GetEnumDescription(value);
    }
}
