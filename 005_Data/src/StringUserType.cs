/*
 * Maps a string property onto a single string column for NHibernate, passing values through
 * CipherUtil on the way to and from the database. Values are treated as immutable, so Assemble,
 * Disassemble and Replace return their input unchanged.
 */
using System;
using System.Data;
using NHibernate;
using NHibernate.UserTypes;

// NHibernate user type that stores strings in encrypted form
public class StringUserType : IUserType
{
    public object Assemble(object cached, object owner)
    {
        return cached;
    }

    /// <summary>
    /// Returns null for a null value; otherwise returns a copy of the string.
    /// </summary>
    public object DeepCopy(object value)
    {
        return value == null ? null : new string(((string)value).ToCharArray());
    }

    public object Disassemble(object value)
    {
        return value;
    }

    /// <summary>
    /// Reference equality first covers the case where both values are null; a null x with a
    /// non-null y is false; otherwise this defers to x.Equals.
    /// </summary>
    public new bool Equals(object x, object y)
    {
        if (object.ReferenceEquals(x, y))
        {
            return true;
        }
        if (x == null)
        {
            return false;
        }
        return x.Equals(y);
    }

    public int GetHashCode(object x)
    {
        return x.GetHashCode();
    }

    public bool IsMutable
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Reads only the first mapped column, names[0], and passes the raw string to
    /// DecryptToHexDashes.
    /// </summary>
    public object NullSafeGet(System.Data.Common.DbDataReader rs, string[] names, NHibernate.Engine.ISessionImplementor session, object owner)
    {
        string input = (string)NHibernateUtil.String.NullSafeGet(rs, names[0], session);
        {
            string output = CipherUtil.DecryptToHexDashes(input);
            return output;
        }
    }

    /// <summary>
    /// A null property skips CipherUtil and is written as a database null; any other value is
    /// written as EncryptHexDashes output at the given parameter index.
    /// </summary>
    public void NullSafeSet(System.Data.Common.DbCommand cmd, object value, int index, NHibernate.Engine.ISessionImplementor session)
    {
        if (value == null)
        {
            NHibernateUtil.String.NullSafeSet(cmd, null, index, session);
        }
        else
        {
            string input = (string)value;
            {
                string encodedValue = CipherUtil.EncryptHexDashes(input);
                NHibernateUtil.String.NullSafeSet(cmd, encodedValue, index, session);
            }
        }
    }

    public object Replace(object original, object target, object owner)
    {
        return original;
    }

    public Type ReturnedType
    {
        get
        {
            return typeof(string);
        }
    }

    /// <summary>
    /// Declares exactly one String column, matching the single names[0] read and single index
    /// write.
    /// </summary>
    public NHibernate.SqlTypes.SqlType[] SqlTypes
    {
        get
        {
            return new NHibernate.SqlTypes.SqlType[1] { new NHibernate.SqlTypes.SqlType(DbType.String) };
        }
    }
}
