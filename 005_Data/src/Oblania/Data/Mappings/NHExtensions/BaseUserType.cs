/*
 * Supplies the shared IUserType behaviour for immutable custom NHibernate types and leaves
 * reading, writing and SQL types to subclasses. Because values are immutable, copying, caching and
 * merging all pass the same instance through. Equality falls back to each value's own Equals. The
 * two Fluent conventions at the end apply the UTC date-time user types.
 */
using System;
using System.Data;
using FluentNHibernate.Mapping;
using FluentNHibernate.Conventions;
using NHibernate;
using NHibernate.SqlTypes;
using NHibernate.UserTypes;

namespace Oblania.Data.Mappings.NHExtensions
{
    [Serializable]
    public abstract class BaseUserType<T> : IUserType
    {
        #region IUserType Members

        /// <summary>
        /// The new modifier hides object.Equals with the two-argument IUserType form. Two nulls
        /// count as equal, and a null against a non-null value does not.
        /// </summary>
        public new bool Equals(object x, object y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            return x.Equals(y);
        }

        public int GetHashCode(object x)
        {
            return x.GetHashCode();
        }

        public object DeepCopy(object value)
        {
            return value;
        }

        public object Replace(object original, object target, object owner)
        {
            return original;
        }

        public object Assemble(object cached, object owner)
        {
            return DeepCopy(cached);
        }

        public object Disassemble(object value)
        {
            return DeepCopy(value);
        }

        public Type ReturnedType
        {
            get { return typeof(T); }
        }

        public bool IsMutable
        {
            // Returning false tells NHibernate that values are never changed in place, which is
            // why DeepCopy can return the instance itself.
            get { return false; }
        }

        public abstract object NullSafeGet(System.Data.Common.DbDataReader rs, string[] names, NHibernate.Engine.ISessionImplementor session, object owner);
        public abstract void NullSafeSet(System.Data.Common.DbCommand cmd, object value, int index, NHibernate.Engine.ISessionImplementor session);
        public abstract SqlType[] SqlTypes { get; }

        #endregion
    }

    /// <summary>
    /// Fluent applies this user type to each mapped property whose type matches the type's
    /// ReturnedType.
    /// </summary>
    [Serializable]
    public class DateTimeKindUtcTypeConvention : UserTypeConvention<UtcDateTime2Type> { }

    [Serializable]
    public class DateTimeKindUtcNullableTypeConvention : UserTypeConvention<UtcDateTime2NullableType> { }
}
