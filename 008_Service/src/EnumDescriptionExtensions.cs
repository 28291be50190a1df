using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

/// <summary>
/// The display text of an enum member as the reports write it (its Description attribute, else its name).
/// </summary>
public static class EnumDescriptionExtensions
{
    public static string GetDescription(this Enum value)
    {
        // A value with alias names may print as any of them; the member is the first one declared.
        FieldInfo field = value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => value.Equals(f.GetValue(null)));
        if (field == null)
        {
            return value.ToString();
        }

        var description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
        return description != null ? description.Description : field.Name;
    }
}
