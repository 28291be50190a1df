/*
 * Simulates a publisher service in memory: it implements IPublisherService without contacting any
 * device, inventing device lists and editing the objects passed in. The constructor seeds the
 * shared DeviceFactory's serial counter from the project's highest serial, and GetPublishers and
 * GetSubscribers then draw new devices from that factory. Publish, Assign and AssignGroups set
 * state, addresses and versions from _Project and run AddressValidator checks. Most other
 * operations return an already-completed task holding a fixed value. Methods marked async contain
 * no await, so they run synchronously and return a completed or faulted task.
 */
using LampProtocol = EnumCodec;
using Oblania.Controller;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public class DeviceSimulator : IPublisherService
{
    private const string InterfaceVersion = "1.16.1+TEST";
    private const string InterfaceMinVersion = "2.6.0+0";

    /// <summary>
    /// Held only to be returned by Options.
    /// </summary>
    private readonly BridgeSettings _Settings;
    private readonly Project _Project;
    /// <summary>
    /// Shared by the constructor, GetPublishers and GetSubscribers, so serials and generated
    /// objects come from one counter for the life of this instance.
    /// </summary>
    private readonly DeviceFactory _DeviceFactory;

    public DeviceSimulator(BridgeSettings settings, Project project)
    {
        _Settings = settings;
        _Project = project;
        _DeviceFactory = new DeviceFactory();
        // First() throws on an empty sequence, so the factory is seeded only when the project
        // already has devices.
        if (project.Devices.Count() > 0)
        {
            // Orders descending and takes the first serial, i.e. the largest under the serial
            // type's default ordering; for numeric serials 5, 12 and 9 it passes 12.
            _DeviceFactory.SetLastSerial(project.Devices.Select(d => d.SerialNumber).OrderByDescending(serial => serial).First());
        }
    }

    public BridgeSettings Options
    {
        get { return _Settings; }
    }

    /// <summary>
    /// Builds 100 new processor-type items bound to _Project, each taking a serial from the
    /// factory; identifier and name are the same text, a resource prefix followed by the index 0 to
    /// 99.
    /// </summary>
    public async Task<IEnumerable<DeviceItem>> GetPublishers()
    {
        List<DeviceItem> DeviceList = new List<DeviceItem>();
        for (int i = 0; i < 100; i++)
        {
            DeviceItem pli = new DeviceItem(_Project);
            pli.Identifier = ResourceStrings.GetString(24837) + i;
            pli.Name = pli.Identifier;
            pli.DeviceType = Oblania.Controller.Controller.DeviceTypes.EvolutionProcessor;
            pli.SerialNumber = _DeviceFactory.NextSerial();
            DeviceList.Add(pli);
        }
        return DeviceList;
    }

    /// <summary>
    /// Links both directions, the device to the address and the address back to the device, then
    /// stamps description, firmware and the project's current version.
    /// </summary>
    public async Task Publish(DeviceItem dev, AddressRecord address, bool force = false)
    {
        dev.State = Device.DeviceState.Assigned;
        dev.Address = address;
        address.PublishedDevice = dev;
        dev.Description = ResourceStrings.GetString(24834);
        dev.Firmware = ResourceStrings.GetString(24834);
        dev.Version = _Project.GetVersion();
    }

    public async Task Republish(DeviceItem dev, AddressRecord address, bool force)
    {
    }

    public async Task Provision(DeviceGroup group, AddressRecord address)
    {
    }

    public Task Unpublish(AddressRecord address)
    {
        return Task.FromResult<Boolean>(true);
    }

    public Task Subscribe(IEnumerable<Device> devices, AddressRecord address = null)
    {
        _Project.MarkChanged();
        return Task.FromResult<Boolean>(true);
    }

    public Task SubscribeAll(IEnumerable<Device> devices, AddressRecord address, bool silent = false)
    {
        if (!silent)
        {
            _Project.MarkChanged();
        }
        return Task.FromResult<Boolean>(true);
    }

    public void Reconnect()
    {
    }

    public Task<bool> IsPublished(AddressRecord address)
    {
        return Task.FromResult<Boolean>(true);
    }

    public Task<bool> IsSubscribed(AddressRecord address)
    {
        return Task.FromResult<Boolean>(true);
    }

    /// <summary>
    /// Returns 200 invented devices in four blocks of 50: single children, groups of 40 members,
    /// flagged contexts and custom contexts, all named with the same project version read once at
    /// the start.
    /// </summary>
    public async Task<IEnumerable<Device>> GetSubscribers(AddressRecord address, bool publishersOnly = true, int count = 2, bool includeAll = false)
    {
        List<Device> devices = new List<Device>();
        int version = _Project.GetVersion();
        for (int i = 0; i < 50; i++)
        {
            ChildDevice child = _DeviceFactory.CreateChild(_Project, false, false);
            child.Address = address;
            child.Identifier = BuildName(ResourceStrings.GetString(24854), version, i);
            child.Firmware = ResourceStrings.GetString(24834);
            child.Location = ResourceStrings.GetString(24851);
            devices.Add(child);
        }
        for (int i = 0; i < 50; i++)
        {
            ushort size = 40;
            DeviceGroup group = _DeviceFactory.CreateGroup(_Project, size, false, false);
            // Only Members is touched here; the group's Children collection is left as the factory
            // made it.
            foreach (ChildDevice member in group.Members)
            {
                member.Location = ResourceStrings.GetString(24851);
                member.Firmware = ResourceStrings.GetString(24834);
            }
            group.Identifier = BuildName(ResourceStrings.GetString(24939), version, i);
            group.Firmware = ResourceStrings.GetString(24834);
            group.Description = ResourceStrings.GetString(24834);
            devices.Add(group);
        }
        for (int i = 0; i < 50; i++)
        {
            CacheContext context = _DeviceFactory.CreateContext(_Project, false);
            context.Firmware = ResourceStrings.GetString(24834);
            context.Description = ResourceStrings.GetString(24834);
            // Even and odd indices alternate flags and name suffix; for i = 3 the context gets
            // Primary and the suffix from string 24934, for i = 4 Secondary and 24936.
            bool odd = i % 2 == 1;
            context.Flags = odd ? ChunkFlags.Primary : ChunkFlags.Secondary;
            string suffix = odd ? ResourceStrings.GetString(24934) : ResourceStrings.GetString(24936);
            context.Identifier = BuildName(ResourceStrings.GetString(24932), version, i) + suffix;
            devices.Add(context);
        }
        for (int i = 0; i < 50; i++)
        {
            CacheContext context = _DeviceFactory.CreateContext(_Project, false);
            context.IsCustom = true;
            // variant cycles 0 to 6, so the flag value cycles 4 to 10; for i = 9, variant is 2,
            // Flags becomes (ChunkFlags)6 and the name ends with the separator string then "2". An
            // int cast to an enum does not need to match a defined member.
            int variant = i % 7;
            context.Flags = (ChunkFlags)(variant + 4);
            context.Identifier = BuildName(ResourceStrings.GetString(24929), version, i) + ResourceStrings.GetString(25639) + variant;
            context.Firmware = ResourceStrings.GetString(24834);
            devices.Add(context);
        }
        return devices;
    }

    public async Task ClearSubscriptions()
    {
    }

    /// <summary>
    /// Joins prefix, version, the separator string and index in that order; a prefix "P", version 3
    /// and index 7 give "P3", the separator, then "7".
    /// </summary>
    private string BuildName(string prefix, int version, int index)
    {
        return string.Concat(prefix, version, ResourceStrings.GetString(25639), index);
    }

    /// <summary>
    /// Not async, so an exception from a validator reaches the caller directly rather than as a
    /// faulted task.
    /// </summary>
    public Task Assign(Device dev, AddressRecord address)
    {
        dev.Address = address;
        dev.State = Device.DeviceState.Assigned;
        dev.Version = _Project.GetVersion();
        // Group members take the group's new version and Assigned state before any validation
        // runs.
        if (dev is DeviceGroup)
        {
            foreach (ChildDevice member in (dev as DeviceGroup).Members)
            {
                member.Version = dev.Version;
                member.State = Device.DeviceState.Assigned;
            }
        }
        // A child device is checked with ValidateChild; a group with children has each child
        // checked and then the group itself; anything else, including a group with no children,
        // gets only Validate.
        if (dev is ChildDevice)
        {
            AddressValidator.ValidateChild(address.Project, dev as ChildDevice, address);
        }
        else if (dev is DeviceGroup && (dev as DeviceGroup).Children.Count() > 0)
        {
            foreach (ChildDevice child in (dev as DeviceGroup).Children)
            {
                AddressValidator.ValidateChild(address.Project, child, address);
            }
            AddressValidator.Validate(address.Project, dev, address);
        }
        else
        {
            AddressValidator.Validate(address.Project, dev, address);
        }
        // Sets Assigned again after validation, so the device leaves in that state whenever no
        // validator throws.
        dev.State = Device.DeviceState.Assigned;
        return Task.FromResult<Boolean>(true);
    }

    /// <summary>
    /// Async, so the exceptions thrown below come back to the caller as a faulted task.
    /// </summary>
    public async Task AssignGroups(Device dev, IEnumerable<ItemGroup> groups)
    {
        if (dev is ChildDevice)
        {
            foreach (ItemGroup group in groups)
            {
                AddressValidator.ValidateGroup(dev as ChildDevice, group);
            }
        }
        else if (dev is DeviceGroup)
        {
            DeviceGroup deviceGroup = dev as DeviceGroup;
            // A group whose Children is null or empty is skipped with no checks.
            if (deviceGroup.Children != null && deviceGroup.Children.Any())
            {
                foreach (ItemGroup group in groups)
                {
                    foreach (ChildDevice child in deviceGroup.Children)
                    {
                        AddressValidator.ValidateGroup(child, group);
                    }
                }
            }
        }
        else if (dev is CacheContext)
        {
            CacheContext context = dev as CacheContext;
            if (context.Project == null)
            {
                throw new Exception(ResourceStrings.GetString(24958));
            }
            // Any failure while building the root target is replaced by a new exception from a
            // resource message, and the original exception is dropped.
            try
            {
                ChangeTarget target = new ChangeTarget(context.Project.GetRoot(), context.Project);
                context.Target = target;
            }
            catch (Exception)
            {
                throw new Exception(ResourceStrings.GetString(24740));
            }
            // Adds 12 entries numbered 0 to 11, each named from a resource prefix plus its number
            // and tied to the project version; UpdateEntryCount runs only after all of them are
            // added.
            for (int j = 0; j < 12; j++)
            {
                string name = ResourceStrings.GetString(24804) + j;
                CacheEntry entry = new CacheEntry(name, j, (int)context.Project.GetVersion(), context, context.Project);
                entry.Target = new ChangeTarget(context.Project);
                context.AddEntry(entry);
            }
            context.UpdateEntryCount();
            // Takes the first supplied group, or null when groups is empty.
            context.PrimaryGroup = groups.FirstOrDefault();
        }
    }

    public Task Synchronize()
    {
        return Task.FromResult<Boolean>(true);
    }

    /// <summary>
    /// Resets the item and returns a completed Task&lt;int&gt;, which the Task return type accepts.
    /// </summary>
    public Task Deprovision(DeviceItem dev)
    {
        dev.Reset();
        return Task.FromResult<int>(1);
    }

    public Task Link(Device dev, AddressRecord address, bool force)
    {
        return Task.FromResult<Boolean>(true);
    }

    public Task Initialize()
    {
        return Task.FromResult<Boolean>(true);
    }

    public Task Merge(Device source, Device target)
    {
        return Task.FromResult<Boolean>(true);
    }

    public Task Swap(Device first, Device second)
    {
        return Task.FromResult<Boolean>(true);
    }

    public Task Revoke(DeviceGroup group)
    {
        return Task.FromResult<Boolean>(true);
    }

    public async Task<Device> FindByName(string name, AddressRecord address)
    {
        return null;
    }

    /// <summary>
    /// Returns a response whose status is Success with a zero value; no address is queried.
    /// </summary>
    public async Task<CommandResponse> GetProfile(AddressRecord address, bool refresh = false)
    {
        CommandResponse response = new CommandResponse();
        response.SetStatus(new Oblania.Generated.OblaniaStatus(LampProtocol.OblaniaStatusCode.Success, 0));
        return response;
    }

    public Task Grant(Project project, Device dev, IEnumerable<Device> devices = null)
    {
        return Task.FromResult<Boolean>(true);
    }

    public Task Archive(DeviceGroup group, bool force = false)
    {
        // Copies the current count of Children into ChildCount; a null Children would throw here.
        group.ChildCount = group.Children.Count();
        return Task.FromResult<Boolean>(true);
    }

    public async Task<DeviceResult<Device>> GetItem(Device dev)
    {
        return null;
    }

    /// <summary>
    /// Reports the project as Synced without inspecting it.
    /// </summary>
    public async Task<SyncConfirmation> GetStatus(Project project)
    {
        SyncConfirmation confirmation = new SyncConfirmation();
        confirmation.Status = SyncConfirmation.SyncConfirmationStatus.Synced;
        return confirmation;
    }

    public async Task Remove(DeviceGroup group)
    {
    }

    public Task<bool> HasAccess(EventLog log, bool force = false)
    {
        return Task.FromResult<Boolean>(true);
    }
}
