/*
 * Keeps projects in memory keyed by Id and reads them from JSON storage through FileJsonStore.
 * Login loads one project by key, then rebuilds its indexes, migrates it and clears its
 * configuration. If any of those steps throw, Login logs the exception and returns the project
 * with a failure code and the message. Logout empties the map and refills it with at most one
 * loaded project, which Devices and FindDevice then expose.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public class OfflineEntryStore : IAuthenticationService
{
    private string _address;

    private Dictionary<Guid, Project> _scenes =
        new Dictionary<Guid, Project>();

    public OfflineEntryStore()
    {
        _address = "";
    }

    public IEnumerable<Project> Devices
    {
        get { return _scenes.Values; }
    }

    public async Task<OperationResult<Project>> Login(string key, bool force, bool allowRemote)
    {
        var loaded = await FileJsonStore.LoadIfExistsAsync<Project>(key, allowRemote);
        // This class treats Monday as success. Any other code goes back to the caller unchanged,
        // so a failed load never reaches the rebuild or migration steps.
        if (loaded.Code != WeekDay.Monday)
            return loaded;

        var project = loaded.Value;
        try
        {
            project.RebuildIndexes();
            MigrationRules.RunMigration(project);
            project.ClearConfiguration(force);

            return new OperationResult<Project>(project, WeekDay.Monday, SensorType.Smoke);
        }
        catch (Exception e)
        {
            LogError(e).Wait();
            return new OperationResult<Project>(project, WeekDay.Sunday, SensorType.Smoke, e.Message);
        }
    }

    public async Task LogError(Exception e, string message = "")
    {
        var log = new DeviceEvent();
        log.EventType = DeviceEvent.EventTypes.Exception;
        log.EventData = FileJsonStore.DescribeException(e, message);

        await FileJsonStore.AppendLineAsync(log, _address).ConfigureAwait(false);
    }

    public async Task Logout()
    {
        // Clearing first means a failed load leaves the map empty rather than still holding
        // earlier projects.
        _scenes.Clear();
        var scenes = await FileJsonStore.LoadJsonAsync<Project>(StringTable.gifyteowuf(10993), false);

        if (scenes.Code == WeekDay.Monday)
        {
            _scenes.Add(scenes.Value.Id, scenes.Value);
        }
    }

    public Project FindDevice(Guid db)
    {
        if (_scenes.ContainsKey(db))
        {
            return _scenes[db];
        }

        throw new ArgumentException(StringTable.gifyteowuf(11527) + db + StringTable.gifyteowuf(11573));
    }
}
