/*
 * Adapts NHibernate's SQL Server support to unsigned integers. The dialect gives each unsigned
 * type a wider signed column type for schema generation. The driver rewrites parameter types the
 * same way when it builds commands, so UInt16 values are sent as Int32, UInt32 as Int64 and UInt64
 * as Decimal.
 */
using NHibernate;
using NHibernate.Dialect;
using NHibernate.SqlTypes;
using System;
using System.Data;
using NHibernate.Driver;

public class UnsignedMsSql2012Dialect : NHibernate.Dialect.MsSql2012Dialect
{
   protected override void RegisterNumericTypeMappings()
	{
		base.RegisterNumericTypeMappings();

        // Each type needs the next wider signed type: 65535 exceeds smallint, 4294967295 exceeds
        // int, and 18446744073709551615 has 20 digits.
        RegisterColumnType(DbType.UInt16, "int");
		RegisterColumnType(DbType.UInt32, "bigint");
		RegisterColumnType(DbType.UInt64, "decimal(20,0)");
        // This changes plain DateTime columns to DateTime2 and does not depend on the unsigned
        // mappings.
        RegisterColumnType(DbType.DateTime, "DateTime2");
	}
}
public class UnsignedSql2008ClientDriver : NHibernate.Driver.Sql2008ClientDriver
{
    protected override void InitializeParameter(System.Data.Common.DbParameter dbParam, string name, SqlType sqlType)
    {
        // Translate unsigned types to their regular, signed equivalent
        if (sqlType == SqlTypeFactory.UInt16)
            sqlType = SqlTypeFactory.Int32;
        else if (sqlType == SqlTypeFactory.UInt32)
            sqlType = SqlTypeFactory.Int64;
        else if (sqlType == SqlTypeFactory.UInt64)
            sqlType = SqlTypeFactory.Decimal;

        // Call overridden member with type-corrected argument
        base.InitializeParameter(dbParam, name, sqlType);
    }
}
