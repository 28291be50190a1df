using System;
using System.IO;
using FluentNHibernate;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions.Helpers;
using FluentNHibernate.Testing;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using Oblania.Data.Mappings.NHExtensions;

namespace Oblania.Data
{
    public partial class SessionSourceProvider : ISessionSourceProvider
    {
        /// <summary>
        /// Created eagerly, so the constructor, including its database configuration, runs the
        /// first time the type is used.
        /// </summary>
        private static readonly SessionSourceProvider _instance = new SessionSourceProvider();
        /// <summary>
        /// Static, so reconfiguring through DatabaseName replaces the session source for every
        /// caller, including open units of work' future sessions.
        /// </summary>
        private static ISessionSource _sessionSource;
        private string _databaseName;
        /// <summary>
        /// The catalog name is appended to the end of this string, so it must stay last.
        /// </summary>
        private string _SQLURL = @"Server=(LocalDb)\V11.0;Integrated Security=true;Connection Timeout=60;initial Catalog=";

        public static SessionSourceProvider Instance
        {
            get { return _instance; }
        }

        public ISessionSource SessionSource
        {
            get { return _sessionSource; }
        }

        public string DatabaseName
        {
            get { return _databaseName; }
            // Each assignment rebuilds the whole session source, which is expensive. Set it once,
            // before any sessions are opened.
            set
            {
                _databaseName = value;
                ConfigureUsingSqlServerDb();
            }
        }

        private SessionSourceProvider()
        {
            this.ConfigureUsingSqlServerDb();
        }

        /// <summary>
        /// Builds the session source for the legacy SQL Server (LocalDB) database named by
        /// DatabaseName. Until a database is named there is nothing to connect to, and the session
        /// source stays unset.
        /// </summary>
        private void ConfigureUsingSqlServerDb()
        {
            if (string.IsNullOrEmpty(_databaseName))
            {
                _sessionSource = null;
                return;
            }

            var configuration = Fluently.Configure()
                .Database(MsSqlConfiguration.MsSql2012
                    .Dialect<OblaniaMsSqlDialect>()
                    .Driver<OblaniaMsSqlClientDriver>()
                    .ConnectionString(_SQLURL + _databaseName))
                .Mappings(UpdateMapping)
                .ExposeConfiguration(UpdateSchema);

            _sessionSource = new SessionSource(configuration);
        }

        private static void UpdateSchema(Configuration c)
        {
            // The arguments are (script: false, doUpdate: true). The schema is altered directly
            // without printing the script. SchemaUpdate only adds and never drops.
            new SchemaUpdate(c)
                .Execute(false, true);
        }

        /// <summary>
        /// The foreign key convention turns a reference to Location into the column location_id.
        /// The enum and UTC DateTime conventions apply to every mapping in the assembly.
        /// </summary>
        private static void UpdateMapping(MappingConfiguration m)
        {
            m.FluentMappings
                .AddFromAssemblyOf<Data.Entities.Location>()
                .Conventions.Add(
                    ForeignKey.Format((f, t) => t.Name.ToLower() + "_id"),
                    new EnumConvention(),
                    new DateTimeKindUtcTypeConvention()
                    );
        }
    }

    /// <summary>
    /// The legacy SQL Server (LocalDB) database as PersistenceService.Migrate sees it: where its file
    /// is, attaching it (and upgrading its schema) with SessionSourceProvider pointed at it, and
    /// moving it aside once its data has moved to the file store. The work is DatabaseManager's.
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// Full path of the endpoint's legacy database file under the user's profile.
        /// </summary>
        public static string GetDatabaseName(Endpoint endpoint)
        {
            return DatabaseManager.GetDatabaseFilePath(endpoint);
        }

        /// <summary>
        /// Attaches the endpoint's legacy database, which points SessionSourceProvider at it, and
        /// brings its schema up to the application's version. False when the file is missing or
        /// the database can't be opened or upgraded.
        /// </summary>
        public static bool InitDatabase(Endpoint endpoint)
        {
            try
            {
                if (!File.Exists(GetDatabaseName(endpoint)) || !DatabaseManager.AttachDatabase(endpoint))
                {
                    return false;
                }

                if (!DatabaseManager.IsDatabaseUpToDate())
                {
                    DatabaseManager.UpgradeDatabase();
                }

                return SessionSourceProvider.Instance.SessionSource != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Moves the legacy database's files aside so other tools can read them. 1 on success, 0 on
        /// failure.
        /// </summary>
        public static int DetachDatabaseSimple()
        {
            return DatabaseManager.SwapDatabaseFiles();
        }
    }
}
