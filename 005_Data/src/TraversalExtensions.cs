/*
 * Collects the distinct LightingGroup values found in the Emitters of each of a lamp's
 * ConnectedLoads.
 */
using System.Collections.Generic;
using System.Linq;

public static class TraversalExtensions
{
    public static HashSet<LightingGroup> CollectDistinctNodes(this LampDevice lamp)
    {
        HashSet<LightingGroup> visited = new HashSet<LightingGroup>();
        // Any exception, including from a null lamp, is swallowed and the groups collected before
        // it are returned.
        try
        {
            var candidates = lamp.ConnectedLoads.SelectMany(emitter => emitter.Emitters.Where(group => !visited.Contains(group)));
            foreach (var group in candidates)
            {
                visited.Add(group);
            }
        }
        catch
        {
        }
        return visited;
    }
}
