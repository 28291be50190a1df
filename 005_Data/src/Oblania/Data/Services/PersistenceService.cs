/*
 * Stores the application's data as files under a per-endpoint folder in the user profile:
 * locations, the current user, light content categories, firmware release lists and images, and
 * events. Most of these are written as JSON with one shared set of Newtonsoft settings, and
 * SaveSingle and LoadSingle encrypt and decrypt them through CryptKeeper. Most public async
 * methods hand their work to one static QueuedTaskScheduler with a concurrency level of one, and
 * most of them report failures as PersistenceResult values instead of throwing. Migrate reads a
 * legacy NHibernate database if one exists on disk, writes its locations and private content into
 * the file layout through the same save methods, and then detaches the database. Errors are
 * appended to exceptions.log in the user folder, and some are also mailed when
 * LogSettings.ExceptionEmail is set.
 */
using System;
using System.Collections.Generic;
using Oblania.Data.Entities;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Oblania.Data.Extensions;
using System.Threading.Tasks.Schedulers;
using Newtonsoft.Json;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using NHibernate.Linq;
using NHibernate.Util;
using System.IO.Compression;

namespace Oblania.Data.Services
{
    using TaskSchedulerExtensions = Oblania.Data.Extensions.TaskSchedulerExtensions;

    /// <summary>
    /// Every path is fixed in the constructor from the endpoint, so one instance always reads and
    /// writes the same tree; the only field the class itself changes after construction is
    /// _LoggedInUser.
    /// </summary>
    public class PersistenceService : IPersistenceService
    {
        #region Static

        private const Boolean DisableEncryption = true;

        /// <summary>
        /// Set once per instance; its name becomes the last folder of _RootFilePath, and it also
        /// selects the legacy database that Migrate opens.
        /// </summary>
        private readonly Endpoint _Endpoint;

        /// <summary>
        /// The field is static and has a concurrency level of one, so queued work from every
        /// instance of this class runs one item at a time and file reads never overlap writes.
        /// Blocking on a task from this queue with .Result or .Wait waits behind any work already
        /// queued.
        /// </summary>
        private readonly static QueuedTaskScheduler taskQueue = new QueuedTaskScheduler(1);

        /// <summary>
        /// Set only by LoadCurrentUserSync after a load reports success, so it is null until then,
        /// or when user.dat is missing. It names the logout backup archive and is printed in
        /// exception emails.
        /// </summary>
        private User _LoggedInUser;

        #endregion Static

        #region Paths

        /// <summary>
        /// Public content and firmware sit directly under this root, outside CurrentUser, so a
        /// logout does not touch them because it deletes only the user folder.
        /// </summary>
        internal readonly string _RootFilePath;

        /// <summary>
        /// Holds everything tied to the signed-in user: user.dat, exceptions.log, Installations,
        /// Private Content and Events. Logout zips this folder and then deletes it as a whole.
        /// </summary>
        internal readonly string _UserFolderPath;

        /// <summary>
        /// user.dat, written by SaveUserAsync and read by LoadCurrentUserSync.
        /// </summary>
        internal readonly string _UserFilePath;

        /// <summary>
        /// Append-only log written by LogException(Event); DeleteContent skips this exact path.
        /// </summary>
        internal readonly string _ExceptionFilePath;

        /// <summary>
        /// Format string with {0} for the event time and {1} for its data, each on its own line,
        /// with a line break before and after.
        /// </summary>
        internal readonly string _ExceptionFileTemplate;

        internal readonly string _InstallationFolderPath;

        internal readonly string _PrivateContentFolderPath;

        /// <summary>
        /// presets.dat inside Private Content; SavePrivateContentAsync writes all private content
        /// into this single file.
        /// </summary>
        internal readonly string _PrivatePresetFilePath;

        internal readonly string _PublicContentFolderPath;

        internal readonly string _FirmwareFolderPath;

        /// <summary>
        /// firmware.dat holds the whole list of firmware releases; the image files sit beside it in
        /// the same folder.
        /// </summary>
        internal readonly string _FirmwareFilePath;

        /// <summary>
        /// One file per event, named by the event Id; ClearAllEventsSync zips and then removes this
        /// folder.
        /// </summary>
        internal readonly string _EventsFolderPath;

        #endregion Paths

        #region File Extensions

        /// <summary>
        /// Every serialized file uses this extension, and LoadContent picks up only files whose
        /// extension equals this string exactly, so changing it would hide files already saved
        /// under the old extension.
        /// </summary>
        internal string DataFileExtension = ".dat";

        internal string _ImageFileExtension = ".kimg";

        internal string _MetadataFileExtension = ".metadat";

        #endregion

        #region Constructor

