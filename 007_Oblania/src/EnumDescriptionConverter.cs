/*
 * Converts between enum values and display text. A member's DescriptionAttribute text is used when
 * it has one, and its field name otherwise. Static helpers do the reflection lookups, and the
 * TypeConverter overrides route string conversions through them. Other cases fall back to the base
 * EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Converts enum values to and from the text of their Description attributes.
/// </summary>
public class EnumDescriptionConverter : EnumConverter
{
    protected Type enumType;

    public static string GetDescription(Enum value)
    {
        FieldInfo field = value.GetType().GetField(value.ToString());
        // Only the first DescriptionAttribute counts. A member without one is shown by its name.
        DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
        if (attributes.Length > 0)
            return attributes[0].Description;

        return value.ToString();
    }

    public static string GetDescriptionByName(Type type, string name)
    {
        FieldInfo field = type.GetField(name);
        DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
        if (attributes.Length > 0)
            return attributes[0].Description;

        return name;
    }

    public static object GetEnumValueByDescription(Type type, string description)
    {
        // Each field is matched on its description or its name, so either text resolves to the
        // member. A string that matches nothing is returned unchanged, so callers may get a string
        // back instead of an enum value.
        foreach (FieldInfo field in type.GetFields())
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length > 0 && attributes[0].Description == description)
                return field.GetValue(field.Name);

            if (field.Name == description)
                return field.GetValue(field.Name);
        }

        return description;
    }

    public EnumDescriptionConverter(Type type)
        : base(type)
    {
        enumType = type;
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        if (value is Enum && destinationType == typeof(string))
            return GetDescription((Enum)value);

        // A string value is taken as a member name and mapped to its description.
        if (value is string && destinationType == typeof(string))
            return GetDescriptionByName(enumType, (string)value);

        return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        if (value is string)
            return GetEnumValueByDescription(enumType, (string)value);

        // An enum passed to ConvertFrom comes back as its description string, not as an enum.
        if (value is Enum)
            return GetDescription((Enum)value);

        return base.ConvertFrom(context, culture, value);
    }
}
