using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Oblania.Data;
using Oblania.Data.Entities;

public static class DatabaseManager
{
    public const string LocalDbServer = @"(localdb)\V11.0";

    private const string MAIN_DB_NAME = "DesignStudio12.mdf";

    private const string CONNECTION_STRING_MSSQL_LOCALDB_FORMAT = @"Server=(LocalDb)\V11.0;Integrated Security=true;Connection Timeout=60;AttachDBFilename={0}";

    private const string APPEND_TO_NETWORK_KEY_UPDATE_COMMAND =
        "UPDATE [networks] SET network_key='{0}' WHERE id='{1}'";

    private const string LOCAL_DB_NAME = "DesignStudio12Local";

    private const string TEST_DB_NAME = "DesignStudio12Test";

    private const string PRODUCTION_DB_NAME = "DesignStudio12";

    private const string LOCAL_DB_SERVER_NAME = @"(localdb)\V11.0";

    public static string CurrentDatabaseName;

    /// <summary>
    /// Checks to see if a local database with the given name exists.
    /// </summary>
    /// <param name="connectionString">The connection string of the database to check.</param>
    /// <param name="databaseName">The name of the database to look for.</param>
    /// <returns><c>true</c> if database was valid; <c>false</c> otherwise.</returns>
    /// <exception cref="ArgumentNullException">Connection string was <c>null</c></exception>
    /// <exception cref="InvalidOperationException">Connection string was not entered correctly.</exception>
    public static bool CheckDatabaseExists(string connectionString, string databaseName)
    {
        // Both flags start false, so a database that is not found, or that fails the second query,
        // reports false.
        bool exists = false;
        bool usable = false;

        SqlConnection sqlConnection = CreateConnection(connectionString);
        string sqlCommand = string.Format(StringTable.gifyteowuf(10910), databaseName);

        using (sqlConnection)
        {
            sqlConnection.Open();
            using (SqlCommand command = new SqlCommand(sqlCommand, sqlConnection))
            {
                // ExecuteScalar returns null when the query yields no row, so the nullable cast
                // keeps that case as "not found" instead of throwing.
                int? result = (int?)command.ExecuteScalar();
                exists = result.HasValue && result.Value > 0;
            }

            // The second query only runs for a database already found, to tell a registered but
            // unusable database from a working one.
            if (exists)
            {
                sqlCommand = string.Format(StringTable.gifyteowuf(10919), databaseName);
                try
                {
                    using (SqlCommand command = new SqlCommand(sqlCommand, sqlConnection))
                    {
                        int? result = (int?)command.ExecuteScalar();
                        // Zero counts as usable here, unlike the existence check, which needs more
                        // than zero.
                        usable = result.HasValue && result.Value >= 0;
                    }
                }
                catch (SqlException sqlException)
                {
                    // Only this error code triggers the follow-up command. Its own failure is
                    // ignored and usable stays false, so the method still returns false.
                    if (sqlException.ErrorCode == -2146232060)
                    {
                        sqlCommand = String.Format(StringTable.gifyteowuf(10879), databaseName);
                        try
                        {
                            using (SqlCommand command = new SqlCommand(sqlCommand, sqlConnection))
                            {
                                command.ExecuteNonQuery();
                            }
                        }
                        catch { }
                    }
                }
            }
        }

        // Same as returning usable, because usable can only become true after exists was true.
        return (!exists) ? false : usable;
    }

    /// <summary>
    /// Creates a database with the provided name on the database server instance provided via 
    /// the connection string. The database file is placed in the application folder of the user profile.
    /// </summary>
    /// <param name="connectionString">The connection string of the server to connect to.</param>
    /// <param name="databaseName">The name to be given to the database.</param>
    /// <exception cref="ArgumentNullException">Connection string was <c>null</c></exception>
    /// <exception cref="InvalidOperationException">Connection string was not entered correctly.</exception>
    /// <exception cref="System.Data.SqlClient.SqlException"></exception>
    public static void CreateDatabase(string connectionString, string databaseName)
    {
        SqlConnection sqlConnection = CreateConnection(connectionString);
        // Finding the path also creates the profile subfolder if it is missing, so the create
        // statement never points at a folder that does not exist.
        string databasePath = GetLocalDatabasePath(databaseName);
        string sqlStatement = String.Format(
                StringTable.gifyteowuf(10861),
                databaseName,
                databasePath
            );

        try
        {
            using (sqlConnection)
            {
                sqlConnection.Open();
                using (SqlCommand dbCreateCommand = new SqlCommand(sqlStatement, sqlConnection))
                {
                    dbCreateCommand.ExecuteNonQuery();
                }
            }
        }
        catch
        {
            throw;
        }
        finally
        {
            sqlConnection.Close();
        }
    }

