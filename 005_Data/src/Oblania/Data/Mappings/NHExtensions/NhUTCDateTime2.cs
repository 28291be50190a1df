/*
 * NHibernate user types that read and write DateTime values through NHibernate's DateTime2 type
 * and mark each value they read as UTC. Writes pass the value on as it is, so the Kind of an
 * outgoing DateTime is neither checked nor converted. One type serves DateTime properties and the
 * other serves DateTime? properties, keeping database nulls as null.
 */
using NHibernate;
using NHibernate.SqlTypes;
using System;
using NHibernate.Type;
using NHibernate.UserTypes;
using System.Data;

namespace Oblania.Data.Mappings.NHExtensions
{
    [Serializable]
    public class UtcDateTime2Type : BaseUserType<DateTime>
    {
        public override object NullSafeGet(System.Data.Common.DbDataReader rs, string[] names, NHibernate.Engine.ISessionImplementor session, object owner)
        {
            // SpecifyKind only changes the Kind label and leaves the ticks alone, so a stored
            // 10:00 is read back as 10:00 UTC. The column must never be NULL, because unboxing a
            // null result to DateTime throws.
            return DateTime.SpecifyKind((DateTime)NHibernateUtil.DateTime2.NullSafeGet(rs, names, session, owner), DateTimeKind.Utc);
        }

        public override void NullSafeSet(System.Data.Common.DbCommand cmd, object value, int index, NHibernate.Engine.ISessionImplementor session)
        {
            NHibernateUtil.DateTime2.NullSafeSet(cmd, value, index, session);
        }

        public override SqlType[] SqlTypes
        {
            get
            {
                return new[] { NHibernateUtil.DateTime2.SqlType };
            }
        }
    }

    [Serializable]
    public class UtcDateTime2NullableType : BaseUserType<DateTime?>
    {
        public override object NullSafeGet(System.Data.Common.DbDataReader rs, string[] names, NHibernate.Engine.ISessionImplementor session, object owner)
        {
            var value = NHibernateUtil.DateTime2.NullSafeGet(rs, names, session, owner);
            // Returning early avoids unboxing null to DateTime, which would throw.
            if (value == null) return null;

            return DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc);
        }

        public override void NullSafeSet(System.Data.Common.DbCommand cmd, object value, int index, NHibernate.Engine.ISessionImplementor session)
        {
            NHibernateUtil.DateTime2.NullSafeSet(cmd, value, index, session);
        }

        public override SqlType[] SqlTypes
        {
            get
            {
                return new[] { NHibernateUtil.DateTime2.SqlType };
            }
        }
    }
}
