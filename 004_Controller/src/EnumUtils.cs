using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

/// <summary>
/// A utility class which provides general methods to access attributes or other information of an enum.
/// </summary>
public class EnumUtils
{
    /// <summary>
    /// Gets the alternative, extended description of an enum.
    /// </summary>
    /// <param name="value">Enum value for which the description is needed.</param>
    /// <returns>The extended description.</returns>
    public static string GetLabel(Enum value)
    {
        // GetField by name returns null for a value that matches no declared member, such as an
        // undefined or combined flags value, and the next call then throws.
        FieldInfo field = value.GetType().GetField(value.ToString());

        ExtendedDescriptionAttribute[] attribs = (ExtendedDescriptionAttribute[])field.GetCustomAttributes(
            typeof(ExtendedDescriptionAttribute), false);

        // Falls back to the member name when the field has no ExtendedDescriptionAttribute.
        return attribs.Length > 0 ? attribs[0].RussianDescription : value.ToString();
    }

    /// <summary>
	/// Метод устарел, необходимо добавить enum в ExtendedDescriptionAttribute
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    [Obsolete("Method deprecated. Please use ExtendedDescriptionAttribute class for enum decorating and GetEnumFullName() or GetEnumExtendedDescription() in this class.", false)]
    public static string GetDescription(Enum value)
    {
        // Same lookup as GetLabel, but it reads the standard DescriptionAttribute instead.
        FieldInfo field = value.GetType().GetField(value.ToString());

        DescriptionAttribute[] attribs = (DescriptionAttribute[])field.GetCustomAttributes(
            typeof(DescriptionAttribute), false);

        return attribs.Length > 0 ? attribs[0].Description : value.ToString();
    }

    /// <summary>
    /// Gets the full name of a enum.
    /// </summary>
    /// <param name="value">Enum value of which the full name is needed.</param>
    /// <returns>Full enum name.</returns>
    public static string GetShortLabel(Enum value)
    {
        // Returns FullName despite the method name; an undecorated member gives its own name.
        FieldInfo field = value.GetType().GetField(value.ToString());

        ExtendedDescriptionAttribute[] attribs = (ExtendedDescriptionAttribute[])field.GetCustomAttributes(
            typeof(ExtendedDescriptionAttribute), false);

        return attribs.Length > 0 ? attribs[0].FullName : value.ToString();
    }

    /// <summary>
    /// Gets the extended description of an enum.
    /// </summary>
    /// <param name="value">Enum value for which the description is needed.</param>
    /// <returns>The extended description.</returns>
    public static string GetGroup(Enum value)
    {
        // Returns EngDescription, which is the empty string for attributes built with one or two
        // arguments, and not the member name.
        FieldInfo field = value.GetType().GetField(value.ToString());

        ExtendedDescriptionAttribute[] attribs = (ExtendedDescriptionAttribute[])field.GetCustomAttributes(
            typeof(ExtendedDescriptionAttribute), false);

        return attribs.Length > 0 ? attribs[0].EngDescription : value.ToString();
    }

    /// <summary>
    /// Lists an enum's possible values sorted ascending. Use enum decoration with ExtendedDescriptionAttribute 
    /// methods to decorate possible values of enum you pass to this method.
    /// </summary>
    /// <typeparam name="T">Enum you'd like to list decorated properties for.</typeparam>
    /// <returns>A sorted list of enum values with decoration objects.</returns>
    public static Dictionary<T, ExtendedDescriptionAttribute> GetEnumAttributes<T>()
    {
        // Enum cannot be used as a generic constraint here, so the type is checked at run time.
        if (!typeof(T).IsEnum)
        {
            throw (new ArgumentException("Enum is expected"));
        }
        Dictionary<T, ExtendedDescriptionAttribute> valuesList = new Dictionary<T, ExtendedDescriptionAttribute>();
        ExtendedDescriptionAttribute[] attribs;
        Type myType = typeof(T);
        // The result of GetValues is an array of T at run time, so this cast succeeds; the values
        // come sorted by their unsigned magnitude.
        var vals = Enum.GetValues(myType) as T[];
        for (int i = 0; i < vals.Length; i++)
        {
            ExtendedDescriptionAttribute mdDesc = null;
            // Two members with the same value share one name, so the first attribute is read
            // twice; the Add below then throws on the duplicate key.
            attribs = myType.GetField(Enum.GetName(myType, vals[i])).
                GetCustomAttributes(typeof(ExtendedDescriptionAttribute), false)
                    as ExtendedDescriptionAttribute[];
            // Undecorated members are still listed, mapped to a null attribute.
            if (attribs != null && attribs.Length > 0)
            {
                mdDesc = attribs[0];
            }
            valuesList.Add(vals[i], mdDesc);
        }
        return valuesList;
    }
}