    public static bool TestSqlCmdConnection(string connectionString)
    {
        try
        {
            // The connection string is placed into the tool's argument text, and the tool's result
            // decides the answer. Any exception, including a failure to start the tool, also gives
            // false.
            string cmdText = StringTable.gifyteowuf(10805);
            string command = String.Format(cmdText, connectionString);

            return RunCommand(command);
        }
        catch
        { 
            return false;
        }          
    }
    
    public static void DropDatabase(string connectionString, string databaseName)
    {
        SqlConnection sqlConnection = CreateConnection(connectionString);
        // The name is appended as it stands with no quoting, so it must already be a valid
        // database name.
        string databaseDropCommand = StringTable.gifyteowuf(11195) + databaseName;

        try
        {
            using (sqlConnection)
            {
                sqlConnection.Open();
                using (SqlCommand dbDropCommand = new SqlCommand(databaseDropCommand, sqlConnection))
                {
                    dbDropCommand.ExecuteNonQuery();
                }
            }
        }
        catch
        {
            throw;
        }
        finally
        {
            sqlConnection.Close();
        }
    }

    public static int DeleteRecords(string connectionString, string databaseName, bool disableLogging)
    {
        int result = -1;
        SqlConnection sqlConnection = CreateConnection(connectionString);
        string databaseDisableLoggingCommand = StringTable.gifyteowuf(11178);
        string sqlCommand = String.Format(StringTable.gifyteowuf(11104), databaseName);

        try
        {
            using (sqlConnection)
            {
                sqlConnection.Open();

                using (SqlCommand command = new SqlCommand(sqlCommand, sqlConnection))
                {
                    // The logging command runs on the same connection before the delete, so its
                    // setting is in force when the delete runs.
                    if (disableLogging)
                    {
                        SqlCommand dbLoggingCommand =
                            new SqlCommand(
                                String.Format(databaseDisableLoggingCommand, databaseName),
                                sqlConnection
                            );
                        dbLoggingCommand.ExecuteNonQuery();
                    }
                    // Returns the number of rows the delete reported, or throws. The -1 start
                    // value is never returned after a failure.
                    result = command.ExecuteNonQuery();
                }
            }
        }
        catch
        {
            throw;
        }
        finally
        {
            sqlConnection.Close();
        }

        return result;
    }

    /// <summary>
    /// Runs a script of separated statements against the given database.
    /// </summary>
    /// <param name="connectionString">The connection string that will be used to run the script.</param>
    /// <param name="databaseName">The name of the database the script is run against.</param>
    /// <param name="script">The script holding the statements to run.</param>
    /// <param name="useTransaction">A flag to indicate whether to run the statements in a transaction.</param>
    /// <exception cref="SqlException"></exception>
    /// <exception cref="OperationCanceledException"></exception>
    /// <exception cref="InvalidOperationException"></exception>
    /// <exception cref="ArgumentNullException"></exception>
    public static void ExecuteScript(string connectionString, string databaseName, string script, bool useTransaction)
    {
        SqlConnection sqlConnection = CreateConnection(connectionString);
        SqlTransaction sqlTransaction = null;

        try
        {
            sqlConnection.Open();

            // The database-switch command runs before the transaction begins, so it is never
            // rolled back. Every later statement runs against this database.
            using (SqlCommand command = new SqlCommand(String.Format(StringTable.gifyteowuf(11008), databaseName), sqlConnection))
            {
                command.ExecuteNonQuery();
            }

            // Entries are trimmed and blank ones dropped, so a trailing separator or an empty
            // script yields no statements. With a transaction that means an empty commit.
            IEnumerable<string> statements =
                (from string s in script.Split(new string[] { StringTable.gifyteowuf(11070) }, StringSplitOptions.RemoveEmptyEntries)
                select s.Trim())
                .Where(s => !string.IsNullOrWhiteSpace(s));

            if (useTransaction)
            {
                sqlTransaction = sqlConnection.BeginTransaction();
            }

            // ToArray evaluates the split once before any statement runs.
            foreach (string theStatement in statements.ToArray())
            {
                using (SqlCommand command = new SqlCommand(theStatement, sqlConnection))
                {
                    if (useTransaction)
                    {
                        // Each command has to be enlisted in the open transaction by hand;
                        // SqlClient refuses a command on a connection with a pending transaction
                        // unless it is enlisted.
                        command.Transaction = sqlTransaction;
                    }
                    command.ExecuteNonQuery();
                }
            }

            if (useTransaction)
            {
                sqlTransaction.Commit();
            }
        }
        catch
        {
            // sqlTransaction is still null if the failure came before BeginTransaction, for
            // example in the database switch. Rollback is then skipped and the original exception
            // is rethrown.
            if (useTransaction && sqlTransaction != null)
            {
                sqlTransaction.Rollback();
            }
            throw;
        }
        finally
        {
            sqlConnection.Close();
        }
    }

