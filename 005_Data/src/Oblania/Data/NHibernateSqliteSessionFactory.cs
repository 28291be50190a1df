/*
 * A singleton that builds, once, an in-memory SQLite session source with the reflection optimizer
 * enabled. It maps every fluent map in the assembly that holds Location. The configuration is
 * wrapped in FluentNHibernate's single-connection testing source, because an in-memory SQLite
 * database exists only as long as its connection stays open.
 */
using FluentNHibernate;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions.Helpers;
using FluentNHibernate.Testing;
using NHibernate.Tool.hbm2ddl;
using Oblania.Data.Mappings.NHExtensions;

namespace Oblania.Data
{
    public class NHibernateSqliteSessionFactory : ISessionSourceProvider
    {
        private readonly ISessionSource _sessionSource;

        public static NHibernateSqliteSessionFactory Instance
        {
            get { return _instance; }
        }

        public ISessionSource SessionSource
        {
            get { return _sessionSource; }
        }

        /// <summary>
        /// The static initializer runs the private constructor when the class is first used, so the
        /// in-memory database is configured at that moment.
        /// </summary>
        static private readonly NHibernateSqliteSessionFactory _instance = new NHibernateSqliteSessionFactory();

        private NHibernateSqliteSessionFactory()
        {
            _sessionSource = SQLiteSessionSourceForInMemoryTesting();
        }

        private static ISessionSource SQLiteSessionSourceForInMemoryTesting()
        {
            var dbConfig = ((SQLiteConfiguration)SQLiteConfiguration.Standard.InMemory()).UseReflectionOptimizer();
            // The foreign-key convention names each column after the referenced type's lower-cased
            // name plus _id; for example, a reference to Location becomes location_id.
            var configuration = Fluently.Configure().Database(dbConfig)
                .Mappings(m =>
                          m.FluentMappings
                           .AddFromAssemblyOf<Data.Entities.Location>()
                           .Conventions.Add(ForeignKey.Format((f, t) => t.Name.ToLower() + "_id"))
                );
            return new SingleConnectionSessionSourceForSQLiteInMemoryTesting(configuration);                                                                  
        }
    }
}
