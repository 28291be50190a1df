/*
 * Reads display text for enum members through reflection. Each lookup finds the member's field by
 * name and returns a property of its first LabelAttribute, falling back to the member name. The
 * obsolete method reads the System.ComponentModel DescriptionAttribute instead. GetAttributeMap
 * builds the same lookup for every member of an enum type at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

/// <summary>
/// Класс для расширения возможностей Enum.
/// </summary>
public class EnumDescriptions
{
    /// <summary>
    ///  Метод для получения основного текста.
    /// Годится для использования вместе с ToString().
    /// </summary>
    /// <param name="val">Enum-переменная.</param>
    /// <returns>Возвращает значение Description из атрибута LabelAttribute.
    /// Если такового не существует, возвращается строковое значение перечисления.</returns>
    public static string GetPrimaryText(Enum val)
    {
        // val must be a single named member. A value such as 99 cast to the enum, or a combined
        // flags value, has a ToString with no matching field, so GetField returns null and the
        // next call throws NullReferenceException.
        FieldInfo fi = val.GetType().GetField(val.ToString());
        // Inherited attributes are not searched, and only the first element of the returned array
        // is read.
        LabelAttribute[] attributes = (LabelAttribute[]) fi.GetCustomAttributes(typeof(LabelAttribute), false);

        if (attributes.Length > 0)
            return attributes[0].Description;
        else
            return val.ToString();
    }

    /// <summary>
    ///  Метод для получения дополнительного текста.
    /// Годится для использования вместе с ToString().
    /// </summary>
    /// <param name="val">Enum-переменная.</param>
    /// <returns>Возвращает значение Label из атрибута LabelAttribute.
    /// Если такового не существует, возвращается строковое значение перечисления.</returns>
    public static string GetSecondaryText(Enum val)
    {
        FieldInfo fi = val.GetType().GetField(val.ToString());
        LabelAttribute[] attributes = (LabelAttribute[])fi.GetCustomAttributes(typeof(LabelAttribute), false);

        // Same lookup as GetPrimaryText, but reads Label; GetTertiaryText reads Category, and all
        // three fall back to the member name under the same precondition.
        if (attributes.Length > 0)
            return attributes[0].Label;
        else
            return val.ToString();
    }

    /// <summary>
    /// Метод для получения третьего текста.
    /// Годится для использования вместе с ToString().
    /// </summary>
    /// <param name="val">Enum-переменная.</param>
    /// <returns>Возвращает значение Category из атрибута LabelAttribute.
    /// Если такового не существует, возвращается строковое значение перечисления.</returns>
    public static string GetTertiaryText(Enum val)
    {
        FieldInfo fi = val.GetType().GetField(val.ToString());
        LabelAttribute[] attributes = (LabelAttribute[])fi.GetCustomAttributes(typeof(LabelAttribute), false);

        if (attributes.Length > 0)
            return attributes[0].Category;
        else
            return val.ToString();
    }

    /// <summary>
    /// метод для получения описания элемента перечисления
    /// </summary>
    /// <param name="val">Enum-элемент</param>
    /// <returns>Возвращает описание из атрибута DescriptionAttribute.
    /// Если такового не существует, возвращается строковое значение перечисления.</returns>
    [Obsolete("Method deprecated. Please use ExtendedDescriptionAttribute class for enum decorating and GetEnumFullName() or GetEnumExtendedDescription() in this class.")]
    public static string GetSystemDescription(Enum val)
    {
        FieldInfo fi = val.GetType().GetField(val.ToString());
        DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

        if (attributes.Length > 0)
            return attributes[0].Description;
        else
            return val.ToString();
    }

    /// <summary>
    /// Метод для получения словаря, содержащего все элементы определённого Enum.
    /// </summary>
    /// <typeparam name="T">Тип Enum.</typeparam>
    /// <returns>Возвращает словарь с элементами перечисления в качестве ключей
    ///          и их атрибутами LabelAttribute в качестве значений.</returns>
    public static Dictionary<T, LabelAttribute> GetAttributeMap<T>()
    {
        // T has no enum constraint, so a type argument that is not an enum is rejected here at run
        // time rather than by the compiler.
        if (!typeof(T).IsEnum) //если T - не Enum
        {
            throw new ArgumentException("T must be an enumerated type");
        }

        Dictionary<T, LabelAttribute> Attributes = new Dictionary<T, LabelAttribute>();

        Type i = typeof(T);
        // Enum.GetValues yields one entry per declared member, so two member names sharing one
        // numeric value give the same key twice and Dictionary.Add throws ArgumentException.
        foreach (T s in Enum.GetValues(i)) //получение атрибута LabelAttribute
        {
            LabelAttribute[] attribute = i.GetField(Enum.GetName(i, s)).GetCustomAttributes(typeof(LabelAttribute), false) as LabelAttribute[];
            // Members without a LabelAttribute are still added, mapped to null, so callers must
            // check the value before reading it.
            LabelAttribute attr = null;
            if (attribute != null && attribute.Length > 0)
            {
                attr = attribute[0];
            }
            Attributes.Add(s, attr);
        }
        return Attributes;
    }
}
