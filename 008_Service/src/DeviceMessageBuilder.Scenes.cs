using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Data.Entities;

/// <summary>
/// DeviceMessageBuilder's mapping of a scene's states onto the location's groups: the scene publish and the
/// scene report read them.
/// </summary>
internal static partial class DeviceMessageBuilder
{
    /// <summary>
    /// Maps the scene state of every group of the scene's location in parallel.
    /// </summary>
    /// <param name="s">Scene to map the states of.</param>
    /// <returns></returns>
    public static ConcurrentDictionary<Group, SceneState> MapSceneStatesConcurrently(Scene s)
    {
        // Each group is added exactly once per ForEach iteration, so TryAdd is not expected to
        // collide on a distinct group list.
        ConcurrentDictionary<Group, SceneState> sceneStatesByGroup = new ConcurrentDictionary<Group, SceneState>();
        Location l = s.Location;
        ConcurrentQueue<Exception> exceptions = new ConcurrentQueue<Exception>();
        // Every group is mapped even if some fail. The failures are collected and rethrown
        // together afterwards, so the caller never receives a partially filled dictionary.
        Parallel.ForEach(l.OrgGroups, grp =>
        {
            try
            {
                SceneState mapped = s.MapSceneState(grp);
                sceneStatesByGroup.TryAdd(grp, mapped);
            }
            catch (Exception ex)
            {
                exceptions.Enqueue(ex);
            }
        });
        // Checked only after Parallel.ForEach has returned, which guarantees that all workers have
        // finished enqueueing.
        if (exceptions.Any())
        {
            throw new AggregateException(exceptions);
        }
        return sceneStatesByGroup;
    }

    /// <summary>
    /// Maps the scene states to the highest groups whose descendants all share the same state.
    /// </summary>
    /// <param name="s">Scene to map the states of.</param>
    /// <returns></returns>
    public static Dictionary<Group, SceneState> MapSceneStatesByGroup(Scene s)
    {
        // Every group reachable from the root must be a key here, because the indexer below throws
        // KeyNotFoundException for a group that MapSceneStatesConcurrently did not map.
        ConcurrentDictionary<Group, SceneState> allStates = MapSceneStatesConcurrently(s);
        Dictionary<Group, SceneState> resolved = new Dictionary<Group, SceneState>();
        // This is a depth-first walk that uses an explicit stack. A group whose subtree mixes
        // states is pushed back beneath its children. When it is popped again, all of its
        // subgroups are already resolved, so the first condition is false and the group itself is
        // recorded.
        Stack<Group> pending = new Stack<Group>();
        pending.Push(s.Location.RootGroup);
        while (pending.Any())
        {
            Group current = pending.Pop();
            SceneState currentState = allStates[current];
            // Both conditions must hold before the walk descends. If every descendant matches the
            // group's state, the group is resolved at once and its subtree is never visited.
            // Example: if the root is "on" and all its descendants are "on", the result has one
            // entry, the root. If one child is "off", the result holds every child plus the root.
            if (current.OrgSubGroups.Any(g => !resolved.ContainsKey(g)) && current.OrgDescendants.Any(g => allStates[g] != currentState))
            {
                // The parent is pushed before its children so that it comes off the stack only
                // after they do.
                pending.Push(current);
                foreach (Group subGroup in current.OrgSubGroups)
                {
                    pending.Push(subGroup);
                }
            }
            else
            {
                // Add throws on a duplicate key, so each group must be reachable through exactly
                // one parent. Otherwise it would be resolved twice.
                resolved.Add(current, currentState);
            }
        }
        return resolved;
    }

    /// <summary>
    /// Maps the scene state transitions to the highest groups whose descendants all share the same transition.
    /// </summary>
    /// <param name="s">Scene to map the transitions of.</param>
    /// <param name="transitions">Transitions of every group.</param>
    /// <returns></returns>
    public static Dictionary<Group, Tuple<SceneState, SceneState>> MapSceneTransitionsByGroup(Scene s, Dictionary<Group, Tuple<SceneState, SceneState>> transitions)
    {
        // This follows the same walk as MapSceneStatesByGroup, but it compares the pair of
        // (previous, new) states. Every reachable group must be a key in transitions, or the
        // indexer throws.
        Dictionary<Group, Tuple<SceneState, SceneState>> resolved = new Dictionary<Group, Tuple<SceneState, SceneState>>();
        Stack<Group> pending = new Stack<Group>();
        pending.Push(s.Location.RootGroup);
        while (pending.Any())
        {
            Group current = pending.Pop();
            Tuple<SceneState, SceneState> currentTransition = transitions[current];
            // The comparison uses the != operator on SceneState, whatever equality that type
            // defines, and applies it to both halves of the tuple. A group differs if either its
            // previous state or its new state differs.
            if (current.OrgSubGroups.Any(g => !resolved.ContainsKey(g)) && current.OrgDescendants.Any(g => transitions[g].Item1 != currentTransition.Item1 || transitions[g].Item2 != currentTransition.Item2))
            {
                pending.Push(current);
                foreach (Group subGroup in current.OrgSubGroups)
                {
                    pending.Push(subGroup);
                }
            }
            else
            {
                resolved.Add(current, currentTransition);
            }
        }
        return resolved;
    }
}
