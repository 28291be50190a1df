using System.Data;
using NHibernate.Dialect;

namespace Oblania.Data.Mappings.NHExtensions
{
    /// <summary>
    /// Configures NHibernate to work with our MS SQL Database
    /// </summary>
    public class OblaniaMsSqlDialect : MsSql2012Dialect
    {
        /// <summary>
        /// SQL Server has no unsigned integer types, so each unsigned type widens to the next
        /// larger signed type. For example, UInt16 has a maximum of 65535, which fits in INT.
        /// </summary>
        protected override void RegisterNumericTypeMappings()
        {
            base.RegisterNumericTypeMappings();

            // Cannot store UInt16 using UInt16 type in SQL Server, so we register fallback types.
            RegisterColumnType(DbType.UInt16, "INT");
            RegisterColumnType(DbType.UInt32, "BIGINT");
            RegisterColumnType(DbType.UInt64, "Decimal(28)");
            // DateTime2 keeps dates before 1753 and finer precision, which the plain DateTime type
            // rejects.
            RegisterColumnType(DbType.DateTime, "DateTime2");
        }
    }
}
