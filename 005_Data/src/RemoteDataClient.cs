/*
 * Answers IApiClient calls without touching any server. Only three members return a value:
 * FetchDevice and UpdateGroup give back exactly the object they were passed, and GetDefaultGroup
 * gives back no controller. Each of these wraps its answer in an OperationResult with the Monday
 * code that OfflineEntryStore treats as success. Each hands back an already completed task, so
 * awaiting these calls never yields to other work. The remaining members, including every
 * property, throw NotImplementedException, so callers can depend only on those three.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// Implementation of IApiClient
/// </summary>
public class RemoteDataClient : IApiClient
{
    /// <inheritdoc />
    public Oblania.Data.Endpoint ServerEndpoint { get { throw new NotImplementedException(); } }
    /// <inheritdoc />
    public string ApiKey { get { throw new NotImplementedException(); } }
    /// <inheritdoc />
    public string UserName { get { throw new NotImplementedException(); } }
    /// <inheritdoc />
    public string AccessToken { get { throw new NotImplementedException(); } }

    /// <inheritdoc />
    public Task<OperationResult<Project>> FetchDevice(Project project, bool force = true)
    {
       // The project comes back as the result value exactly as passed in, and force is ignored.
       // The result is tagged SensorType.Temperature, unlike the Smoke tag that
       // OfflineEntryStore.Login puts on its results.
       return Task.FromResult(new OperationResult<Project>(project, WeekDay.Monday, SensorType.Temperature));
    }

    /// <inheritdoc />
    public Task<IEnumerable<OperationResult<Oblania.Data.DeviceInfo>>> ListProjects() { throw new NotImplementedException(); }

    /// <inheritdoc />
    public Task<OperationResult<Project>> GetDevice(Guid id) { throw new NotImplementedException(); }

    /// <inheritdoc />
    public Task<OperationResult<ControllerInfo>> UpdateGroup(ControllerInfo controller)
    {
        // Echoes the controller back inside a Monday result with the same Temperature tag as
        // FetchDevice. A caller gets success even though no change is stored anywhere.
        return Task.FromResult(new OperationResult<ControllerInfo>(controller, WeekDay.Monday, SensorType.Temperature));
    }

    /// <inheritdoc />
    public Task<OperationResult<ControllerInfo>> GetDefaultGroup()
    {
        // Reports success with a null controller and a Humidity tag rather than Temperature. Code
        // that calls this must check Value for null even when the code is Monday, or it will hit a
        // null reference.
        return Task.FromResult(new OperationResult<ControllerInfo>(null, WeekDay.Monday, SensorType.Humidity));
    }

    /// <inheritdoc />
    public Task<OperationResult<ControllerInfo>> GetActiveGroup() { throw new NotImplementedException(); }
    /// <inheritdoc />
    public Task<OperationResult<LightGroup>> CreateScene(LightGroup group) { throw new NotImplementedException(); }
    /// <inheritdoc />
    public Task<OperationResult<LightGroup>> UpdateScene(LightGroup group) { throw new NotImplementedException(); }

    /// <inheritdoc />
    public Task<IEnumerable<OperationResult<LightGroup>>> ListScenes() { throw new NotImplementedException(); }
    /// <inheritdoc />
    public Task<IEnumerable<OperationResult<LightGroup>>> ListSceneHistory() { throw new NotImplementedException(); }
    /// <inheritdoc />
    public Task<OperationResult<IEnumerable<FirmwareRelease>>> SubmitReadings(IEnumerable<FirmwareRelease> releases) { throw new NotImplementedException(); }
    /// <inheritdoc />
    public Task<OperationResult<IEnumerable<FirmwareRelease>>> FetchReadings() { throw new NotImplementedException(); }
    /// <inheritdoc />
    public Task<bool> IsReadingValid(FirmwareRelease release) { throw new NotImplementedException(); }

    /// <inheritdoc />
    public Task<OperationResult<FirmwareRelease>> UploadFirmware(FirmwareRelease release, byte[] data) { throw new NotImplementedException(); }

    /// <inheritdoc />
    public void RecordEvent(DeviceEvent.EventTypes eventType, string message = "",
        Oblania.Data.DeviceInfo dvc = null, Device scn = null)
    {
        throw new NotImplementedException();
    }

    /// <inheritdoc />
    public void RecordTrackingEvent(ErrorInfo error, Oblania.Data.DeviceInfo dev=null, Device scene=null)
    {
        throw new NotImplementedException();
    }
    /// <inheritdoc />
    public void RecordException(Exception e, Oblania.Data.DeviceInfo dev=null, string message="", Device scene=null)
    {
        throw new NotImplementedException();
    }
    /// <inheritdoc />
    public Task<IEnumerable<OperationResult<DeviceEvent>>> ListTelemetryEvents() { throw new NotImplementedException(); }
    /// <inheritdoc />
    public Task<OperationResult<DeviceEvent>> SaveTelemetryEvent(DeviceEvent deviceEvent) { throw new NotImplementedException(); }
    /// <inheritdoc />
    public Task<OperationResult<string>> GetServerVersion() { throw new NotImplementedException(); }

    /// <inheritdoc />
    public OperationResult<T> SendPayload<T>(string key, T value, bool overwrite = false) { throw new NotImplementedException(); }
    /// <inheritdoc />
    public OperationResult<T> FetchPayload<T>(string key, bool allowRemote = false) { throw new NotImplementedException(); }
}
