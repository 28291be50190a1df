/*
 * Supports a resolver that filters out excluded ids, runs an ordered check sequence on a session
 * and a delivery, sends a device update, and matches cache entries against a service or
 * characteristic. ApplyCheckAsync materializes the excluded ids once and calls
 * ValidateNoDuplicates between its awaited steps, taking the cache lock around some of those
 * steps. The nested filter classes carry captured values (a session, a key or a target) so their
 * methods can serve as LINQ predicates. FilterStateMachine keeps an async method's locals and
 * awaiters as fields so the method can resume after each await.
 */
using LampProtocol = EnumCodec;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

public partial class AsyncGuidResolver : IStateTracker
{
    private sealed partial class ExcludedIdFilter
    {
        /// <summary>
        /// Returns true when the id is not in Ids, so this method can be passed directly to Where
        /// to drop excluded ids.
        /// </summary>
        public bool IsNotExcluded(Guid id)
        {
            return !Ids.Contains(id);
        }
    }

    private async Task ApplyCheckAsync(ConfigRecord session, DeliveryResult delivery, IEnumerable<Guid> excludedIds)
    {
        Guid[] ids = null;
        // Enumerating the ids once means every ValidateNoDuplicates call below gets the same
        // array. The array stays null when no exclusions are given.
        if (excludedIds != null) ids = excludedIds.ToArray();
        // This flag is cleared at the end of the block, so a second call with the same session
        // goes to the else branch and only logs.
        if (session.rmdlxawyoc)
        {
            // The lock returned by cache.akbcjotxkr is held for the whole timed step, and the
            // using block releases it even if the step throws.
            using (IDisposable lockHandle = await cache.akbcjotxkr())
            {
                Stopwatch stopwatch = new Stopwatch();
                LogManager.pnfgmioign.xtguwpfeci(ResourceStrings.lglrrmolmv(31699), ((Folder)delivery).jbjtgouuno);
                // Only the fnexahjwod call is timed, and the elapsed time is logged in seconds.
                stopwatch.Start();
                await session.fnexahjwod(default(CancellationToken));
                stopwatch.Stop();
                LogManager.pnfgmioign.xtguwpfeci(ResourceStrings.lglrrmolmv(31538), ((Folder)delivery).jbjtgouuno, stopwatch.Elapsed.TotalSeconds);

                session.rmdlxawyoc = false;
            }
        }
        else LogManager.pnfgmioign.xtguwpfeci(ResourceStrings.lglrrmolmv(31595), ((Folder)delivery).jbjtgouuno);
        // ValidateNoDuplicates is called with the same ids before and after each awaited step
        // below.
        ValidateNoDuplicates(session, ids);
        await delivery.inmianckxt(default(CancellationToken));
        ValidateNoDuplicates(session, ids);
        // Both roccrqmgvs calls share one lock acquisition and run in order: the delivery first,
        // then the session.
        using (IDisposable lockHandle = await cache.akbcjotxkr())
        {
            await ((ChildLoader)delivery).roccrqmgvs(default(CancellationToken));
            await session.roccrqmgvs(default(CancellationToken));
        }
        ValidateNoDuplicates(session, ids);
        await session.fnexahjwok(default(CancellationToken));
        ValidateNoDuplicates(session, ids);
    }

    private async Task ApplyEntityAsync(DeviceItem key, CacheContext target)
    {
        // Sends an Update action to the config entry for the key, addressed by its device key. The
        // action carries ushort.MaxValue and the target's vevsbkbmks, and the LinkFlag list is
        // empty.
        unnshajbud response = await config[(Device)key].lmgexrbebn(new MessageHeader(DeviceProtocolHelpers.ToDeviceKey(key)), new ActionStep(LampProtocol.InterfaceType.Device, ushort.MaxValue, ((Device)target).vevsbkbmks), LampProtocol.TLogicAction.Update, new List<LinkFlag>());
        await SessionExtensions.ConnectAsync(response, key);
    }

    private sealed class KeyScope
    {
        public ConfigRecord session;
        public DeviceItem key;

        /// <summary>
        /// Returns true when no entry's sbqkphhxky equals the group's vevsbkbmks. For an empty
        /// collection, All returns true.
        /// </summary>
        public bool AllEntriesDifferFrom(global::ItemGroup group)
        {
            DifferenceFilter filter = new DifferenceFilter();
            filter.scope = this;
            filter.target = group;
            return session.rmdlxawyoj.All(filter.IsNotTarget);
        }

        public bool MatchesKind(ChildDevice device)
        {
            // The checks short-circuit: a device whose selpwcosrz is false or whose whevtvpcgx is
            // null returns false before ymegtiqgve is read.
            return ((Device)device).selpwcosrz && (object)((Device)device).whevtvpcgx != null && ((AccountInfo)((Device)device).whevtvpcgx.roshagaeom).ymegtiqgve == ((AccountInfo)key).ymegtiqgve;
        }

        private sealed class DifferenceFilter
        {
            public KeyScope scope;
            public global::ItemGroup target;

            public bool IsNotTarget(CacheEntry2 entry)
            {
                // This is the negation of TargetMatcher.MatchesTarget, with an ItemGroup as the
                // target.
                return !(entry.sbqkphhxky == target.vevsbkbmks);
            }
        }
    }

    private sealed class TargetMatcher
    {
        public KeyScope scope;
        public ChangeTarget target;

        public bool MatchesTarget(CacheEntry2 entry)
        {
            // Matches an entry whose sbqkphhxky equals the change target's vevsbkbmks.
            return entry.sbqkphhxky == target.vevsbkbmks;
        }
    }

    [StructLayout(LayoutKind.Auto)]
    private partial struct FilterStateMachine : IAsyncStateMachine
    {
        /// <summary>
        /// Records where execution resumes after an await.
        /// </summary>
        public int state;
        public AsyncTaskMethodBuilder<ISet<Guid>> builder;
        public AsyncGuidResolver owner;
        public Project context;
        public DeviceItem key;
        public HashSet<Guid> matchedIds;
        public global::ItemGroup currentService;
        public CacheEntry2 currentItem;
        public Channel group;
        public HashSet<ushort> codes;
        public CacheEntry2 candidate;
        public Func<CacheEntry2, bool> characteristicFilter;
        public TargetMatcher characteristicContext;
        public IEnumerable<ChildKey> filteredDescriptors;
        public List<KeySet> groups;
        public IEnumerable<IGrouping<HashSet<ushort>, KeySet>> groupedSets;
        public IEnumerable<HashSet<ushort>> codeSets;
        public HashSet<ushort> currentCodes;
        public ContextHandle contextHandle;
        public ChildDevice candidateEntry;
        public SyncResult result;
        public Func<ChildDevice, bool> entryPredicate;
        public KeyScope deviceContext;
        public IEnumerator<global::ItemGroup> entryEnumerator;
        /// <summary>
        /// Awaiters are stored in fields so that, on resumption, the pending result can be read
        /// from the same awaiter.
        /// </summary>
        private TaskAwaiter<CacheEntry2> itemAwaiter;
        private object pendingState;
        public IEnumerator<ChangeTarget> characteristicEnumerator;
        public IEnumerator<HashSet<ushort>> codeEnumerator;
        private TaskAwaiter<ContextHandle> contextAwaiter;
        public IEnumerator<ChildDevice> candidateEnumerator;
        private TaskAwaiter<SyncResult> resultAwaiter;
    }
}
