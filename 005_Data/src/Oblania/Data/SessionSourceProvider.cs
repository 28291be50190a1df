using System;
using System.Data;
using System.Data.SqlClient;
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
    /// is, attaching it and pointing SessionSourceProvider at it, and detaching it once its data has
    /// moved to the file store.
    /// </summary>
    public static class DbHelper
    {
        private const string MasterConnectionString = @"Server=(LocalDb)\V11.0;Integrated Security=true;Connection Timeout=60;initial Catalog=master";

        private static string _attachedDatabase;

        /// <summary>
        /// Full path of the endpoint's legacy database file under the user's profile (the path
        /// DatabaseManager.GetDatabaseFilePath gives).
        /// </summary>
        public static string GetDatabaseName(Endpoint endpoint)
        {
            string dbName = string.Empty;
            switch (endpoint)
            {
                case Endpoint.Local:
                    dbName = StringTable.gifyteowuf(13216);
                    break;
                case Endpoint.Production:
                    dbName = StringTable.gifyteowuf(13140);
                    break;
                case Endpoint.Test:
                    dbName = StringTable.gifyteowuf(13127);
                    break;
            }

            return Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile),
                StringTable.gifyteowuf(9784),
                dbName + StringTable.gifyteowuf(13248));
        }

        /// <summary>
        /// Attaches the endpoint's legacy database file to LocalDB (unless it is attached already)
        /// and points SessionSourceProvider at it. False when the file is missing or the database
        /// can't be opened.
        /// </summary>
        public static bool InitDatabase(Endpoint endpoint)
        {
            string path = GetDatabaseName(endpoint);
            if (!File.Exists(path))
            {
                return false;
            }

            string name = Path.GetFileNameWithoutExtension(path);
            try
            {
                using (var connection = new SqlConnection(MasterConnectionString))
                using (var command = new SqlCommand("IF DB_ID(@name) IS NULL EXEC sp_attach_db @dbname = @name, @filename1 = @path", connection))
                {
                    command.Parameters.Add("@name", SqlDbType.NVarChar, 128).Value = name;
                    command.Parameters.Add("@path", SqlDbType.NVarChar, 260).Value = path;
                    connection.Open();
                    command.ExecuteNonQuery();
                }

                _attachedDatabase = name;
                SessionSourceProvider.Instance.DatabaseName = name;
                return SessionSourceProvider.Instance.SessionSource != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Detaches the database InitDatabase attached, so its file can be read by other tools.
        /// 1 on success, 0 on failure.
        /// </summary>
        public static int DetachDatabaseSimple()
        {
            if (string.IsNullOrEmpty(_attachedDatabase))
            {
                return 0;
            }

            try
            {
                using (var connection = new SqlConnection(MasterConnectionString))
                using (var command = new SqlCommand("EXEC sp_detach_db @dbname = @name", connection))
                {
                    command.Parameters.Add("@name", SqlDbType.NVarChar, 128).Value = _attachedDatabase;
                    connection.Open();
                    command.ExecuteNonQuery();
                }

                _attachedDatabase = null;
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
