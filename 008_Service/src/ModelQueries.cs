using System.Collections.Generic;
using System.Linq;

public class ModelQueries
{
    /// <summary>
    /// A helper for finding all aliases of the enabled device groups
    /// </summary>
    public static List<ControlAlias> GetEnabledGroupResults(Project project)
    {
        // Disabled groups contribute nothing; aliases keep group order, then each group's own
        // alias order, and duplicates shared by groups stay.
        var Groups = project.DeviceGroups.Where(x => x.IsEnabled).ToList();
        var Aliases = new List<ControlAlias>();
        foreach (var g in Groups)
        {
            Aliases.AddRange(g.Aliases);
        }
        return Aliases;
    }

    /// <summary>
    /// A helper for looking up the active channels of the enabled device groups
    /// </summary>
    public static List<Channel> GetActiveFeatures(Project project)
    {
        var Groups = project.DeviceGroups.Where(x => x.IsEnabled).ToList();
        var Channels = new List<Channel>();
        foreach (var g in Groups)
        {
            // Sorting is per group only, so the result is not globally ordered by name.
            Channels.AddRange(g.Channels.Where(x => x.IsActive).OrderBy(x => x.Name));
        }
        return Channels;
    }

    /// <summary>
    /// A helper for gathering the alarm entries of all enabled devices, sorted by name
    /// </summary>
    public static List<AlarmEntry> GetSortedTargetNodes(Project project)
    {
        var Entries = new List<AlarmEntry>();
        // Contexts without an entry are skipped so the later sort never sees a null item.
        Entries.AddRange(project.CacheContexts.Where(x => x.IsEnabled && x.Entry != null).Select(x => x.Entry));
        // Assigned descriptors are taken as having an entry; a null one would make the sort below
        // throw.
        Entries.AddRange(project.ChunkDescriptors.Where(x => x.IsEnabled && x.IsAssigned).Select(x => x.Entry));
        // OrderBy is stable, so entries with equal names keep context-first, then descriptor
        // order.
        Entries = Entries.OrderBy(x => x.Name).ToList();
        return Entries;
    }
}
