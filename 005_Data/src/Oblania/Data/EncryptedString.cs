/*
 * Maps a string property to a single string column and encrypts on write and decrypts on read
 * through CryptKeeper, so the entity holds plain text and the column holds the encrypted form.
 * Reads go through NullSafeGet, which reads the column as a string and passes it to Decrypt.
 * Writes go through NullSafeSet, which writes a null value as database null and any other value as
 * its encrypted text. The type reports itself as immutable, so Replace, Assemble and Disassemble
 * return their input unchanged.
 */
using System;
using NHibernate;
using NHibernate.SqlTypes;
using NHibernate.Type;
using NHibernate.UserTypes;
using System.Data;

namespace Oblania.Data
{
    public class EncryptedString : IUserType
    {
        /// <summary>
        /// NHibernate compares plain-text values with this. Two nulls match on the reference check,
        /// and a null against a non-null gives false.
        /// </summary>
        public new bool Equals(object x, object y)
        {
            if (ReferenceEquals(x, y))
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

        public object NullSafeGet(System.Data.Common.DbDataReader rs, string[] names, NHibernate.Engine.ISessionImplementor session, object owner)
        {
            // Only names[0] is read, because SqlTypes declares exactly one column.
            string encrypted = (string)NHibernateUtil.String.NullSafeGet(rs, names[0], session);

            string unencrypted = CryptKeeper.Decrypt(encrypted);

            return unencrypted;
        }

        public void NullSafeSet(System.Data.Common.DbCommand cmd, object value, int index, NHibernate.Engine.ISessionImplementor session)
        {
            // Null bypasses encryption, so a null property is stored as database null and not as
            // an encrypted value.
            if (value == null)
            {
                NHibernateUtil.String.NullSafeSet(cmd, null, index, session);
                return;
            }

            string unencrypted = (string)value;
            string encrypted = CryptKeeper.Encrypt(unencrypted);

            NHibernateUtil.String.NullSafeSet(cmd, encrypted, index, session);
        }

        public object DeepCopy(object value)
        {
            if (value == null)
            {
                return null;
            }
            // Copying through a fresh char array gives a separate string instance with the same
            // text.
            return new string(((string)(value)).ToCharArray());
        }

        public object Replace(object original, object target, object owner)
        {
            return original;
        }

        public object Assemble(object cached, object owner)
        {
            return cached;
        }

        public object Disassemble(object value)
        {
            return value;
        }

        public SqlType[] SqlTypes
        {
            get { return new[] { new SqlType(DbType.String) }; }
        }

        public Type ReturnedType
        {
            get { return typeof(string); }
        }

        /// <summary>
        /// Returning false matches string semantics, and it is why Replace can return the original
        /// object.
        /// </summary>
        public bool IsMutable
        {
            get { return false; }
        }
    }
}
