using System;
using System.Data;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Engine;
using Oblania.Data;
using Oblania.Data.Mappings.NHExtensions;
using Xunit;

// The legacy database's encrypted columns (network keys), as Migrate reads them: EncryptedString on
// NHibernate 5 with the program's SQL Server dialect and driver; and its nullable UTC date type. No
// database is opened.
public class LegacyColumnTypeTests : IDisposable
{
    private readonly ISessionFactory _factory;
    private readonly ISession _session;

    public LegacyColumnTypeTests()
    {
        var configuration = new Configuration().DataBaseIntegration(db =>
        {
            db.Dialect<OblaniaMsSqlDialect>();
            db.Driver<OblaniaMsSqlClientDriver>();
            db.ConnectionString = @"Server=(LocalDb)\V11.0;Integrated Security=true;initial Catalog=DesignStudio12";
            db.KeywordsAutoImport = Hbm2DDLKeyWords.None;
        });
        _factory = configuration.BuildSessionFactory();
        _session = _factory.OpenSession();
    }

    public void Dispose()
    {
        _session.Dispose();
        _factory.Dispose();
    }

    private ISessionImplementor Session => (ISessionImplementor)_session;

    private static IDataReader RowWith(object networkKey)
    {
        var table = new DataTable();
        table.Columns.Add("network_key", typeof(string));
        table.Rows.Add(networkKey);
        var reader = table.CreateDataReader();
        reader.Read();
        return reader;
    }

    [Fact]
    public void EncryptedStringWritesCipherTextAndReadsThePlainTextBack()
    {
        var type = new EncryptedString();
        var command = _factory.GetCurrentDriver().GenerateCommand(CommandType.Text, new NHibernate.SqlCommand.SqlString("?"), new[] { NHibernate.SqlTypes.SqlTypeFactory.GetString(65) });

        type.NullSafeSet(command, "A1B2C3D4", 0, Session);
        var stored = (string)command.Parameters[0].Value;
        Assert.NotEqual("A1B2C3D4", stored);

        Assert.Equal("A1B2C3D4", type.NullSafeGet((System.Data.Common.DbDataReader)RowWith(stored), new[] { "network_key" }, Session, null));
    }

    [Fact]
    public void EncryptedStringKeepsADatabaseNullAsNull()
    {
        var type = new EncryptedString();
        var command = _factory.GetCurrentDriver().GenerateCommand(CommandType.Text, new NHibernate.SqlCommand.SqlString("?"), new[] { NHibernate.SqlTypes.SqlTypeFactory.GetString(65) });

        type.NullSafeSet(command, null, 0, Session);
        Assert.Equal(DBNull.Value, command.Parameters[0].Value);

        Assert.Null(type.NullSafeGet((System.Data.Common.DbDataReader)RowWith(DBNull.Value), new[] { "network_key" }, Session, null));
    }

    [Fact]
    public void NullableUtcDateReadsTheStoredDateWithNoOwner()
    {
        var table = new DataTable();
        table.Columns.Add("created_at", typeof(DateTime));
        table.Rows.Add(new DateTime(2024, 3, 5, 8, 30, 0));
        var reader = table.CreateDataReader();
        reader.Read();

        var read = (DateTime?)new UtcDateTime2NullableType().NullSafeGet(reader, new[] { "created_at" }, Session, null);
        Assert.Equal(new DateTime(2024, 3, 5, 8, 30, 0, DateTimeKind.Utc), read);
        Assert.Equal(DateTimeKind.Utc, read.Value.Kind);
    }

    [Fact]
    public void DriverBindsUnsignedValuesAsTheWiderSignedColumnTypes()
    {
        var command = _factory.GetCurrentDriver().GenerateCommand(CommandType.Text, new NHibernate.SqlCommand.SqlString("? ? ?"),
            new[] { NHibernate.SqlTypes.SqlTypeFactory.UInt16, NHibernate.SqlTypes.SqlTypeFactory.UInt32, NHibernate.SqlTypes.SqlTypeFactory.UInt64 });

        Assert.Equal(DbType.Int32, command.Parameters[0].DbType);
        Assert.Equal(DbType.Int64, command.Parameters[1].DbType);
        Assert.Equal(DbType.Decimal, command.Parameters[2].DbType);
    }
}

internal static class SessionFactoryDriver
{
    public static NHibernate.Driver.IDriver GetCurrentDriver(this ISessionFactory factory)
    {
        return ((ISessionFactoryImplementor)factory).ConnectionProvider.Driver;
    }
}
