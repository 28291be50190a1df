/*
 * SQL Server parameter driver that widens unsigned integer parameters to a larger signed type
 * before the base driver sets them up, because SQL Server has no unsigned 16-, 32- or 64-bit
 * column types.
 */
using System.Data;
using NHibernate.Driver;
using NHibernate.SqlTypes;

namespace Oblania.Data.Mappings.NHExtensions
{
    /// <summary>
    /// Configures NHibernate to work with our MS SQL Database
    /// </summary>
    public class OblaniaMsSqlClientDriver : Sql2008ClientDriver
    {
        protected override void InitializeParameter(System.Data.Common.DbParameter dbParam, string name, SqlType sqlType)
        {
            // The casts to object make these reference comparisons, so only the shared
            // SqlTypeFactory instances match. For example, a UInt16 of at most 65535 fits in
            // Int32.
            if ((object)sqlType == (object)SqlTypeFactory.UInt16)
            {
                sqlType = SqlTypeFactory.Int32;
            }
            else if ((object)sqlType == (object)SqlTypeFactory.UInt32)
            {
                sqlType = SqlTypeFactory.Int64;
            }
            else if ((object)sqlType == (object)SqlTypeFactory.UInt64)
            {
                // UInt64 values above Int64.MaxValue would overflow a bigint, so they are bound as
                // decimal instead.
                sqlType = SqlTypeFactory.Decimal;
            }
            base.InitializeParameter(dbParam, name, sqlType);
        }
    }
}