    /// <summary>
    /// Runs a query against the given database and returns its reader, or <c>null</c> if the query failed.
    /// </summary>
    public static SqlDataReader ExecuteReaderQuery(string connectionString, string databaseName, string query)
    {
        // The connection is never closed here because the returned reader needs it open. The
        // caller owns the reader and its connection.
        SqlConnection sqlConnection = CreateConnection(connectionString);
        SqlDataReader sqlDataReader = null;
        try
        {
            sqlConnection.Open();
            using (SqlCommand command = new SqlCommand(String.Format(StringTable.gifyteowuf(11008), databaseName), sqlConnection))
            {
                command.ExecuteNonQuery();
            }

            using (SqlCommand command = new SqlCommand(query, sqlConnection))
            {
                sqlDataReader = command.ExecuteReader();
            }
        }
        catch
        {
            // Any failure, from connecting, the switch or the query, gives null instead of an
            // exception.
            sqlDataReader = null;
        }

        return sqlDataReader;
    }
    
    /// <summary>
    /// Runs a stored procedure against the given database and returns its scalar result.
    /// </summary>
    public static int RunStoredProcedureInt(string connectionString, string databaseName, string procedureName)
    {
        int returnedValue;
        SqlConnection sqlConnection = CreateConnection(connectionString);
        try
        {
            using (sqlConnection)
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(String.Format(StringTable.gifyteowuf(11008), databaseName), sqlConnection))
                {
                    command.ExecuteNonQuery();
                }
                using (SqlCommand command = new SqlCommand(procedureName, sqlConnection))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    Object result = command.ExecuteScalar();
                    // The direct cast throws if the procedure returns no row, DBNull or a non-int
                    // value. The catch below rethrows it.
                    returnedValue = (int)result;
                }
            }
        }
        catch
        {
            throw;
        }
        finally
        {
            sqlConnection.Close();
        }

        return returnedValue;
    }
    
    public static int UpdateNetworkKey(string connectionString, string databaseName, string value)
    {
        int result = -1;
        SqlConnection sqlConnection = CreateConnection(connectionString);
        string sqlCommand = string.Format(StringTable.gifyteowuf(11069), databaseName, value);

        try
        {
            using (sqlConnection)
            {
                sqlConnection.Open();

                using (SqlCommand command = new SqlCommand(sqlCommand, sqlConnection))
                {
                    result = command.ExecuteNonQuery();
                }
            }
        }
        catch
        {
            throw;
        }
        finally
        {
            sqlConnection.Close();
        }

        return result;
    }

    /// <summary>
    /// Returns a new, unopened connection built from the given value. No check is done to ensure that the
    /// resulting connection string is valid, however.
    /// </summary>
    /// <param name="connectionString">The value placed into the connection string format.</param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException">Connection string was <c>null</c></exception>
    /// <exception cref="InvalidOperationException">Connection string was not entered correctly.</exception>
    public static SqlConnection CreateConnection(string connectionString)
    {
        SqlConnection sqlConnection = new SqlConnection();
        sqlConnection.ConnectionString = String.Format(StringTable.gifyteowuf(10487), connectionString);
        return sqlConnection;
    }

    /// <summary>
    /// Reads the version stored in the given database.
    /// </summary>
    /// <param name="connectionString">The connection string of the server holding the database.</param>
    /// <param name="databaseName">The name of the database whose version will be retrieved.</param>
    /// <returns>The version of the given database.</returns>
    /// <exception cref="ArgumentNullException">Connection string was <c>null</c></exception>
    /// <exception cref="InvalidOperationException">Connection string was not entered correctly.</exception>
    public static System.Version GetDatabaseVersion(string connectionString, string databaseName)
    {
        System.Version version = null;
        SqlConnection sqlConnection = CreateConnection(connectionString);
        string sqlCommand = String.Format(StringTable.gifyteowuf(10407), databaseName);

        try
        {
            using (sqlConnection)
            {
                using (SqlCommand dbVersionCommand = new SqlCommand(sqlCommand, sqlConnection))
                {
                    sqlConnection.Open();

                    using (SqlDataReader reader = dbVersionCommand.ExecuteReader())
                    {
                        // The result of Read is not checked. With no row, GetInt32 throws, and
                        // that is rethrown to the caller.
                        reader.Read();

                        // The first three columns must be int and become major, minor and build.
                        // Example: 1, 4, 2 gives version 1.4.2.
                        version = new System.Version(reader.GetInt32(0), reader.GetInt32(1), reader.GetInt32(2));
                    }
                }
            }
        }
        catch (Exception parseOrDatabaseAccessException)
        {
            throw;
        }
        finally
        {
            sqlConnection.Close();
        }

        return version;
    }

    /// <summary>
    /// Runs the setup scripts against the given database.
    /// </summary>
    /// <param name="connectionString">The connection string used to connect to the server holding the database.</param>
    /// <param name="databaseName">The name of the database the scripts are run against.</param>
    /// <returns><c>true</c> if all scripts ran; <c>false</c> otherwise.</returns>
    public static bool RunSetupScripts(string connectionString, string databaseName)
    {

        // The scripts run in this fixed order without a transaction. A failure stops the rest and
        // returns false, and scripts that already ran stay applied.
        bool copied = true;
        try
        {
            String sqlCommand = String.Format(StringTable.gifyteowuf(10352), databaseName);
            ExecuteScript(connectionString, databaseName, sqlCommand, false);

            sqlCommand = String.Format(StringTable.gifyteowuf(10715), databaseName);
            ExecuteScript(connectionString, databaseName, sqlCommand, false);

            string enumEntitlementsCopy = String.Format(StringTable.gifyteowuf(10681), databaseName);
            ExecuteScript(connectionString, databaseName, enumEntitlementsCopy, false);

            String enumsCopy = String.Format(StringTable.gifyteowuf(10611), databaseName);
            ExecuteScript(connectionString, databaseName, enumsCopy, false);

            String additionalCopy = String.Format(StringTable.gifyteowuf(10534), databaseName);
            ExecuteScript(connectionString, databaseName, additionalCopy, false);

            sqlCommand = String.Format(StringTable.gifyteowuf(13967), databaseName);
            ExecuteScript(connectionString, databaseName, sqlCommand, false);

            sqlCommand = String.Format(StringTable.gifyteowuf(13951), databaseName);
            ExecuteScript(connectionString, databaseName, sqlCommand, false);

            sqlCommand = String.Format(StringTable.gifyteowuf(13870), databaseName);
            ExecuteScript(connectionString, databaseName, sqlCommand, false);
        }
        catch (Exception e)
        {
            copied = false;
        }

        return copied;
    }

    /// <summary>
    /// Rebuilds the data of the given database from the given source database.
    /// </summary>
    /// <param name="connectionString">The connection string of the server holding the databases.</param>
    /// <param name="databaseName">The name of the database that is rebuilt.</param>
    /// <param name="sourceDatabaseName">The name of the database the data is taken from.</param>
    /// <returns></returns>
    public static bool RebuildNetworkData(string connectionString, string databaseName, string sourceDatabaseName)
    {
        bool success = false;
        SqlConnection sqlConnection = CreateConnection(connectionString);
        // The first batch goes through the same command format as the second, but it runs before
        // the setup script and the second batch after it.
        List<string> firstBatch = new List<string>(new string[]
        {
            StringTable.gifyteowuf(14224),
            StringTable.gifyteowuf(14217),
            StringTable.gifyteowuf(14208)
        });
        List<string> secondBatch = new List<string>(new string[]
        {
            StringTable.gifyteowuf(14266),
            StringTable.gifyteowuf(14268),
            StringTable.gifyteowuf(14261),
            StringTable.gifyteowuf(14240),
            StringTable.gifyteowuf(14169),
            StringTable.gifyteowuf(14160),
            StringTable.gifyteowuf(14155),
            StringTable.gifyteowuf(14157),
            StringTable.gifyteowuf(14179),
            StringTable.gifyteowuf(14088),
            StringTable.gifyteowuf(14139),
            StringTable.gifyteowuf(14113),
            StringTable.gifyteowuf(13533)
        });

        try
        {
            using (sqlConnection)
            {
                sqlConnection.Open();

                using (SqlCommand command = new SqlCommand(String.Format(StringTable.gifyteowuf(11008), databaseName), sqlConnection))
                {
                    command.ExecuteNonQuery();
                }

                // These two commands and the first batch run before the source script, so anything
                // that script depends on has to come from them.
                using (SqlCommand command = new SqlCommand(String.Format(StringTable.gifyteowuf(13524), StringTable.gifyteowuf(13466), sourceDatabaseName), sqlConnection))
                {
                    command.ExecuteNonQuery();
                }

                using (SqlCommand command = new SqlCommand(String.Format(StringTable.gifyteowuf(13448), StringTable.gifyteowuf(13405), sourceDatabaseName, StringTable.gifyteowuf(13387)), sqlConnection))
                {
                    command.ExecuteNonQuery();
                }

                foreach (string entry in firstBatch)
                {
                    using (SqlCommand command = new SqlCommand(String.Format(StringTable.gifyteowuf(13524), entry, sourceDatabaseName), sqlConnection))
                    {
                        command.ExecuteNonQuery();
                    }
                }

                string script = String.Format(StringTable.gifyteowuf(13376), sourceDatabaseName);
                // ExecuteScript opens its own connection, so this script is not part of the open
                // connection's work. It runs against databaseName.
                ExecuteScript(connectionString, databaseName, script, false);

                // The database is switched again on the open connection before the second batch,
                // so those commands run against databaseName.
                using (SqlCommand command = new SqlCommand(String.Format(StringTable.gifyteowuf(11008), databaseName), sqlConnection))
                {
                    command.ExecuteNonQuery();
                }

                foreach (string entry in secondBatch)
                {
                    using (SqlCommand command = new SqlCommand(String.Format(StringTable.gifyteowuf(13524), entry, sourceDatabaseName), sqlConnection))
                    {
                        command.ExecuteNonQuery();
                    }
                }

                // Encryption runs on the still-open connection after all copy steps, so copied
                // entries are covered.
                EncryptStoredEntries(databaseName, sqlConnection);
            }
        }
        catch
        {
            throw;
        }
        finally
        {
            sqlConnection.Close();
        }

        // The final script runs only after the connection above has been disposed. If an earlier
        // step threw, it never runs.
        string finalScript = String.Format(StringTable.gifyteowuf(12947), sourceDatabaseName);
        ExecuteScript(connectionString, databaseName, finalScript, false);
        success = true;
        return success;
    }

    /// <summary>
    /// Encrypts every stored entry that does not yet end with the marker text. Entries already
    /// marked are skipped, so running this again leaves them alone.
    /// </summary>
    private static void EncryptStoredEntries(string databaseName, SqlConnection sqlConnection)
    {
        //we'll store the entries = (id,value) in here
        List<Tuple<Guid, string>> entities = new List<Tuple<Guid, string>>();

        // The connection is opened when needed but not closed here. Callers that pass a new
        // connection leave its lifetime to the garbage collector.
        if (sqlConnection.State != ConnectionState.Open)
        {
            sqlConnection.Open();
        }
        string command = String.Format(StringTable.gifyteowuf(11008), databaseName);
        using (SqlCommand cmd = new SqlCommand(command, sqlConnection))
        {
            cmd.ExecuteNonQuery();
        }

        // All rows are read into the list before any update, because the reader holds the
        // connection and no other command can run on it until the reader is closed.
        using (SqlCommand cmd = new SqlCommand(StringTable.gifyteowuf(12896), sqlConnection))
            using (SqlDataReader reader = cmd.ExecuteReader())
        {
                if (reader.HasRows)
                {

                    while (reader.Read())
                    {
                        Guid id = (Guid)reader[0];
                        string connectionString = (string)reader[1];


                        // The marker check is what keeps an entry from being encrypted twice.
                        if (!connectionString.EndsWith(StringTable.gifyteowuf(12859)))
                        {
                            entities.Add(new Tuple<Guid, string>(id, connectionString));
                        }


                    }
            }
        }
        using (SqlCommand cmd = new SqlCommand(String.Format(StringTable.gifyteowuf(11008), databaseName), sqlConnection))
        {
            cmd.ExecuteNonQuery();
        }

        // One update per entry. A failure partway leaves the earlier entries encrypted and the
        // rest as they were.
        foreach (Tuple<Guid, string> tuple in entities)
        {
            string encryptedConnectionString = CipherUtil.EncryptHexDashes(tuple.Item2);
            using (SqlCommand cmd = new SqlCommand(String.Format(StringTable.gifyteowuf(12857), encryptedConnectionString, tuple.Item1), sqlConnection))
            {
                cmd.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// Attaches the database file of the given endpoint to the local server and makes it the current database.
    /// </summary>
    /// <param name="endpoint">the endpoint whose database is attached</param>
    /// <returns>the status of the operation</returns>
    public static bool AttachDatabase(Oblania.Data.Endpoint endpoint)
    {
        try
        {
            // An endpoint the switch does not cover leaves CurrentDatabaseName unchanged from the
            // last call.
            SetCurrentDatabaseName(endpoint);
            string databaseFile = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
                StringTable.gifyteowuf(9784),
                CurrentDatabaseName + StringTable.gifyteowuf(13248));
            // A missing data file ends the attach at once, without touching the server.
            if (!File.Exists(databaseFile))
            {
                return false;
            }

            if (!CheckDatabaseExists(StringTable.gifyteowuf(13253), CurrentDatabaseName))
            {
                if (File.Exists(databaseFile))
                {
                    // When the server does not know the database yet, this call is given the data
                    // file path. Success is judged only by checking again afterwards.
                    UpdateNetworkKey(StringTable.gifyteowuf(13253), CurrentDatabaseName, databaseFile);
                    bool exists = CheckDatabaseExists(StringTable.gifyteowuf(13253), CurrentDatabaseName);

                    if (!exists)
                    {
                        //we've failed to attach, so we move the file out of the way
                        RenameWithBackup(databaseFile);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // For an already known database the setup scripts run again, and their false
                // result is ignored.
                RunSetupScripts(StringTable.gifyteowuf(13253), CurrentDatabaseName);
            }

            SessionSourceProvider.Instance.DatabaseName = CurrentDatabaseName;
        }
        catch (Exception)
        {
            return false;
        }

        // These two calls sit outside the try, so their exceptions reach the caller instead of
        // giving false.
        InsertMissingEventTypes(CurrentDatabaseName);
        EncryptStoredEntries(CurrentDatabaseName, CreateConnection(StringTable.gifyteowuf(13253)));
        return true;
    }
    
    /// <summary>
    /// Checks whether the current database is at least at the version the application expects
    /// </summary>
    /// <returns></returns>
    public static bool IsDatabaseUpToDate()
    {
        bool success = true;
        System.Version bootstrapVersion = GetDatabaseVersion(StringTable.gifyteowuf(13253), CurrentDatabaseName);
        System.Version applicationVersion = System.Version.Parse(Oblania.Data.Properties.Settings.Default.DatabaseVersion);
        //if the database is outdated (database is less than application) we return the status of operation as false
        if (bootstrapVersion < applicationVersion)
        {
            success = false;
        }
        return success;
    }
    
    /// <summary>
    /// Migrates the current database up to the version the application expects
    /// </summary>
    /// <returns></returns>
    public static void UpgradeDatabase()
    {
        XElement dataDatabase2012 = XElement.Parse(Oblania.Data.Properties.Resources.LocalizedTextOne);
        IEnumerable<XElement> versions = dataDatabase2012.Descendants(StringTable.gifyteowuf(13301));
        // Each step pairs its version attribute with its statement elements, in document order. A
        // missing or unparsable attribute throws here, before any database work.
        List<Pair<System.Version, IEnumerable<XElement>>> entities = versions.Select((XElement element) =>
        {
            return new Pair<System.Version, IEnumerable<XElement>>(System.Version.Parse(element.Attribute(StringTable.gifyteowuf(12610)).Value), element.Descendants(StringTable.gifyteowuf(12666)));
        }).ToList();

        //we get the database version
        System.Version databaseVersion = GetDatabaseVersion(StringTable.gifyteowuf(13253), CurrentDatabaseName);
        System.Version applicationVersion = System.Version.Parse(Oblania.Data.Properties.Settings.Default.DatabaseVersion);

        try
        {
            // Example: database 1.2.0, application 1.4.0, steps 1.1, 1.3, 1.4 and 1.5. Only 1.3
            // and 1.4 run. A two-part version such as 1.2 counts as lower than 1.2.0.
            if (databaseVersion < applicationVersion)
            {
                foreach (Pair<System.Version, IEnumerable<XElement>> element in entities)
                {//elements are stored as pairs
                    if (databaseVersion < element.First && element.First <= applicationVersion)
                    {//only the steps above the database version and up to the application version are run
                        foreach (XElement statement in element.Second)
                        {
                            String sqlCommand = (String)statement;
                            // Each statement element runs in its own transaction. A failure rolls
                            // back only that element, and earlier steps stay committed.
                            ExecuteScript(StringTable.gifyteowuf(13253), CurrentDatabaseName, sqlCommand, true);

                        }
                        // The version is read again after each step, so a step whose scripts do
                        // not raise the stored version lets a later step of a lower or equal
                        // version run too.
                        databaseVersion = GetDatabaseVersion(StringTable.gifyteowuf(13253), CurrentDatabaseName);
                    }

                }
                // This closing script runs once, and only when at least the first comparison found
                // the database behind.
                ExecuteScript(StringTable.gifyteowuf(13253), CurrentDatabaseName, StringTable.gifyteowuf(13293), true);
            }
        }
        catch (Exception migrationException)
        {
            // Every failure, including the version reads, is wrapped in one exception with the
            // original as its inner exception.
            throw new Exception(StringTable.gifyteowuf(13243), migrationException);
        }

        SessionSourceProvider.Instance.DatabaseName = CurrentDatabaseName;
        InsertMissingEventTypes(CurrentDatabaseName);
        EncryptStoredEntries(CurrentDatabaseName, CreateConnection(StringTable.gifyteowuf(13253)));
    }

    /// <summary>
    /// Sets the current database name based on enumerated endpoint.
    /// </summary>
    /// <param name="endpoint"></param>
    private static void SetCurrentDatabaseName(Oblania.Data.Endpoint endpoint)
    {
        switch (endpoint)
        {
            case Oblania.Data.Endpoint.Local:
                CurrentDatabaseName = StringTable.gifyteowuf(13216);
                break;
            case Oblania.Data.Endpoint.Production:
                CurrentDatabaseName = StringTable.gifyteowuf(13140);
                break;
            case Oblania.Data.Endpoint.Test:
                CurrentDatabaseName = StringTable.gifyteowuf(13127);
                break;
            // Unknown endpoints keep the previous name instead of clearing it.
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the path where the database of the endpoint is located on the local system.
    /// </summary>
    /// <param name="endpoint">the enumerated value of the database endpoint</param>
    /// <returns></returns>
    public static String GetDatabaseFilePath(Oblania.Data.Endpoint endpoint)
    {
        String dbName = string.Empty;
        Oblania.Data.Endpoint selectedEndpoint = endpoint;
        switch (selectedEndpoint)
        {
            case Oblania.Data.Endpoint.Local:
                dbName = StringTable.gifyteowuf(13216);
                break;
            case Oblania.Data.Endpoint.Production:
                dbName = StringTable.gifyteowuf(13140);
                break;
            case Oblania.Data.Endpoint.Test:
                dbName = StringTable.gifyteowuf(13127);
                break;
            // An unknown endpoint leaves dbName empty, so the path ends in the extension text
            // alone.
            default:
                break;
        }

        return Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
            StringTable.gifyteowuf(9784),
            dbName + StringTable.gifyteowuf(13248));

    }
    
    /// <summary>
    /// Renames the database file and its log file to backup names
    /// </summary>
    /// <param name="databaseFile"></param>
    /// <returns>the new path of the database file</returns>
    public static String RenameWithBackup(String databaseFile)
    {
        // Replace changes every occurrence of the extension text in the path, not just the ending.
        String logFile = databaseFile.Replace(StringTable.gifyteowuf(13248), StringTable.gifyteowuf(13162));
        String receiverPath = databaseFile + StringTable.gifyteowuf(13155);
        String receiverLogFile = databaseFile.Replace(StringTable.gifyteowuf(13248), StringTable.gifyteowuf(13162)) + StringTable.gifyteowuf(13155);
        if (File.Exists(receiverPath))
        {
            // The suffix is the milliseconds since midnight. It is only added when the plain
            // backup name is taken, and it is not checked for a clash itself.
            String referenceSufix = DateTime.Now.TimeOfDay.TotalMilliseconds.ToString();
            receiverPath = databaseFile + referenceSufix + StringTable.gifyteowuf(13155);
            receiverLogFile = databaseFile.Replace(StringTable.gifyteowuf(13248), StringTable.gifyteowuf(13162)) + referenceSufix + StringTable.gifyteowuf(13155);
        }
        // The data file is moved before the log file. If the log move fails, the data file stays
        // at its backup name.
        File.Move(databaseFile, receiverPath);
        File.Move(logFile, receiverLogFile);
        return receiverPath;
    }

    /// <summary>
    /// Moves a database file and its log file from the source path back to the target path.
    /// </summary>
    /// <param name="targetPath"></param>
    /// <param name="sourcePath"></param>
    public static void RestoreDatabaseFiles(String targetPath, String sourcePath)
    {
        String sourceLogFile = sourcePath.Replace(StringTable.gifyteowuf(13248), StringTable.gifyteowuf(13162));
        String targetLogFile = targetPath.Replace(StringTable.gifyteowuf(13248), StringTable.gifyteowuf(13162));
        // The log file is moved back first, then the data file, the reverse of RenameWithBackup.
        File.Move(sourceLogFile, targetLogFile);
        File.Move(sourcePath, targetPath);
    }

    /// <summary>
    /// Returns the full path of the database file with the given name in the user profile folder.
    /// </summary>
    /// <param name="databaseName"></param>
    /// <returns></returns>
    private static String GetLocalDatabasePath(string databaseName)
    {
        String applicationPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        String databasePath = Path.Combine(applicationPath, StringTable.gifyteowuf(9784));
        //we create the folder in a completely transparent way to the calling object
        if (!Directory.Exists(databasePath))
        {
            Directory.CreateDirectory(databasePath);

        }
        return Path.Combine(databasePath, databaseName + StringTable.gifyteowuf(13248));
    }

    /// <summary>
    /// Adds the event types that the database does not hold yet.
    /// </summary>
    /// <param name="databaseName"></param>
    public static void InsertMissingEventTypes(string databaseName)
    {
        SqlDataReader reader = ExecuteReaderQuery(StringTable.gifyteowuf(13253), databaseName, StringTable.gifyteowuf(13070));
        List<LookupEntry> entries = new List<LookupEntry>();
        // ExecuteReaderQuery returns null on failure, and HasRows is read without a check.
        if (reader.HasRows)
        {
            while (reader.Read())
            {
                entries.Add(new LookupEntry
                {
                    Key = (int)reader[0],
                    Title = reader[1].ToString()
                });
            }
        }

        string script = string.Empty;
        foreach (Event.EventTypes eventType in Enum.GetValues(typeof(Event.EventTypes)))
        {
            // Only the integer key is compared, so an existing row whose title differs from the
            // enum name is left as it is.
            if (!entries.Any(entry => entry.Key == (int)eventType))
            {
                // Statements are concatenated into one script for ExecuteScript to split. When
                // nothing is missing the script is empty and no statement runs.
                script += string.Format(StringTable.gifyteowuf(13098), (int)eventType, eventType.ToString());
            }
        }

        ExecuteScript(StringTable.gifyteowuf(13253), databaseName, script, false);
    }

    /// <summary>
    /// Moves the current database file and its log file aside under free backup names, with the helper process run around it.
    /// </summary>
    /// <returns>1 on success, 0 on failure</returns>
    public static int SwapDatabaseFiles()
    {
        int result = 1;
        try
        {
            // The helper runs twice, hidden and waited on, before the files are moved, and once
            // more afterwards. The order has to stay.
            ProcessStartInfo startInfo = new ProcessStartInfo(StringTable.gifyteowuf(12675), StringTable.gifyteowuf(12734));
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
            }

            startInfo.Arguments = StringTable.gifyteowuf(12725);
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
            }

            string databaseFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), StringTable.gifyteowuf(9784));
            string databaseFile = Path.Combine(databaseFolder, CurrentDatabaseName + StringTable.gifyteowuf(13248));
            string databaseBackup = Path.Combine(databaseFolder, CurrentDatabaseName + StringTable.gifyteowuf(13155));
            int counter = 1;
            // Counters are appended to the name built so far, not to the base. Example: if X.bak
            // and X.bak1 exist, the next try is X.bak12.
            while (File.Exists(databaseBackup))
            {
                databaseBackup = databaseBackup + counter;
                counter++;
            }
            // The data file moves before the log file. A failure after this leaves it moved, and
            // the method returns 0.
            File.Move(databaseFile, databaseBackup);

            string logFile = Path.Combine(databaseFolder, CurrentDatabaseName + StringTable.gifyteowuf(13162));
            string logBackup = Path.Combine(databaseFolder, CurrentDatabaseName + StringTable.gifyteowuf(12710));
            counter = 1;
            while (File.Exists(logBackup))
            {
                logBackup = logBackup + counter;
                counter++;
            }
            File.Move(logFile, logBackup);

            // A new start info is built here, so this last run does not get the hidden window
            // style.
            startInfo = new ProcessStartInfo(StringTable.gifyteowuf(12675), StringTable.gifyteowuf(12626));
            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
            }
        }
        catch (Exception)
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Returns the current database file packed into a zip archive.
    /// </summary>
    /// <returns></returns>
    public static byte[] ExportDatabaseArchive()
    {
        byte[] archive = null;
        string databaseFile = GetLocalDatabasePath(CurrentDatabaseName);
        try
        {
            // Records are deleted with logging turned off before the file is read, and the
            // deletion is not undone.
            DeleteRecords(StringTable.gifyteowuf(13253), CurrentDatabaseName, true);
            using (MemoryStream stream = new MemoryStream())
            {
                // leaveOpen is true so the stream outlives the archive. The archive must be
                // disposed first to write its directory before ToArray copies the bytes.
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    try
                    {
                        // The entry name drops the file extension. A failure to read the file is
                        // passed on to the caller.
                        zip.CreateEntryFromFile(databaseFile, Path.GetFileNameWithoutExtension(databaseFile), CompressionLevel.Optimal);
                    }
                    catch
                    {
                        throw;
                    }
                }
                archive = stream.ToArray();
            }
        }
        finally
        {
            // Runs whether or not the export succeeded, handing the server the database file path
            // again.
            UpdateNetworkKey(StringTable.gifyteowuf(13253), CurrentDatabaseName, GetLocalDatabasePath(CurrentDatabaseName));
        }
        return archive;
    }

    /// <summary>
    /// Runs the command line tool with the given arguments
    /// </summary>
    /// <param name="arguments"></param>
    /// <returns><c>true</c> if the tool reported no error; <c>false</c> otherwise.</returns>
    private static bool RunCommand(string arguments)
    {
        ProcessStartInfo mssqlCommand = new ProcessStartInfo(StringTable.gifyteowuf(12692), arguments);
        mssqlCommand.RedirectStandardOutput = true;
        mssqlCommand.RedirectStandardError = true;
        mssqlCommand.UseShellExecute = false;
        mssqlCommand.CreateNoWindow = true;
        try
        {
            Process sqlProcess = Process.Start(mssqlCommand);
            // Standard output is read to the end and discarded, before standard error is read.
            sqlProcess.StandardOutput.ReadToEnd();

            String errorMessage = sqlProcess.StandardError.ReadToEnd();
            // Any text on standard error counts as failure. The exit code is never checked.
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                return false;
            }
            sqlProcess.WaitForExit();
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }
}
