/*
 * Maps an entity type parameter to a repository or client object that serves it, and adds two
 * factories for status and local storage clients. Both generic factories compare the simple name
 * of T against a fixed chain of known types. They build the matching client with the caller's
 * endpoint and user, and return null when no name matches. They differ only for Location: one
 * returns a LocationRepository built without endpoint or user, the other a LocationClient bound to
 * both. Each call builds a new instance, and nothing is cached or shared between calls.
 */
using Oblania.Data;
using System.Diagnostics;

/// <summary>
/// A factory class for fetching a repository service, given a model type.
/// Note that only a small handful of services are supported.
/// </summary>
internal static class EndpointStores
{
    private const string Levels = "levels";
    private const string Rooms = "rooms";
    private const string Groups = "groups";
    private const string Networks = "networks";
    private const string Lamps = "lamps";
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
    private const string DmxOutputs = "dmx_outputs";
    private const string DimmingCurves = "dimming_curves";

    /// <summary>
    /// Marked as non-user code, so a debugger running with Just My Code steps over this method and
    /// does not break inside it. Callers must check the result for null, because an unknown type
    /// gets no store.
    /// </summary>
    [DebuggerNonUserCode]
    public static RepositoryBase<T> CreateStore<T>(Endpoint endpoint, string user) where T : class, IEntity
    {
        // Stays null unless a branch below assigns it. The chain is else-if, so at most one branch
        // runs and the first matching name wins.
        RepositoryBase<T> service = null;

        // Type.Name is the simple name, without namespace or generic arguments. A different type
        // with the same simple name in another namespace therefore takes the same branch. A
        // generic T has a name such as List`1, which matches nothing here.
        string typeName = typeof(T).Name;
        if (typeName == typeof(ContentCategory).Name)
        {
            // The as cast yields null instead of throwing when this client is not a
            // RepositoryBase<T> for the requested T. A name match alone therefore does not
            // guarantee a non-null result.
            service = new ContentCategoryClient(endpoint, user) as RepositoryBase<T>;
        }
        else if (typeName == typeof(ContentItem).Name)
        {
            service = new ContentClient(endpoint, user) as RepositoryBase<T>;
        }
        else if (typeName == typeof(Location).Name)
        {
            // Location gets a repository built without the endpoint or user, unlike every other
            // branch in this method.
            service = new LocationRepository() as RepositoryBase<T>;
        }
        else if (typeName == typeof(ResourceModel04).Name)
        {
            // Every ScopedCrudClient<T> branch passes the same looked-up string as both of its two
            // string arguments, and each model type has its own lookup key. For example,
            // ResourceModel04 uses key 11119 for both. No cast is needed because
            // ScopedCrudClient<T> is assigned straight to RepositoryBase<T>.
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11119), StringLookup.GetString(11119));
        }
        else if (typeName == typeof(ResourceModel05).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11038), StringLookup.GetString(11038));
        }
        else if (typeName == typeof(ResourceModel06).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11009), StringLookup.GetString(11009));
        }
        else if (typeName == typeof(ResourceModel07).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11022), StringLookup.GetString(11022));
        }
        else if (typeName == typeof(ResourceModel08).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11057), StringLookup.GetString(11057));
        }
        else if (typeName == typeof(ResourceModel09).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11043), StringLookup.GetString(11043));
        }
        else if (typeName == typeof(ResourceModel10).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11045), StringLookup.GetString(11045));
        }
        else if (typeName == typeof(ResourceModel11).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11055), StringLookup.GetString(11055));
        }
        else if (typeName == typeof(ResourceModel12).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10453), StringLookup.GetString(10453));
        }
        else if (typeName == typeof(ResourceModel13).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10434), StringLookup.GetString(10434));
        }
        else if (typeName == typeof(ResourceModel14).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10443), StringLookup.GetString(10443));
        }
        else if (typeName == typeof(ResourceModel15).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10491), StringLookup.GetString(10491));
        }
        else if (typeName == typeof(ResourceModel16).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10476), StringLookup.GetString(10476));
        }
        else if (typeName == typeof(ResourceModel17).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10393), StringLookup.GetString(10393));
        }
        else if (typeName == typeof(ResourceModel18).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10372), StringLookup.GetString(10372));
        }
        else if (typeName == typeof(ResourceModel19).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10380), StringLookup.GetString(10380));
        }
        else if (typeName == typeof(ResourceModel20).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10431), StringLookup.GetString(10431));
        }
        else if (typeName == typeof(ResourceModel21).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10406), StringLookup.GetString(10406));
        }
        else if (typeName == typeof(ResourceModel22).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10323), StringLookup.GetString(10323));
        }
        else if (typeName == typeof(ResourceModel23).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10304), StringLookup.GetString(10304));
        }
        else if (typeName == typeof(IEventLog).Name)
        {
            // IEventLog is matched by its own type name. This branch is taken only when T is that
            // interface type itself, not a class that implements it, because such a class reports
            // its own name.
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10316), StringLookup.GetString(10316));
        }
        // Hands the only reference to the new instance to the caller; the factory keeps none.
        return service;
    }

    /// <summary>
    /// Also marked as non-user code for the debugger. Keep this branch list in step with
    /// CreateStore when adding a model type. The two chains are separate copies, so a type added to
    /// only one makes the other return null for it.
    /// </summary>
    [DebuggerNonUserCode]
    public static RepositoryBase<T> CreateStoreFromName<T>(Endpoint endpoint, string user) where T : class, IEntity
    {
        RepositoryBase<T> service = null;

        string typeName = typeof(T).Name;
        // Same simple-name comparison as in CreateStore, so the same namespace and generic-name
        // rules apply.
        if (typeName == typeof(ContentCategory).Name)
        {
            service = new ContentCategoryClient(endpoint, user) as RepositoryBase<T>;
        }
        else if (typeName == typeof(ContentItem).Name)
        {
            service = new ContentClient(endpoint, user) as RepositoryBase<T>;
        }
        else if (typeName == typeof(Location).Name)
        {
            // Location here gets a client built with the same endpoint and user as the other
            // branches, instead of CreateStore's parameterless LocationRepository.
            service = new LocationClient(endpoint, user) as RepositoryBase<T>;
        }
        else if (typeName == typeof(ResourceModel04).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11119), StringLookup.GetString(11119));
        }
        else if (typeName == typeof(ResourceModel05).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11038), StringLookup.GetString(11038));
        }
        else if (typeName == typeof(ResourceModel06).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11009), StringLookup.GetString(11009));
        }
        else if (typeName == typeof(ResourceModel07).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11022), StringLookup.GetString(11022));
        }
        else if (typeName == typeof(ResourceModel08).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11057), StringLookup.GetString(11057));
        }
        else if (typeName == typeof(ResourceModel09).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11043), StringLookup.GetString(11043));
        }
        else if (typeName == typeof(ResourceModel10).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11045), StringLookup.GetString(11045));
        }
        else if (typeName == typeof(ResourceModel11).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(11055), StringLookup.GetString(11055));
        }
        else if (typeName == typeof(ResourceModel12).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10453), StringLookup.GetString(10453));
        }
        else if (typeName == typeof(ResourceModel13).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10434), StringLookup.GetString(10434));
        }
        else if (typeName == typeof(ResourceModel14).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10443), StringLookup.GetString(10443));
        }
        else if (typeName == typeof(ResourceModel15).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10491), StringLookup.GetString(10491));
        }
        else if (typeName == typeof(ResourceModel16).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10476), StringLookup.GetString(10476));
        }
        else if (typeName == typeof(ResourceModel17).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10393), StringLookup.GetString(10393));
        }
        else if (typeName == typeof(ResourceModel18).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10372), StringLookup.GetString(10372));
        }
        else if (typeName == typeof(ResourceModel19).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10380), StringLookup.GetString(10380));
        }
        else if (typeName == typeof(ResourceModel20).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10431), StringLookup.GetString(10431));
        }
        else if (typeName == typeof(ResourceModel21).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10406), StringLookup.GetString(10406));
        }
        else if (typeName == typeof(ResourceModel22).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10323), StringLookup.GetString(10323));
        }
        else if (typeName == typeof(ResourceModel23).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10304), StringLookup.GetString(10304));
        }
        else if (typeName == typeof(IEventLog).Name)
        {
            service = new ScopedCrudClient<T>(endpoint, user, StringLookup.GetString(10316), StringLookup.GetString(10316));
        }

        // Null when T matched no branch, or when the as cast failed for a content or location
        // client.
        return service;
    }

    /// <summary>
    /// Returns a new ServerStatusClient for the given endpoint on each call. It is typed only as
    /// IClient, the same return type as CreateModelServiceRepositoryLocal, so either result fits
    /// where an IClient is expected.
    /// </summary>
    public static IClient CreateModelServiceRepository(Endpoint endpoint)
    {
        return new ServerStatusClient(endpoint);
    }

    /// <summary>
    /// Builds a StubStorageClient without any endpoint, so the caller supplies no connection
    /// details.
    /// </summary>
    public static IClient CreateModelServiceRepositoryLocal()
    {
        return new StubStorageClient();
    }
}
