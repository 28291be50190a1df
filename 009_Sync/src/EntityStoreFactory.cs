/*
 * Maps an entity type to the client that moves that entity between local storage and a server,
 * choosing by the type's simple name through a chain of comparisons. Most entity types get a
 * generic SyncableClient<T> keyed by one of the resource-name constants, while content categories,
 * content and locations get dedicated client classes. The two lookup methods share every branch
 * except the one for Location, so a mapping change has to be made in both. Endpoint here is
 * aliased to the Oblania.Sync type, not the enum of that name in Oblania.Data, which is also
 * imported. Status and server-time clients are built separately and handed out only as IExpirable.
 */
using RestSharp;

using Oblania.Data;
using Oblania.Data.Entities;

using Level = Oblania.Data.Entities.Level;
using Trigger = Oblania.Data.Entities.Trigger;
using Oblania.Sync;
using Endpoint = Oblania.Sync.Endpoint;

/// <summary>
/// Creates the clients that synchronize entities with a server <see cref="Endpoint"/>.
/// </summary>
/// <remarks>
/// Each resource is a string containing a pluralized English word, used as the REST "directory" that the
/// server expects the resources at.
/// </remarks>
internal static class EntityStoreFactory
{
    /// <summary>
    /// Each constant is referenced by exactly one branch in each lookup method and is passed twice
    /// to the SyncableClient&lt;T&gt; constructor, so changing a string changes both resource
    /// arguments for that entity in both methods.
    /// </summary>
    private const string Levels = "levels";
    private const string Rooms = "rooms";
    private const string Groups = "groups";
    private const string Networks = "networks";

    private const string Lamps = "lamps";
    /// <summary>
    /// Two-word entities join the words with an underscore, e.g. LampLog is served from lamp_logs.
    /// </summary>
    private const string LampLogs = "lamp_logs";

    private const string Emitters = "emitters";
    private const string Events = "events";
    private const string Triggers = "triggers";
    private const string TimeTriggerEntries = "time_trigger_entries";
    private const string KeypadTriggers = "keypad_triggers";
    private const string DmxTriggers = "dmx_triggers";

    private const string Satellites = "satellites";
    private const string Keypads = "keypads";
    private const string Scenes = "scenes";
    private const string SceneStates = "scene_states";
    private const string KeypadButtons = "keypad_buttons";
    private const string MasterGroups = "master_groups";
    private const string DmxOutFixtures = "dmx_out_fixtures";
    /// <summary>
    /// The string differs from both the constant and the entity name: DMXOutputValues is served
    /// from dmx_outputs, not dmx_output_values.
    /// </summary>
    private const string DmxOutputValues = "dmx_outputs";

    private const string DimmingCurves = "dimming_curves";

