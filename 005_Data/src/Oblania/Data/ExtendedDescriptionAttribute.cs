using System;

namespace Oblania.Data
{
    /// <summary>
    /// Specifies extended descriptions that can be associated with fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ExtendedDescriptionAttribute : Attribute
    {
        #region Properties

        /// <summary>
        /// Specifies the default value for the <see cref="ExtendedDescriptionAttribute"/>, which is an empty string ("").
        /// </summary>
        public static readonly ExtendedDescriptionAttribute Default = new ExtendedDescriptionAttribute("");

        /// <returns>
        /// The full name of the entity.
        /// </returns>
        public virtual string FullName
        {
            get
            {
                return fullName;
            }
        }

        /// <returns>
        /// The abbreviated name of the entity.
        /// </returns>
        public virtual string AbbreviatedName
        {
            get
            {
                return abbreviatedName;
            }
        }

        /// <returns>
        /// The extended description of the entity.
        /// </returns>
        public virtual string Description
        {
            get
            {
                return description;
            }
        }

        #endregion

        #region Fields

        private string description = "";
        private string fullName = "";
        private string abbreviatedName = "";

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedDescriptionAttribute"/> class with a full name, an abbreviated name and a description
        /// </summary>
        public ExtendedDescriptionAttribute(string fullName, string abbreviatedName, string description)
        {
            // Arguments are stored as given, so a null passed in is returned as null rather than
            // "".
            this.fullName = fullName;
            this.abbreviatedName = abbreviatedName;
            this.description = description;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedDescriptionAttribute"/> class with a full name and an abbreviated name
        /// </summary>
        public ExtendedDescriptionAttribute(string fullName, string abbreviatedName) :
            this(fullName, abbreviatedName, "")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedDescriptionAttribute"/> class with a full name used as the abbreviated name too
        /// </summary>
        public ExtendedDescriptionAttribute(string fullName) :
            this(fullName, fullName, "")
        {
        }

        #endregion
    }
}
