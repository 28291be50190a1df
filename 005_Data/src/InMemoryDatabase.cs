/*
 * Provides one shared NHibernate session source over an in-memory SQLite database, configured from
 * the Fluent mappings in the assembly that holds Project and reached through Instance.
 */
using System;
using FluentNHibernate;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Helpers;
using FluentNHibernate.Testing;
using Oblania.Utils;
using NHibernate;

public class InMemoryDatabase : ISessionProvider
{
    private readonly ISessionSource sessionSource;
    public static InMemoryDatabase Instance => instance;

    public ISessionSource SessionSource => sessionSource;

    InMemoryDatabase()
    {
        // Foreign key columns are named from the referenced type's name in lower case, followed by
        // a suffix read from StringTable.
        var cfg = Fluently.Configure()
            .Database(SQLiteConfiguration.Standard
                .InMemory()
                .UseReflectionOptimizer())
            .Mappings(_ => _.FluentMappings
                .AddFromAssemblyOf<Project>()
                .Conventions.Add<ForeignKeyConvention>(ForeignKey
                    .Format((m, parent) => parent.Name.ToLower() + StringTable.Get(451))));
        // In-memory SQLite data lasts only as long as its connection, so one shared connection
        // keeps the data across sessions.
        sessionSource = new SingleConnectionSessionSourceForSQLiteInMemoryTesting(cfg);
    }

    private static readonly InMemoryDatabase instance = new InMemoryDatabase();
}