    /// <summary>
    /// Returns an initialized <see cref="SyncClient{T}"/> for a specified model referencing a specified <see cref="Endpoint"/> (which *is* the *server*).
    /// </summary>
    /// <typeparam name="T">Entity type.</typeparam>
    /// <param name="endpoint">Server endpoint.</param>
    /// <param name="version">Client version.</param>
    /// <returns>An initialized <see cref="SyncClient{T}"/>, or null if the type is not supported.</returns>
    internal static SyncClient<T> SynchronizerGetEntityProvider<T>(Endpoint endpoint, string version) where T : class, ISyncable
    {
        // Comparison is by Type.Name alone, without namespace, so any class whose simple name
        // equals one of these entity names selects that entity's client.
        var modelTypeName = typeof(T).Name;
        // Stays null when no branch matches, which is how an unsupported type is reported instead
        // of by an exception.
        SyncClient<T> provider = null;

        // The entity names are all distinct, so at most one branch matches. The three dedicated
        // clients are non-generic and converted with as, so a client that does not derive from
        // SyncClient<T> for the matched T yields null rather than an InvalidCastException.
        // Location gets a LocationSyncClient built without endpoint or version, unlike every other
        // branch.
        if (modelTypeName == typeof(Oblania.Data.Entities.LightContentCategory).Name)
            provider = new ContentCategoryClient(endpoint, version) as SyncClient<T>;
        else if (modelTypeName == typeof(Oblania.Data.Entities.LightContent).Name)
            provider = new ContentClient(endpoint, version) as SyncClient<T>;
        else if (modelTypeName == typeof(Oblania.Data.Entities.Location).Name)
            provider = new LocationSyncClient() as SyncClient<T>;
        else if (modelTypeName == typeof(Oblania.Data.Entities.DimmingCurve).Name)
            provider = new SyncableClient<T>(endpoint, version, DimmingCurves, DimmingCurves);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Level).Name)
            provider = new SyncableClient<T>(endpoint, version, Levels, Levels);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Network).Name)
            provider = new SyncableClient<T>(endpoint, version, Networks, Networks);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Group).Name)
            provider = new SyncableClient<T>(endpoint, version, Groups, Groups);
        else if (modelTypeName == typeof(Oblania.Data.Entities.MasterGroup).Name)
            provider = new SyncableClient<T>(endpoint, version, MasterGroups, MasterGroups);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Room).Name)
            provider = new SyncableClient<T>(endpoint, version, Rooms, Rooms);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Lamp).Name)
            provider = new SyncableClient<T>(endpoint, version, Lamps, Lamps);
        else if (modelTypeName == typeof(Oblania.Data.Entities.LampLog).Name)
            provider = new SyncableClient<T>(endpoint, version, LampLogs, LampLogs);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Emitter).Name)
            provider = new SyncableClient<T>(endpoint, version, Emitters, Emitters);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Trigger).Name)
            provider = new SyncableClient<T>(endpoint, version, Triggers, Triggers);
        else if (modelTypeName == typeof(Oblania.Data.Entities.KeypadTrigger).Name)
            provider = new SyncableClient<T>(endpoint, version, KeypadTriggers, KeypadTriggers);
        else if (modelTypeName == typeof(Oblania.Data.Entities.TimeTriggerEntry).Name)
            provider = new SyncableClient<T>(endpoint, version, TimeTriggerEntries, TimeTriggerEntries);
        else if (modelTypeName == typeof(Oblania.Data.Entities.DmxTrigger).Name)
            provider = new SyncableClient<T>(endpoint, version, DmxTriggers, DmxTriggers);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Satellite).Name)
            provider = new SyncableClient<T>(endpoint, version, Satellites, Satellites);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Keypad).Name)
            provider = new SyncableClient<T>(endpoint, version, Keypads, Keypads);
        else if (modelTypeName == typeof(Oblania.Data.Entities.KeypadButton).Name)
            provider = new SyncableClient<T>(endpoint, version, KeypadButtons, KeypadButtons);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Scene).Name)
            provider = new SyncableClient<T>(endpoint, version, Scenes, Scenes);
        else if (modelTypeName == typeof(Oblania.Data.Entities.SceneState).Name)
            provider = new SyncableClient<T>(endpoint, version, SceneStates, SceneStates);
        else if (modelTypeName == typeof(Oblania.Data.Entities.DmxOutFixture).Name)
            provider = new SyncableClient<T>(endpoint, version, DmxOutFixtures, DmxOutFixtures);
        else if (modelTypeName == typeof(Oblania.Data.Entities.DMXOutputValues).Name)
            provider = new SyncableClient<T>(endpoint, version, DmxOutputValues, DmxOutputValues);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Event).Name)
            provider = new SyncableClient<T>(endpoint, version, Events, Events);

        // Example: T = Room returns a SyncableClient<Room> for the given endpoint and version with
        // "rooms" in both resource arguments; a type with no branch returns null.
        return provider;
    }

    /// <summary>
    /// Same mapping as SynchronizerGetEntityProvider except for Location, which here gets a
    /// LocationClient bound to the given endpoint and version.
    /// </summary>
    internal static SyncClient<T> SyncSelectorGetEntityProvider<T>(Endpoint endpoint, string version) where T : class, ISyncable
    {
        var modelTypeName = typeof(T).Name;
        SyncClient<T> provider = null;

        // A new entity branch or resource-name change must be mirrored in
        // SynchronizerGetEntityProvider, since the two chains are otherwise identical.
        if (modelTypeName == typeof(Oblania.Data.Entities.LightContentCategory).Name)
            provider = new ContentCategoryClient(endpoint, version) as SyncClient<T>;
        else if (modelTypeName == typeof(Oblania.Data.Entities.LightContent).Name)
            provider = new ContentClient(endpoint, version) as SyncClient<T>;
        else if (modelTypeName == typeof(Oblania.Data.Entities.Location).Name)
            provider = new LocationClient(endpoint, version) as SyncClient<T>;
        else if (modelTypeName == typeof(Oblania.Data.Entities.DimmingCurve).Name)
            provider = new SyncableClient<T>(endpoint, version, DimmingCurves, DimmingCurves);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Level).Name)
            provider = new SyncableClient<T>(endpoint, version, Levels, Levels);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Network).Name)
            provider = new SyncableClient<T>(endpoint, version, Networks, Networks);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Group).Name)
            provider = new SyncableClient<T>(endpoint, version, Groups, Groups);
        else if (modelTypeName == typeof(Oblania.Data.Entities.MasterGroup).Name)
            provider = new SyncableClient<T>(endpoint, version, MasterGroups, MasterGroups);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Room).Name)
            provider = new SyncableClient<T>(endpoint, version, Rooms, Rooms);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Lamp).Name)
            provider = new SyncableClient<T>(endpoint, version, Lamps, Lamps);
        else if (modelTypeName == typeof(Oblania.Data.Entities.LampLog).Name)
            provider = new SyncableClient<T>(endpoint, version, LampLogs, LampLogs);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Emitter).Name)
            provider = new SyncableClient<T>(endpoint, version, Emitters, Emitters);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Trigger).Name)
            provider = new SyncableClient<T>(endpoint, version, Triggers, Triggers);
        else if (modelTypeName == typeof(Oblania.Data.Entities.KeypadTrigger).Name)
            provider = new SyncableClient<T>(endpoint, version, KeypadTriggers, KeypadTriggers);
        else if (modelTypeName == typeof(Oblania.Data.Entities.TimeTriggerEntry).Name)
            provider = new SyncableClient<T>(endpoint, version, TimeTriggerEntries, TimeTriggerEntries);
        else if (modelTypeName == typeof(Oblania.Data.Entities.DmxTrigger).Name)
            provider = new SyncableClient<T>(endpoint, version, DmxTriggers, DmxTriggers);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Satellite).Name)
            provider = new SyncableClient<T>(endpoint, version, Satellites, Satellites);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Keypad).Name)
            provider = new SyncableClient<T>(endpoint, version, Keypads, Keypads);
        else if (modelTypeName == typeof(Oblania.Data.Entities.KeypadButton).Name)
            provider = new SyncableClient<T>(endpoint, version, KeypadButtons, KeypadButtons);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Scene).Name)
            provider = new SyncableClient<T>(endpoint, version, Scenes, Scenes);
        else if (modelTypeName == typeof(Oblania.Data.Entities.SceneState).Name)
            provider = new SyncableClient<T>(endpoint, version, SceneStates, SceneStates);
        else if (modelTypeName == typeof(Oblania.Data.Entities.DmxOutFixture).Name)
            provider = new SyncableClient<T>(endpoint, version, DmxOutFixtures, DmxOutFixtures);
        else if (modelTypeName == typeof(Oblania.Data.Entities.DMXOutputValues).Name)
            provider = new SyncableClient<T>(endpoint, version, DmxOutputValues, DmxOutputValues);
        else if (modelTypeName == typeof(Oblania.Data.Entities.Event).Name)
            provider = new SyncableClient<T>(endpoint, version, Events, Events);

        // Null here, as in the other method, means T has no branch; callers must check for it
        // before use.
        return provider;
    }

    /// <summary>
    /// Callers see only the IExpirable members of the status client unless they cast.
    /// </summary>
    public static IExpirable CreateStatusClient(Endpoint endpoint)
    {
        return new StatusClient(endpoint);
    }

    /// <summary>
    /// Unlike the status client, the server-time client takes no endpoint, so nothing in this
    /// factory ties it to a particular server.
    /// </summary>
    public static IExpirable CreateServerTimeClient()
    {
        return new ServerTimeClient();
    }
}