        /// <summary>
        /// Builds every path up front but creates only the user folder; the other folders are
        /// created by SaveSingle just before their first write. The default endpoint is Production.
        /// </summary>
        public PersistenceService( 
            Endpoint endpoint = Endpoint.Production )
        {
            _Endpoint = endpoint;

            // Each endpoint gets its own tree, e.g. "<profile>\Oblania\Production". Data for
            // different endpoints never mixes.
            _RootFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania", _Endpoint.ToString());

            _UserFolderPath = Path.Combine( _RootFilePath, "CurrentUser" );
            _UserFilePath = Path.Combine( _UserFolderPath, String.Format( "user{0}", DataFileExtension ) );
            _ExceptionFilePath = Path.Combine( _UserFolderPath, "exceptions.log" );
            _ExceptionFileTemplate = Environment.NewLine + "{0}" + Environment.NewLine + "{1}" + Environment.NewLine;
            _InstallationFolderPath = Path.Combine( _UserFolderPath, "Installations" );
            _PrivateContentFolderPath = Path.Combine( _UserFolderPath, "Private Content" );
            _PrivatePresetFilePath = Path.Combine( _PrivateContentFolderPath, String.Format( "presets{0}", DataFileExtension ) );
            _PublicContentFolderPath = Path.Combine( _RootFilePath, "Public Content" );
            _FirmwareFolderPath = Path.Combine(_RootFilePath, "Firmware");
            _FirmwareFilePath = Path.Combine( _FirmwareFolderPath, String.Format( "firmware{0}", DataFileExtension ) );
            _EventsFolderPath = Path.Combine( _UserFolderPath, "Events" );
            
            // Create User Directory if one doesn't exist
            try
            {
                // A failure here does not stop construction; it is only logged, and LogException
                // tries to create the same folder again itself.
                if (!Directory.Exists(_UserFolderPath))
                {
                    Directory.CreateDirectory(_UserFolderPath);
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        #endregion

        #region DB Migration

        /// <summary>
        /// One-off import from the legacy database into the file layout. It runs on the caller's
        /// thread and blocks on each queued step with .Result or .Wait, so each step finishes
        /// before the next starts. Calling it again reads the database again, but locations whose
        /// saved file is already as new as the legacy row are skipped.
        /// </summary>
        public void Migrate()
        {

            // If the DB doesn't exist , bail
            String dbname = DbHelper.GetDatabaseName(_Endpoint);

            // With no database file there is nothing to migrate, so the method returns without
            // touching any files.
            if (!File.Exists(dbname))
            {
                return;
            }

            // Init legacy context connection
            bool initialized = DbHelper.InitDatabase( _Endpoint );

            // If initialized
            if( initialized )
            {
                // Get logged in user
                var user = LoadLegacyUserAsync().Result;

                // Invalidate bootstrap sync
                if (user!= null)
                {
                    // Moves LastSync ten years into the past; the legacy user is then written to
                    // user.dat, replacing any existing file, before the locations are processed.
                    user.LastSync = ServerTime.Now.AddYears(-10);
                    SaveUserAsync(user).Wait();
                }

                // Load all locations
                var locations = this.LegacyQuery<Location>().Result;

                // If we have locations
                if( locations != null &&
                    locations.Count() > 0 )
                {
                    // Fetch the metadata map
                    var cache = new HashSet<LocationMetaData>();
                    // Reads every location file that was already migrated, as metadata, and keeps
                    // only successful loads. Example: the first run finds no file for a location,
                    // so the location is migrated. It is saved with updateTimestamp false, so the
                    // file keeps the legacy UpdatedAt. On a second run cached UpdatedAt < legacy
                    // UpdatedAt is false, so that location is skipped.
                    var metadataResults = LoadAllLocationsAsync().Result;
                    foreach( var metaDataResult in metadataResults )
                    {
                        // Failed or unreadable files stay out of the cache, so their locations are
                        // migrated again and their files overwritten.
                        if( metaDataResult.Status == PersistenceStatus.Successful )
                        {
                            cache.Add( metaDataResult.Item );
                        }
                    }

                    // For Each Location
                    foreach( var location in locations )
                    {
                        // Locations in this state are not migrated
                        if( location.SyncStatus == LocationSyncStatus.Deleted )
                        {
                            continue;
                        }

                        // Determine Sync Status
                        switch( location.SyncStatus )
                        {
                            // Working and SyncUpRequired become SyncUpNeeded, SyncError becomes
                            // SyncDownRequired, and Synced stays as it is; any other status is
                            // left unchanged. The new status is stored only if the differential
                            // check below leads to a save.
                            case LocationSyncStatus.Working:
                            {
                                location.SyncStatus = LocationSyncStatus.SyncUpNeeded;
                                break;
                            }
                            case LocationSyncStatus.SyncError:
                            {
                                location.SyncStatus = LocationSyncStatus.SyncDownRequired;
                                break;
                            }
                            case LocationSyncStatus.SyncUpRequired:
                            {
                                location.SyncStatus = LocationSyncStatus.SyncUpNeeded;
                                break;
                            }
                            case LocationSyncStatus.Synced:
                            {
                                location.SyncStatus = LocationSyncStatus.Synced;
                                break;
                            }
                        }
                        
                        // Differential Cache
                        var cachedLocationMetadata = cache
                            .Where( ge => ge.Id == location.Id )
                            .FirstOrDefault();

                        // If we don't have this location
                        // OR if the updated at date of the cached version is OLDER than the update date of the legacy version
                        if( cachedLocationMetadata == null ||
                            cachedLocationMetadata.UpdatedAt < location.UpdatedAt )
                        {

                            // Migrate all legacy associations
                            foreach (var keypad in location.Keypads)
                            {
                                // Each legacy button is pointed back at its location. Its legacy
                                // trigger, when present, is registered on the location and set as
                                // the button's Trigger before the buttons are added.
                                var legacyButtons = keypad.LegacyButtons.ToList();
                                foreach(var b in legacyButtons)
                                {
                                    b.Location = location;
                                    var newTrigger = b.LegacyTrigger;
                                    if (newTrigger != null)
                                    {
                                        location.AddAssociation<KeypadTrigger>(newTrigger);
                                        b.Trigger = newTrigger;
                                    }
                                }
                                // Buttons are added as one batch after the inner loop, once their
                                // Location and Trigger have been set.
                                location.AddAssociations<KeypadButton>(legacyButtons);
                            }

                            // Iterates over a ToList copy of the lamps; each lamp's legacy
                            // emitters become associations of the location.
                            foreach (var lamp in location.Lamps.ToList())
                            {
                                var emitters = lamp.LegacyEmitters.ToList();
                                location.AddAssociations<Emitter>(emitters);
                            }

                            foreach (var group in location.Groups.ToList())
                            {
                                // Clearing first means the group ends up with exactly its legacy
                                // emitters instead of adding them to any emitters it already had.
                                group.ClearEmitters();
                                group.AddEmitters( group.LegacyEmitters );
                            }

                            foreach (var scene in location.Scenes)
                            {
                                var legacyStates = scene.LegacySceneStates.ToList();
                                // Legacy scene states of every scene are registered on the
                                // location.
                                location.AddAssociations<SceneState>(legacyStates);
                            }

                            foreach (var timeEntry in location.TimeTriggerEntries)
                            {
                                var legacyTriggers = timeEntry.LegacyTimeTriggers.ToList();
                                // Legacy time triggers of every time entry are registered on the
                                // location.
                                location.AddAssociations<TimeTrigger>(legacyTriggers);
                            }

                            foreach (var satellite in location.Satellites)
                            {
                                // For each satellite the code carries over its analog IO
                                // configurations, whose legacy groups become Targets, plus its DMX
                                // triggers, its DMX output fixtures and both master groups, all
                                // from their legacy properties.
                                var legacyAIoConfigs = satellite.LegacyAnalogIoConfigurations.ToList();
                                
                                foreach (var config in legacyAIoConfigs)
                                {
                                    // Each configuration's triggers are registered before the
                                    // configuration itself is added.
                                    location.AddAssociations<AnalogIoTrigger>(config.LegacyTriggers);
                                    config.Targets = config.LegacyGroups;
                                }

                                location.AddAssociations<AnalogIoConfiguration>(legacyAIoConfigs);

                                var legacyDTriggers = satellite.LegacyDmxTriggers.ToList();
                                location.AddAssociations<DmxTrigger>(legacyDTriggers);

                                var legacyDmxOutFixtures = satellite.LegacyDmxOutFixtures.ToList();
                                location.AddAssociations<DmxOutFixture>(legacyDmxOutFixtures);

                                // After the association loops the location gets a SoftwareUpgrade
                                // event and is saved with updateTimestamp false. This keeps the
                                // legacy UpdatedAt that the differential check compares against on
                                // a later run.
                                satellite.DMXInputMasterGroup = satellite.LegacyDmxInputMasterGroup;
                                satellite.AnalogInputMasterGroup = satellite.LegacyAnalogInputMasterGroup;
                            }
                            
                            // Audit
                            CreateEvent( Event.EventTypes.SoftwareUpgrade, "1.6 from 1.3 or before", location );

                            // Save, don't update the last updated timestamp
                            SaveLocationAsync( location, updateTimestamp : false ).Wait();
                        }
                    }
                }

                // Load legacy content
                var lContent = this.LegacyQuery<LightContent>().Result;
                // Only non-public legacy content is carried over; public items are not migrated
                // here.
                if( lContent != null && 
                    lContent.Count() > 0 )
                {
                    // Migrate all private content to the new structure
                    var migratedPublicContent = 
                    lContent
                        .Where( gc => !gc.IsPublic )
                        .ToList();
                    // All of it goes into one new non-public category that is saved to
                    // presets.dat. SavePrivateContentAsync stamps its UpdatedAt, and a second run
                    // overwrites the file with the same set.
                    var firstLC = new LightContentCategory();

                    firstLC.IsPublic = false;
                    firstLC.LightContent = migratedPublicContent.ToList();
                    SavePrivateContentAsync( firstLC ).Wait();
                }

                // Detach the db so SimpleAnalog can read it
                var detachStatus = DbHelper.DetachDatabaseSimple();

                // Any status other than 1 counts as a failed detach. It is recorded as an
                // Exception event with no location, and CreateEvent also appends it to
                // exceptions.log.
                if (detachStatus != 1)
                {
                    CreateEvent(Event.EventTypes.Exception, "Failed to detach the legacy database...need to ensure data was migrated and manually archive the mdf file.", null, null);
                }
            }
        }

        #endregion

        #region Direct Disk Operations

        /// <summary>
        /// Queues LegacyQuerySync so legacy reads wait their turn behind file work; the task result
        /// is null when the query failed.
        /// </summary>
        private Task<IEnumerable<T>> LegacyQuery<T>()
            where T : class, ISyncable
        {
            return TaskSchedulerExtensions.RunTask(taskQueue, () => LegacyQuerySync<T>());
        }

        private IEnumerable<T> LegacyQuerySync<T>() 
            where T : class, ISyncable
        {
            // Reads every row of T through a default unit of work. ToList materializes the rows
            // before the unit of work is disposed at the end of the using block.
            using (var puow = UnitOfWork.CreateDefault())
            {
                try
                {
                    return puow.Session.Query<T>().ToList();
                }
                catch (Exception ex)
                {
                    // Since we're getting stuff we don't commit the transaction.
                    LogException(ex);
                    puow.Rollback();
                    return null;
                }
            }
        }

        /// <summary>
        /// Load the current user from the legacy database
        /// </summary>
        /// <returns>Logged in user</returns>
        private Task<User> LoadLegacyUserAsync()
        {
            // Queued like the other persistence calls; the result is null when no user was read.
            return TaskSchedulerExtensions.RunTask(taskQueue, () => LoadLegacyUserSync());
        }

        /// <summary>
        /// Load the current user from the legacy database
        /// </summary>
        /// <returns>Logged in user</returns>
        private User LoadLegacyUserSync()
        {
            // Hang onto the user until we've read it.
            User user = null;
            
            // Uses a stateless unit of work and takes the first user row. The result is null when
            // the table is empty or the query throws; on a throw the failure is logged and the
            // unit of work rolled back.
            using (var luow = StatelessUnitOfWork.CreateDefault())
            {
                try
                {
                    user = luow.Session.Query<User>().FirstOrDefault();
                    luow.Commit();
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    luow.Rollback();
                }
            }

            return user;
        }


        #endregion

        #region Exceptions

        /// <summary>
        /// Log exception synchrounsly
        /// </summary>
        /// <param name="eventToLog">event to log</param>
        public void LogException( Event eventToLog )
        {
            // Log the exception by writing to the exception.log in the UserDirectory
            try
            {
                // The folder is created again on each write because LogoutUserSync deletes it and
                // the constructor may have failed to create it; without this check the append
                // would fail after a logout.
                if (!Directory.Exists(_UserFolderPath))
                {
                    Directory.CreateDirectory(_UserFolderPath);
                }
                using (var sw = new StreamWriter(this._ExceptionFilePath, true))
                {
                    // Example: an event with data "boom" appends a line break, its CreatedAt,
                    // "boom" and two line endings, because WriteLine adds one after the template's
                    // own. Every failure here is swallowed, so logging never throws to the caller.
                    sw.WriteLine(String.Format(_ExceptionFileTemplate, eventToLog.CreatedAt, eventToLog.EventData));
                }
            }
            catch
            {
                // We failed to log the exception for some reason, bail if we cant write to the local file.
                return;
            }
        }

        /// <summary>
        /// Wraps the exception in an Exception-type Event whose data is the text from
        /// ToDetailString, then appends it to exceptions.log.
        /// </summary>
        private void LogException( Exception ex )
        {
            // Create Error report
            Event evt = new Event();
            evt.EventType = Event.EventTypes.Exception;
            evt.EventData = ex.ToDetailString( "" );

            LogException( evt );
        }

        /// <summary>
        /// Sends mail only when LogSettings.ExceptionEmail is set and otherwise does nothing, which
        /// is why callers also call LogException(ex) to reach the local log. Every failure, SMTP
        /// errors included, is swallowed.
        /// </summary>
        private void LogException( Exception ex, string message )
        {
            try
            {
                // Create Error report
                string entityJson = ex.ToDetailString( "" ) + Environment.NewLine +
                                    "Additional Info: " + message;

                // If the application is compiled in release code(aka production), log the error via email sent to dev lads
                if( LogSettings.ExceptionEmail )
                {
                    MailAddress fromAddress = new MailAddress( "software@mailer.example", "Exception" );

                    MailAddress toAddress = new MailAddress( "software@mailer.example", "Sam" );

                    // The software account is the sender
                    var smtpServer = new SmtpClient
                    {
                        Host = Oblania.MockUp.Properties.Settings.Default.ExceptionEmailSmtpHost,
                        Port = 587,
                        EnableSsl = true,
                        DeliveryMethod = SmtpDeliveryMethod.Network,
                        UseDefaultCredentials = false,
                        Credentials = new NetworkCredential( "software@mailer.example", "<SMTP_PASSWORD>" )
                    };


                    // New Email Message
                    string emailMessage = "";

                    // Prepend Software Version
                    emailMessage = "Software Version: " + Assembly.GetEntryAssembly().GetName().Version.ToString() + "\n";
                    // _LoggedInUser is concatenated directly, so when no user is loaded nothing
                    // follows "User: ".
                    emailMessage += "User: " + _LoggedInUser + "\n";
                    emailMessage += entityJson;


                    using( var mailMessage = new MailMessage( fromAddress, toAddress )
                    {
                        Subject = "Exception Report",
                        Body = emailMessage
                    } )
                    {
                        // Send is synchronous, so the calling or queued thread waits until the
                        // SMTP exchange ends.
                        smtpServer.Send( mailMessage );
                    }

                    return;
                }
            }
            catch
            {
                return;
            }
        }

        #endregion

        #region Utils


        /// <summary>
        /// For each folder path this deletes the files directly inside it, not in its subfolders,
        /// and returns one result per file, skipping exceptions.log. A missing folder adds no
        /// result, and an error while listing a folder adds one FileIOError result carrying that
        /// path.
        /// </summary>
        private IEnumerable<PersistenceResult<String>> DeleteContent( IEnumerable<String> paths )
        {
            List<PersistenceResult<String>> contentResults = new List<PersistenceResult<String>>();

            foreach( var path in paths )
            {
                try
                {
                    if( Directory.Exists( path ) )
                    {
                        var directory = new DirectoryInfo( path );
                        var files = directory.GetFiles();

                        foreach( var file in files )
                        {
                            try
                            {
                                // The comparison uses the full path, so only the log file in the
                                // user folder is protected.
                                if( file.FullName != _ExceptionFilePath )
                                {
                                    File.Delete( file.FullName );
                                    contentResults.Add( new PersistenceResult<String>( file.FullName, PersistenceStatus.Successful, PersistenceAction.Clear ) );
                                }
                            }
                            catch( Exception ex )
                            {
                                LogException( ex );
                                contentResults.Add( new PersistenceResult<String>( file.FullName, PersistenceStatus.FileIOError, PersistenceAction.Clear, ex.Message ) );
                            }
                        }
                    }
                }
                catch( Exception ex )
                {
                    // Catch a directory error
                    LogException( ex );
                    contentResults.Add( new PersistenceResult<String>( path, PersistenceStatus.FileIOError, PersistenceAction.Clear, ex.Message ) );
                }
            }

            return contentResults;
        }

        /// <summary>
        /// Creates the target folder if needed, then writes item to fullPath through
        /// SerializeToJsonFile with its default, encrypted output. It never throws: a folder error
        /// becomes a FileIOError result that holds the item, and serializer failures come back as
        /// their own results.
        /// </summary>
        internal PersistenceResult<T> SaveSingle<T>( T item, string path, string fullPath )
        {
            // Create the type result
            PersistenceResult<T> singleResult = null;

            // Protected from explosions
            try
            {
                        // Create path if it doesn't exist
                        if( !Directory.Exists( path ) )
                        {
                            Directory.CreateDirectory( path );
                        }

                        // Set result
                        singleResult = SerializeToJsonFile<T>( fullPath, item );
            }
            catch( Exception ex )
            {
                // Log exception
                LogException( ex, "Method: SaveSingle" );
                // Both overloads are called: the first sends mail only when enabled, and the
                // second appends to exceptions.log.
                LogException( ex );

                // Set Return result
                singleResult = new PersistenceResult<T>( item , PersistenceStatus.FileIOError , PersistenceAction.Save , ex.Message);
            }

            // RETURN
            return singleResult;
        }

        /// <summary>
        /// A missing file is not an error. It yields Successful with no item passed, so callers
        /// must check Item as well as Status. LoadCurrentUserSync, for example, stores that empty
        /// item as the logged-in user.
        /// </summary>
        internal PersistenceResult<T> LoadSingle<T>( string fullPath )
        {
            // Create type result
            PersistenceResult<T> singleResult = null;

            // Protected from explosions
            try
            {
                        // Check for existence
                        if( File.Exists( fullPath ) )
                        {
                            // Set result
                            singleResult = DeserializeJsonFromFile<T>( fullPath );
                        }
                        else
                        {
                            // No file, clean query
                            singleResult = new PersistenceResult<T>( PersistenceStatus.Successful , PersistenceAction.Query );
                        }
            }
            catch( Exception ex )
            {
                // Log Exception
                LogException( ex );

                // Return result
                singleResult = new PersistenceResult<T>( PersistenceStatus.FileIOError , PersistenceAction.Query , ex.Message);
            }

            // RETURN
            return singleResult;
        }

        /// <summary>
        /// Reading heavy operation reading files and directories
        /// </summary>
        /// <typeparam name="T">Type of Query</typeparam>
        /// <param name="path">Path to objects</param>
        private IEnumerable<PersistenceResult<T>> LoadContent<T>( string path )
        {
            // Create Result Bin
            List<PersistenceResult<T>> queryResults = new List<PersistenceResult<T>>();

            // Protected from explosions
            try
            {
                // Check for a location folder
                if( Directory.Exists( path ) )
                {
                    // Create Directory info
                    DirectoryInfo directory = new DirectoryInfo( path );

                    // Iterate thru and find all filenames that match
                    foreach( var file in directory.GetFiles().Where( f => f.Extension == DataFileExtension ) )
                    {
                        // Create query result
                        PersistenceResult<T> queryResult = LoadSingle<T>( file.FullName );
                        // Only files directly in the folder with the exact data extension are
                        // read, for example presets.dat but not exceptions.log. Each file's own
                        // failure stays in its own result, so one bad file does not drop the
                        // others, and a missing folder gives an empty list.
                        queryResults.Add( queryResult );
                    }
                }
            }
            catch( Exception ex )
            {
                // The whole directory crapped out, log and insert dummy item in list
                LogException( ex );
                // This result has no item, so callers that read Item from every result must allow
                // for null.
                queryResults.Add( new PersistenceResult<T>( PersistenceStatus.FileIOError , PersistenceAction.Query , ex.Message) );
            }

            // RETURN
            return queryResults;
        }

        /// <summary>
        /// Writes the JSON to a sibling temp file, then copies it over filePath and deletes the
        /// temp file, so filePath is replaced only after the complete text has been written.
        /// Example: Installations\&lt;id&gt;.dat is first written as
        /// Installations\&lt;id&gt;_temp.dat. Failures return SerializationError, EncrpytionError
        /// or FileIOError instead of throwing.
        /// </summary>
        public PersistenceResult<T> SerializeToJsonFile<T>( string filePath , T obj, Boolean disableEncryption = false )
        {
            JsonSerializerSettings s = new JsonSerializerSettings();
            // Every serializer here repeats these settings exactly, and reading needs the same
            // ones. PreserveReferencesHandling.Objects writes $id and $ref markers that resolve
            // only when read with that setting. Replace makes deserialization replace collections
            // created by constructors instead of appending to them, and Ignore leaves null members
            // out of the output.
            s.ObjectCreationHandling = ObjectCreationHandling.Replace;
            s.NullValueHandling = NullValueHandling.Ignore;
            s.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
            try
            {
                string fileName = Path.GetFileName( filePath );
                string fileNameWithoutExt = Path.GetFileNameWithoutExtension( fileName );
                string tempFilePath = filePath.Replace( fileName , fileNameWithoutExt + "_temp.dat" );
                string encodedJson = "";

                // Save to temp file
                using( StreamWriter writer = new StreamWriter( tempFilePath , false ) )
                {
                    string json;

                    // Load object
                    try
                    {
                        json = JsonConvert.SerializeObject( obj , Newtonsoft.Json.Formatting.Indented , s );
                    }
                    catch( Exception ex )
                    {
                        LogException( ex , "Method: SerializeToJsonFile -- SerializeObject" );
                        LogException( ex );
                        // Returning here skips the copy step, so the existing file at filePath is
                        // left untouched.
                        return new PersistenceResult<T>( obj , PersistenceStatus.SerializationError , PersistenceAction.Save , ex.Message);
                    }

                    // If encryption isn't disabled
                    if( !disableEncryption )
                    {
                        // Encrypt the object
                        try
                        {
                            // Encryption is on unless the caller passes true. SaveSingle never
                            // passes it, so every file SaveSingle writes is encrypted and must be
                            // read back with the default of DeserializeJsonFromFile.
                            encodedJson = CryptKeeper.Encrypt( json );
                        }
                        catch( Exception ex )
                        {
                            LogException( ex , "Method: SerializeToJsonFile -- EncryptAndEncodeString" );
                            LogException( ex );
                            return new PersistenceResult<T>( obj , PersistenceStatus.EncrpytionError , PersistenceAction.Save , ex.Message);
                        }
                    }
                    else
                    {
                        // No Encryption
                        encodedJson = json;
                    }

                    // Write it out
                    writer.Write( encodedJson );
                }

                // Copy over temp file
                File.Copy( tempFilePath , filePath , true );

                // Delete old temp file
                File.Delete( tempFilePath );
            }
            catch( Exception ex )
            {
                LogException( ex , "Method: SerializeToJsonFile -- File IO" );
                LogException( ex );
                return new PersistenceResult<T>( obj , PersistenceStatus.FileIOError , PersistenceAction.Save , ex.Message);
            }

            // RETURN
            return new PersistenceResult<T>( obj , PersistenceStatus.Successful , PersistenceAction.Save  );
        }

        /// <summary>
        /// Writes compact, unencrypted JSON straight to filePath with no temp file, and returns
        /// false on any failure without logging it. StaticDeserializeJsonFromFile decrypts by
        /// default, so it needs encrypted set to false to read this output.
        /// </summary>
        public static bool StaticSerializeToJsonFile<T>( string filePath , T obj )
        {
            JsonSerializerSettings s = new JsonSerializerSettings();
            s.ObjectCreationHandling = ObjectCreationHandling.Replace;
            s.NullValueHandling = NullValueHandling.Ignore;
            s.PreserveReferencesHandling = PreserveReferencesHandling.Objects;

            try
            {
                using( StreamWriter writer = new StreamWriter( filePath , false ) )
                {
                    string json;

                    // Json it
                    try
                    {
                        json = JsonConvert.SerializeObject( obj , Newtonsoft.Json.Formatting.None , s );
                    }
                    catch
                    {
                        return false;
                    }

                    // Write it out
                    writer.Write( json );
                }
            }
            catch( Exception )
            {
                // Return result
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the same settings and compact format as StaticSerializeToJsonFile but returns the
        /// text; null means serialization failed.
        /// </summary>
        public static string StaticSerializeToJson<T>( T obj )
        {
            JsonSerializerSettings s = new JsonSerializerSettings();
            s.ObjectCreationHandling = ObjectCreationHandling.Replace;
            s.NullValueHandling = NullValueHandling.Ignore;
            s.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
            try
            {
                                        string json;

                                        // Json it
                                        try
                                        {
                                            json = JsonConvert.SerializeObject( obj , Newtonsoft.Json.Formatting.None , s );
                                        }
                                        catch
                                        {
                                            return null;
                                        }

                return json;
            }
            catch( Exception )
            {
                // Return result
                return null;
            }
        }

        /// <summary>
        /// Mirror of SerializeToJsonFile: it reads the whole file, decrypts it unless
        /// disableEncryption is true, then deserializes it. Each stage has its own status:
        /// EncrpytionError for decryption, SerializationError for JSON, and FileIOError for opening
        /// or reading the file.
        /// </summary>
        public PersistenceResult<T> DeserializeJsonFromFile<T>( string filePath , Boolean disableEncryption = false)
        {
            JsonSerializerSettings s = new JsonSerializerSettings();
            s.ObjectCreationHandling = ObjectCreationHandling.Replace;
            s.NullValueHandling = NullValueHandling.Ignore;
            s.PreserveReferencesHandling = PreserveReferencesHandling.Objects;

            try
            {
                T obj;

                using( StreamReader reader = new StreamReader( filePath ) )
                {
                    // Is encryption enabled?
                    if (!disableEncryption)
                    {
                        string encrypted = reader.ReadToEnd();
                        String decodedJson;

                        // Decrypt
                        try
                        {
                            decodedJson = CryptKeeper.Decrypt(encrypted);
                        }
                        catch (Exception ex)
                        {
                            LogException(ex);
                            return new PersistenceResult<T>( PersistenceStatus.EncrpytionError , PersistenceAction.Query , ex.Message);
                        }

                        // Read it in
                        try
                        {
                            obj = JsonConvert.DeserializeObject<T>(decodedJson, s);
                        }
                        catch (Exception ex)
                        {
                            LogException(ex);
                            return new PersistenceResult<T>( PersistenceStatus.SerializationError , PersistenceAction.Query , ex.Message);
                        }
                    }
                    else
                    {
                        String decodedJson = reader.ReadToEnd();

                        // Read it in
                        try
                        {
                            obj = JsonConvert.DeserializeObject<T>(decodedJson, s);
                        }
                        catch (Exception ex)
                        {
                            LogException(ex);
                            return new PersistenceResult<T>(PersistenceStatus.SerializationError , PersistenceAction.Query , ex.Message);
                        }
                    }
                }

                // Return it
                return new PersistenceResult<T>( obj , PersistenceStatus.Successful , PersistenceAction.Query );
            }
            catch( Exception ex )
            {
                LogException( ex );
                return new PersistenceResult<T>( PersistenceStatus.FileIOError , PersistenceAction.Query , ex.Message);
            }
        }

        /// <summary>
        /// Static counterpart that reports every failure as default(T), which is null for a class.
        /// A missing file, a failed decryption and invalid JSON therefore look the same to the
        /// caller, and none of them is logged.
        /// </summary>
        public static T StaticDeserializeJsonFromFile<T>( string filePath, bool encrypted = true )
        {
            JsonSerializerSettings s = new JsonSerializerSettings();
            s.ObjectCreationHandling = ObjectCreationHandling.Replace;
            s.NullValueHandling = NullValueHandling.Ignore;
            s.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
            try
            {
                T obj;

                using( StreamReader reader = new StreamReader( filePath ) )
                {
                    // Is encryption enabled?
                    if( encrypted )
                    {
                        string encryptedText = reader.ReadToEnd();

                        String decodedJson;

                        // Decrypt
                        try
                        {
                            decodedJson = CryptKeeper.Decrypt( encryptedText );
                        }
                        catch( Exception )
                        {
                            return default( T );
                        }

                        // Read it in
                        try
                        {
                            obj = JsonConvert.DeserializeObject<T>( decodedJson, s );
                        }
                        catch( Exception )
                        {
                            return default( T );
                        }
                    }
                    else
                    {
                        String decodedJson = reader.ReadToEnd();

                        // Read it in
                        try
                        {
                            obj = JsonConvert.DeserializeObject<T>( decodedJson, s );
                        }
                        catch( Exception )
                        {
                            return default( T );
                        }
                    }
                }

                // Return it
                return obj;
            }
            catch( Exception )
            {
                return default( T );
            }
        }

        #endregion

        #region State

        /// <summary>
        /// Returns the Firmware folder itself, not the path of firmware.dat.
        /// </summary>
        public String FirmwarePath
        {
            get
            {
                return _FirmwareFolderPath;
            }
        }

        public String PublicContentPath
        {
            get
            {
                return _PublicContentFolderPath;
            }
        }

        public String RootPath
        {
            get
            {
                return _RootFilePath;
            }
        }

        public Endpoint ApiEndpoint
        {
            get
            {
                return _Endpoint;
            }
        }

        #endregion State

        #region Public Interface (ASYNC)

        /// <summary>
        /// Requests to save a location async
        /// </summary>
        /// <param name="location">location to save</param>
        /// <returns>Persistence Result</returns>
        public Task<PersistenceResult<Location>> SaveLocationAsync( Location location, Boolean updateTimestamp = true)
        {
            // The timestamp is taken inside the queued work, so it records when the write actually
            // runs. Pass false to keep the existing UpdatedAt, as Migrate does. The location is
            // written to Installations\<Id>.dat, replacing any earlier file with the same Id.
            return TaskSchedulerExtensions.RunTask( taskQueue, () =>
            {
                if( updateTimestamp )
                {
                    location.UpdatedAt = ServerTime.Now;
                }

                return SaveSingle<Location>(location, _InstallationFolderPath, Path.Combine( _InstallationFolderPath, String.Format( "{0}{1}", location.Id, DataFileExtension ) ) );
            });
        }

        /// <summary>
        /// Reads every location file typed as LocationMetaData rather than as a full Location.
        /// </summary>
        public Task<IEnumerable<PersistenceResult<LocationMetaData>>> LoadAllLocationsAsync()
        {
            return TaskSchedulerExtensions.RunTask( taskQueue, () => LoadAllLocationsSync());
        }

        public Task<PersistenceResult<Location>> LoadFullLocationAsync( Guid id )
        {
            return TaskSchedulerExtensions.RunTask( taskQueue, () =>
            {
                // Reads the full Location from the same file that SaveLocationAsync writes.
                // PopulateMaps runs only when a location was actually read, because a missing file
                // yields Successful with a null item.
                var r = LoadSingle<Location>(Path.Combine(_InstallationFolderPath, String.Format("{0}{1}", id, DataFileExtension)));

                if (r.Status == PersistenceStatus.Successful && r.Item != null)
                {
                    r.Item.PopulateMaps();
                }

                return r;
            });
        }

        public Task<PersistenceResult<User>> SaveUserAsync( User user )
        {
            return TaskSchedulerExtensions.RunTask( taskQueue, () =>
            {
                // Does not update _LoggedInUser; only LoadCurrentUserAsync sets it.
                return SaveSingle<User>(user, _UserFolderPath, _UserFilePath);
            });
        }

        public Task<PersistenceResult<User>> LoadCurrentUserAsync()
        {
            return TaskSchedulerExtensions.RunTask(taskQueue, () => LoadCurrentUserSync());
        }

        public Task<PersistenceResult<User>> LogoutUserAsync()
        {
            // Archives and then deletes the whole user folder; see LogoutUserSync for the order
            // and the failure handling.
            return TaskSchedulerExtensions.RunTask(taskQueue, () => LogoutUserSync());
        }

        public Task<PersistenceResult<LightContentCategory>> SavePublicContentAsync( LightContentCategory content )
        {
            return TaskSchedulerExtensions.RunTask( taskQueue, () =>
            {
                // Public content is stored one file per category Id and keeps its UpdatedAt
                // unchanged, unlike private content.
                return SaveSingle<LightContentCategory>(content, _PublicContentFolderPath, Path.Combine( _PublicContentFolderPath, String.Format( "{0}{1}", content.Id, DataFileExtension ) ) );
            });
        }

        public Task<PersistenceResult<LightContentCategory>> SavePrivateContentAsync( LightContentCategory content )
        {
            return TaskSchedulerExtensions.RunTask( taskQueue, () =>
            {
                content.UpdatedAt = ServerTime.Now;

                // Path.Combine returns its second argument unchanged when that argument is rooted.
                // _PrivatePresetFilePath is built from the rooted profile path, so all private
                // content always lands in presets.dat and replaces what was there.
                return SaveSingle<LightContentCategory>(content, _PrivateContentFolderPath, Path.Combine( _PrivateContentFolderPath, _PrivatePresetFilePath ) );
            });
        }

        public Task<IEnumerable<PersistenceResult<LightContentCategory>>> LoadPublicContentAsync()
        {
            return TaskSchedulerExtensions.RunTask(taskQueue, () => LoadPublicContentSync());
        }

        public Task<IEnumerable<PersistenceResult<LightContentCategory>>> LoadPrivateContentAsync()
        {
            return TaskSchedulerExtensions.RunTask(taskQueue, () => LoadPrivateContentSync());
        }

        public Task<PersistenceResult<IEnumerable<FirmwareRelease>>> SaveFirmwareReleasesAsync(IEnumerable<FirmwareRelease> releases)
        {
            return TaskSchedulerExtensions.RunTask(taskQueue, () =>
            {
                // The whole list is written as one firmware.dat file, replacing the previous list.
                return SaveSingle<IEnumerable<FirmwareRelease>>(releases, _FirmwareFolderPath, _FirmwareFilePath);

            });
        }

        public Task<PersistenceResult<IEnumerable<FirmwareRelease>>> LoadFirmwareReleasesAsync()
        {
            return TaskSchedulerExtensions.RunTask(taskQueue, () => LoadFirmwareReleasesSync());
        }

        /// <summary>
        /// Checks whether the firmware image still has to be downloaded. Returns false if the image is already cached.
        /// </summary>
        public Task<bool> FirmwareImageDownloadNeededAsync(FirmwareRelease release)
        {
            // Only checks that a file named by the release's FirmwareFileName exists in the
            // Firmware folder; its size and content are not checked.
            return TaskSchedulerExtensions.RunTask(taskQueue, () =>
            {
                var firmwareImageFilePath = Path.Combine(_FirmwareFolderPath, release.FirmwareFileName);

                if (File.Exists(firmwareImageFilePath))
                {
                    return false;
                }

                return true;
            }
            );
        }

        public Task<PersistenceResult<FirmwareRelease>> SaveFirmwareImageAsync(FirmwareRelease release, byte[] image)
        {
            return TaskSchedulerExtensions.RunTask(taskQueue, () =>
            {
                try
                {
                    // Image bytes are written raw, without JSON or encryption, and this call does
                    // not create the Firmware folder. The folder must already exist, for example
                    // from SaveFirmwareReleasesAsync, or the write fails with FileIOError.
                    File.WriteAllBytes(Path.Combine(_FirmwareFolderPath, release.FirmwareFileName), image);

                    return new PersistenceResult<FirmwareRelease>(release, PersistenceStatus.Successful, PersistenceAction.Save);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    // Unlike most failure results in this class, this one carries no message.
                    return new PersistenceResult<FirmwareRelease>(release, PersistenceStatus.FileIOError, PersistenceAction.Save);
                }

            }
            );
        }

        /// <summary>
        /// Builds an event, saves it through the queue and blocks until the save finishes;
        /// Guid.Empty stands for no location or no device. Exception, SyncError, ErrorCondition and
        /// PublishFailure events are also appended to exceptions.log, and every event goes to the
        /// debug logger.
        /// </summary>
        public void CreateEvent(Event.EventTypes eventType, String data = "", LocationMetaData location = null, Device device = null)
        {
            Event evt = null;

            try
            {
                evt = new Event();
                evt.EventData = data;
                evt.EventType = eventType;
                evt.LocationId = (location != null) ? location.Id : Guid.Empty;
                evt.DeviceId = (device != null) ? device.Id : Guid.Empty;

                // The save result is not checked, so a failed write leaves only the entry that
                // SaveSingle logged.
                SaveEventAsync(evt).Wait();

                if ( evt.EventType == Event.EventTypes.Exception ||
                     evt.EventType == Event.EventTypes.SyncError ||
                     evt.EventType == Event.EventTypes.ErrorCondition ||
                     evt.EventType == Event.EventTypes.PublishFailure )
                {
                    LogException(evt);
                }

                // log always 
                Logger.Instance.LogDebug(eventType.ToString() + " " + data);
            }
            catch
            {
                // Swallows every failure, so CreateEvent never throws to its caller.
                ;
            }
        }

        public void CreateExceptionEvent( KPLException exc, LocationMetaData location = null, Device device = null )
        {

            // The event data is the exception's pretty-printed JSON.
            CreateEvent(Event.EventTypes.Exception, exc.ToJsonPrettyString(), location, device);

        }

        public void CreateExceptionEvent( Exception exception, LocationMetaData location = null, string additionalMessage = "", Device device = null )
        {
            // Joins the additional message, message, Data, stack trace and source with newlines;
            // when there is an inner exception, its text is appended after a line break.
            String data = additionalMessage + "\n" + exception.Message + "\n" + exception.Data + "\n" + exception.StackTrace + "\n" + exception.Source + "\n";

            if (exception.InnerException != null)
            {
                data = data + Environment.NewLine + exception.InnerException + Environment.NewLine + exception.InnerException.Data.ToString();
            }
            CreateEvent(Event.EventTypes.Exception, data, location, device);
        }

        public Task<IEnumerable<PersistenceResult<Event>>> LoadAllEventsAsync()
        {
            return TaskSchedulerExtensions.RunTask(taskQueue, () => LoadAllEventsSync());
        }

        public Task<PersistenceResult<Event>> SaveEventAsync(Event evt)
        {
            return TaskSchedulerExtensions.RunTask(taskQueue, () =>
            {
                // Stamps UpdatedAt at the time of the write. There is one file per event Id, so
                // saving the same event again overwrites its file.
                evt.UpdatedAt = ServerTime.Now;

                return SaveSingle<Event>(evt, _EventsFolderPath, Path.Combine(_EventsFolderPath, String.Format("{0}{1}", evt.Id, DataFileExtension)));
            } );
        }

        public Task<PersistenceResult<String>> ClearAllEventsAsync()
        {
            return TaskSchedulerExtensions.RunTask(taskQueue, () => ClearAllEventsSync());
        }
        #endregion

        #region Private Sync Interface

        /// <summary>
        /// Load the current user from the file system and remember it as the logged in user
        /// </summary>
        /// <returns>Persistence Result of the User</returns>
        private PersistenceResult<User> LoadCurrentUserSync()
        {
            // A missing user.dat also counts as Successful, which sets _LoggedInUser to null.
            var result = LoadSingle<User>(_UserFilePath);

            if (result.Status == PersistenceStatus.Successful)
            {
                _LoggedInUser = result.Item;
            }

            return result;
        }

        /// <summary>
        /// Logout the currently logged in user
        /// </summary>
        private PersistenceResult<User> LogoutUserSync()
        {
            PersistenceResult<User> logoutResult;

            // Archive our user directory
            try
            {
                // Backup user path with custom id for name to path
                string backupPath;

                // With no loaded user the archive is named unknownUser_backup. Slashes in the
                // email are replaced so the name stays a single file name directly under the root.
                if (_LoggedInUser != null)
                {
                    backupPath = Path.Combine(_RootFilePath, _LoggedInUser.Email.Replace('/', '_').Replace('\\', '_') + "_backup");
                }
                else
                {
                    backupPath = Path.Combine(_RootFilePath, "unknownUser_backup");
                }

                string zipPath = backupPath + ".zip";

                int zipCount = 1;

                // Picks the first free name: X_backup.zip, then X_backup2.zip, X_backup3.zip and
                // so on; the number 1 is never used.
                while (File.Exists(zipPath) == true)
                {
                    zipCount++;
                    zipPath = backupPath + zipCount + ".zip";
                }

                // Archive path
                ZipFile.CreateFromDirectory(_UserFolderPath, zipPath);
            }
            catch (Exception ex)
            {
                // If archiving fails the user folder is left in place, because deletion happens
                // only after a successful archive.
                LogException(ex);
                logoutResult = new PersistenceResult<User>(_LoggedInUser, PersistenceStatus.FileIOError, PersistenceAction.Logout, "Error archiving user folder: " + ex.Message);
                return logoutResult;
            }

            // Delete our user directory
            try
            {
                // Deletes the folder and all its subfolders. The result carries _LoggedInUser as
                // it stood before logout.
                Directory.Delete(_UserFolderPath, true);
            }
            catch (Exception ex)
            {
                LogException(ex);
                logoutResult = new PersistenceResult<User>(_LoggedInUser, PersistenceStatus.FileIOError, PersistenceAction.Logout, "Error deleting user folder: " + ex.Message);
                return logoutResult;
            }

            logoutResult = new PersistenceResult<User>(_LoggedInUser, PersistenceStatus.Successful, PersistenceAction.Logout);
            return logoutResult;
        }

        /// <summary>
        /// Loads all locations synchronously
        /// </summary>
        /// <returns>List of Persistence Results of the Locations</returns>
        private IEnumerable<PersistenceResult<LocationMetaData>> LoadAllLocationsSync()
        {
            // Reads the Installations folder, one result per location file.
            return LoadContent<LocationMetaData>(_InstallationFolderPath);
        }

        /// <summary>
        /// Loads the light content
        /// </summary>
        /// <returns>List of Persistence Results of the Light Content</returns>
        private IEnumerable<PersistenceResult<LightContentCategory>> LoadPublicContentSync()
        {
            return LoadContent<LightContentCategory>(_PublicContentFolderPath);
        }

        /// <summary>
        /// Load the content that has been fetched from the webui
        /// </summary>
        /// <returns>List of Persistence Results of the Content</returns>
        private IEnumerable<PersistenceResult<LightContentCategory>> LoadPrivateContentSync()
        {
            // Reads every data file in Private Content, which SavePrivateContentAsync keeps to the
            // single presets.dat.
            return LoadContent<LightContentCategory>(_PrivateContentFolderPath);
        }

        private PersistenceResult<IEnumerable<FirmwareRelease>> LoadFirmwareReleasesSync()
        {
            // A missing firmware.dat gives Successful with no list.
            return LoadSingle<IEnumerable<FirmwareRelease>>(_FirmwareFilePath);
        }

        private IEnumerable<PersistenceResult<Event>> LoadAllEventsSync()
        {
            return LoadContent<Event>(_EventsFolderPath);
        }

        /// <summary>
        /// Backs up the Events folder as events_backup.zip in the user folder, then deletes the
        /// Events folder, so only the latest backup is kept. The zip is built as tmp.zip outside
        /// the Events folder and then moved, so the old backup is replaced only after a new archive
        /// exists.
        /// </summary>
        private PersistenceResult<String> ClearAllEventsSync()
        {
            // Delete the folder first
            if (Directory.Exists(_EventsFolderPath))
            {
                try
                {
                    // Archive path
                    string zipTemp = Path.Combine(_UserFolderPath, "tmp.zip");
                    if (File.Exists(zipTemp))
                    {
                        File.Delete(zipTemp);
                    }

                    // CreateFromDirectory throws if the target file exists, which is why any stale
                    // tmp.zip is deleted first.
                    ZipFile.CreateFromDirectory(_EventsFolderPath, zipTemp);

                    string zipBackup = Path.Combine(_UserFolderPath, "events_backup.zip");

                    if (File.Exists(zipBackup))
                    {
                        File.Delete(zipBackup);
                    }

                    // File.Move throws when the destination exists, which is why the old
                    // events_backup.zip is deleted just before the move.
                    File.Move(zipTemp, zipBackup);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    // A failed archive returns before any deletion, so events are never removed
                    // without a backup.
                    return new PersistenceResult<String>(_EventsFolderPath, PersistenceStatus.FileIOError, PersistenceAction.Clear, "Error archiving: " + ex.Message);
                }

                try
                {
                    Directory.Delete(_EventsFolderPath, true);

                    return new PersistenceResult<String>(_EventsFolderPath, PersistenceStatus.Successful, PersistenceAction.Clear);
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    return new PersistenceResult<String>(_EventsFolderPath, PersistenceStatus.FileIOError, PersistenceAction.Clear, "Error deleting: " + ex.Message);
                }
            }
            else
            {
                // With no Events folder there is nothing to clear, and this is reported as
                // success.
                return new PersistenceResult<String>(_EventsFolderPath, PersistenceStatus.Successful, PersistenceAction.Clear);
            }
        }
        #endregion
    }
}
