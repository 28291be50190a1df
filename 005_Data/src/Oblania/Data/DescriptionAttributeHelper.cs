/*
 * Reads display metadata attached to enum members by reflection. Each getter looks up the field
 * named by value.ToString() and takes the first attribute of the wanted type. It then returns one
 * property of that attribute, or the member's own name when the field has no such attribute.
 * GetEnumDescription reads the .NET DescriptionAttribute, while the other getters read
 * ExtendedDescriptionAttribute. GetAttributesForAllEnumValues does the same lookup for every
 * member of an enum type at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Oblania.Data
{
    /// <summary>
    /// A class to help with reading attribute metadata from property fields at runtime, 
    /// both for enum values, which have description and extended description attributes.
    /// This class manages both the old (.NET Description) and new (Oblania) metadata instructions.
    /// </summary>
    public class DescriptionAttributeHelper
    {
        /// <summary>
        /// Reads the abbreviated name from the specific value in the enum. The value passed in is what is parsed
        /// </summary>
        /// <param name="value">An enum value</param>
        /// <returns>Returns the display name for the value.</returns>
        public static string GetEnumAbbreviatedName(Enum value)
        {
            // The value must be one named member. A number the enum doesn't define, such as "7",
            // or a flags combination, such as "A, B", has no field of that name, so fi is null and
            // the next line throws. A null value throws here already.
            FieldInfo fi = value.GetType().GetField(value.ToString());

            // Inherited attributes are not searched, and if a field carries more than one
            // attribute only the first is used.
            ExtendedDescriptionAttribute[] attributes = (ExtendedDescriptionAttribute[])fi.GetCustomAttributes(typeof(ExtendedDescriptionAttribute), false);

            if (attributes.Length > 0)
                return attributes[0].AbbreviatedName;
            else
                return value.ToString();
        }

        /// <summary>
        /// Reads the description from the specific value in the enum. The value passed in is what is parsed
        /// </summary>
        /// <param name="value">An enum value</param>
        /// <returns>Returns the decorated attribute details, in this case, the description. This is meant for labels, so short.</returns>
        [Obsolete("Method deprecated. Please use ExtendedDescriptionAttribute class for enum decorating and GetEnumFullName() or GetEnumExtendedDescription() in this class.", false)]
        public static string GetEnumDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }

        /// <summary>
        /// Reads the full name from the specific value in the enum. The value passed in is what is parsed
        /// </summary>
        /// <param name="value">An enum value</param>
        /// <returns>Returns the extended full name description for the value. This is meant for alerts, so more formal </returns>
        public static string GetEnumFullName(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());

            ExtendedDescriptionAttribute[] attributes = (ExtendedDescriptionAttribute[])fi.GetCustomAttributes(typeof(ExtendedDescriptionAttribute), false);

            if (attributes.Length > 0)
                return attributes[0].FullName;
            else
                return value.ToString();
        }

        /// <summary>
        /// Reads the extended textual description from the specific value in the enum. The value passed in is what is parsed
        /// </summary>
        /// <param name="value">An enum value</param>
        /// <returns>Returns the extended description for the value.</returns>
        public static string GetEnumExtendedDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());

            ExtendedDescriptionAttribute[] attributes = (ExtendedDescriptionAttribute[])fi.GetCustomAttributes(typeof(ExtendedDescriptionAttribute), false);

            if (attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }

        /// <summary>
        /// Returns the enum attribute for every value of the enum instead of only the specified one,
        /// as a dictionary mapping each value to its attribute.
        /// </summary>
        /// <typeparam name="T">
        /// The enum to check. 
        /// </typeparam>
        public static Dictionary<T, ExtendedDescriptionAttribute> GetAttributesForAllEnumValues<T>()
        {
            // The check happens at run time because the method puts no enum constraint on T.
            if (!typeof(T).IsEnum)
                throw new ArgumentException("Type T must be an enum.");

            Dictionary<T, ExtendedDescriptionAttribute> returnMe = new Dictionary<T, ExtendedDescriptionAttribute>();
            ExtendedDescriptionAttribute[] attributes;
            T[] enumValues;

            System.Type type = typeof(T);
            // Enum.GetValues returns an array whose element type is the enum itself, so the
            // as-cast to T[] succeeds.
            enumValues = Enum.GetValues(type) as T[];

            for (int i = 0; i < enumValues.Length; ++i)
            {
                ExtendedDescriptionAttribute attribute = null;
                // If two names share one value, GetValues lists that value twice. Add below then
                // throws on the duplicate key, so every member of T must have a distinct value.
                attributes = type.GetField(Enum.GetName(type, enumValues[i])).GetCustomAttributes(typeof(ExtendedDescriptionAttribute), false) as ExtendedDescriptionAttribute[];
                if( attributes != null && attributes.Length > 0 )
                {
                    attribute = attributes[ 0] ;
                }
                // Members without the attribute are still added, with a null value, so the
                // dictionary always has one key per enum value.
                returnMe.Add(enumValues[i], attribute);
            }

            return returnMe;
        }
    }
}
