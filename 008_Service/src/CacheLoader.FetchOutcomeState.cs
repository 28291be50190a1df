/*
 * Reads back the state of one AddressRecord through up to six resumable steps and completes with
 * the CommandResponse it received. Step 0 sends a first command on a sender taken from the module:
 * lmgexrbdop on channel 0, or lmgexrbdol with the root folder's level when wgohdbygem.xdxjctnivj
 * is set. Step 1 waits connectTimeoutMs, step 2 obtains a CommandResponse, and step 3 awaits its
 * jbiekpsxug task. When includeChildren is true, step 4 syncs each Device matched to a returned
 * channel, and step 5 syncs the root folder. A finished flag skips the remaining steps while still
 * reaching the return of response.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

internal partial class CacheLoader
{
    [StructLayout(LayoutKind.Auto)]
    private struct FetchOutcomeState : IAsyncStateMachine
    {
        /// <summary>
        /// Resume point: -1 while running, 0 to 5 for the pending await, and -2 when done. Each
        /// later block tests resumeStep &lt;= n, so resuming at step k enters block k and then runs
        /// every block after it.
        /// </summary>
        public int step;

        public AsyncTaskMethodBuilder<CommandResponse> builder;

        public CacheLoader owner;

        public AddressRecord device;

        public bool includeChildren;

        public unnshajbsc sender;

        public CommandResponse response;

        public PendingCommand pending;

        public Device match;

        /// <summary>
        /// Rebuilt together with matcher for each channel, so the predicate always compares against
        /// the current channel.
        /// </summary>
        public Func<Device, bool> matchPredicate;

        public CacheLoader.DeviceIdMatcher matcher;

        public DeviceItem rootFolder;

        public DeviceChannel rootChannel;

        /// <summary>
        /// Shared by the awaits at steps 0, 1, 3, 4 and 5. Only one of them is ever pending, and it
        /// is reset to default each time it is read back.
        /// </summary>
        private TaskAwaiter awaiter;

        private TaskAwaiter<CommandResponse> resultAwaiter;

        /// <summary>
        /// Kept in the struct so enumeration survives the suspension at step 4. It is assigned only
        /// when includeChildren is true.
        /// </summary>
        public List<DeviceChannel>.Enumerator channelEnumerator;

        void IAsyncStateMachine.MoveNext()
        {
            // Set to false just before each suspending return, so the finally around the channel
            // loop leaves the enumerator open while a sync is pending. Completion and exceptions
            // keep it true, so the enumerator is disposed.
            bool disposeEnumerator = true;
            CommandResponse result;
            try
            {
                int resumeStep = this.step;
                bool finished = false;
                if (resumeStep <= 0)
                {
                    TaskAwaiter pendingAwaiter;
                    if (resumeStep != 0)
                    {
                        // A fresh sender is taken with AccessModes.ueljmflrqs. response and
                        // pending are reset so that an early stop returns null.
                        this.sender = this.owner.module.qrvadxsvvf(this.device, AccessModes.ueljmflrqs);
                        this.response = null;
                        this.pending = null;
                        if (!this.device.wgohdbygem.xdxjctnivj)
                        {
                            unnshajbsc rootSender = this.sender;
                            this.rootChannel = new DeviceChannel()
                            {
                                laavyrtmtr = 0
                            };
                            this.pending = rootSender.lmgexrbdop(this.rootChannel, false, 0, null, null, null, null, false);
                        }
                        else
                        {
                            // The level stays 0 when FindRootFolder returns null. Otherwise the
                            // folder's vevsbkbmks is passed.
                            ushort folderLevel = 0;
                            DeviceItem folder = this.owner.FindRootFolder(this.device);
                            if (folder != null)
                            {
                                folderLevel = folder.vevsbkbmks;
                            }
                            unnshajbsc folderSender = this.sender;
                            DeviceChannel folderChannel = new DeviceChannel()
                            {
                                laavyrtmtr = 0
                            };
                            this.pending = folderSender.lmgexrbdol(folderChannel, DeviceProtocolHelpers.ToDeviceAddress(this.device), folderLevel, 0, 0, null, null, null, null, false, false);
                        }
                        pendingAwaiter = this.pending.jbiekpsxug.GetAwaiter();
                        if (!pendingAwaiter.IsCompleted)
                        {
                            this.step = 0;
                            this.awaiter = pendingAwaiter;
                            this.builder.AwaitUnsafeOnCompleted<TaskAwaiter, CacheLoader.FetchOutcomeState>(ref pendingAwaiter, ref this);
                            disposeEnumerator = false;
                            return;
                        }
                    }
                    else
                    {
                        pendingAwaiter = this.awaiter;
                        this.awaiter = new TaskAwaiter();
                        this.step = -1;
                    }
                    // Rethrows a fault of the first command's task before its status is checked.
                    pendingAwaiter.GetResult();
                    // A flagged first command aborts with a kltrackrcd before the delay or the
                    // fetch.
                    if (unnshajbpr.eimgfvwmer(this.pending))
                    {
                        throw new kltrackrcd(new fsexorpefh(ResourceStrings.lglrrmolmv(17998), this.pending.Status.ToString()));
                    }
                    // When ukanydolvr returns false, the method completes here with a null
                    // response and skips the delay, the fetch and both sync steps.
                    finished = !this.device.ukanydolvr();
                }
                if (!finished && resumeStep <= 1)
                {
                    TaskAwaiter delayAwaiter;
                    if (resumeStep != 1)
                    {
                        // A fixed pause of connectTimeoutMs milliseconds, a member of CacheLoader,
                        // before the fetch is issued.
                        delayAwaiter = Task.Delay(connectTimeoutMs).GetAwaiter();
                        if (!delayAwaiter.IsCompleted)
                        {
                            this.step = 1;
                            this.awaiter = delayAwaiter;
                            this.builder.AwaitUnsafeOnCompleted<TaskAwaiter, CacheLoader.FetchOutcomeState>(ref delayAwaiter, ref this);
                            disposeEnumerator = false;
                            return;
                        }
                    }
                    else
                    {
                        delayAwaiter = this.awaiter;
                        this.awaiter = new TaskAwaiter();
                        this.step = -1;
                    }
                    delayAwaiter.GetResult();
                }
                if (!finished && resumeStep <= 2)
                {
                    TaskAwaiter<CommandResponse> commandAwaiter;
                    if (resumeStep != 2)
                    {
                        // batchSize is cast to byte, so values above 255 wrap; for example, 300
                        // becomes 44.
                        commandAwaiter = this.sender.lmgexrbdoa((byte)batchSize, 0, null, null, null, null, 1000, null, 16).GetAwaiter();
                        if (!commandAwaiter.IsCompleted)
                        {
                            this.step = 2;
                            this.resultAwaiter = commandAwaiter;
                            this.builder.AwaitUnsafeOnCompleted<TaskAwaiter<CommandResponse>, CacheLoader.FetchOutcomeState>(ref commandAwaiter, ref this);
                            disposeEnumerator = false;
                            return;
                        }
                    }
                    else
                    {
                        commandAwaiter = this.resultAwaiter;
                        this.resultAwaiter = new TaskAwaiter<CommandResponse>();
                        this.step = -1;
                    }
                    CommandResponse commandResponse = commandAwaiter.GetResult();
                    this.response = commandResponse;
                }
                if (!finished && resumeStep <= 3)
                {
                    TaskAwaiter responseAwaiter;
                    if (resumeStep != 3)
                    {
                        // The CommandResponse is awaited in two stages. First its creation at step
                        // 2, then its own jbiekpsxug task here, before its status is checked.
                        responseAwaiter = this.response.jbiekpsxug.GetAwaiter();
                        if (!responseAwaiter.IsCompleted)
                        {
                            this.step = 3;
                            this.awaiter = responseAwaiter;
                            this.builder.AwaitUnsafeOnCompleted<TaskAwaiter, CacheLoader.FetchOutcomeState>(ref responseAwaiter, ref this);
                            disposeEnumerator = false;
                            return;
                        }
                    }
                    else
                    {
                        responseAwaiter = this.awaiter;
                        this.awaiter = new TaskAwaiter();
                        this.step = -1;
                    }
                    responseAwaiter.GetResult();
                    // A flagged response aborts with a kltrackrcd. No child or folder sync
                    // happens.
                    if (unnshajbpr.eimgfvwmer(this.response))
                    {
                        throw new kltrackrcd(new fsexorpefh(ResourceStrings.lglrrmolmv(17838), this.response.Status.ToString()));
                    }
                    // Without includeChildren, the method ends here with the response and skips
                    // both sync steps.
                    finished = !this.includeChildren;
                    if (!finished)
                    {
                        this.channelEnumerator = this.response.llsjlnumaz.GetEnumerator();
                    }
                }
                if (!finished && resumeStep <= 4)
                {
                    try
                    {
                        bool resuming = resumeStep == 4;
                        // On a resume at step 4, the first pass skips MoveNext. The channel whose
                        // sync was pending is completed, not skipped.
                        while (resuming || this.channelEnumerator.MoveNext())
                        {
                            TaskAwaiter syncAwaiter;
                            if (resuming)
                            {
                                resuming = false;
                                syncAwaiter = this.awaiter;
                                this.awaiter = new TaskAwaiter();
                                this.step = -1;
                            }
                            else
                            {
                                this.matchPredicate = null;
                                this.matcher = new CacheLoader.DeviceIdMatcher();
                                this.matcher.Target = this.channelEnumerator.Current;
                                // Only channels whose laavyrtmtt is type 2 or 3 are looked up. The
                                // others pass without any sync.
                                if (this.matcher.Target.laavyrtmtt != (Oblania.Controller.Controller.DeviceTypes)2 && this.matcher.Target.laavyrtmtt != (Oblania.Controller.Controller.DeviceTypes)3)
                                {
                                    continue;
                                }
                                HashSet<Device> lamps = this.owner.contentGroup.afbeswyymb;
                                if (this.matchPredicate == null)
                                {
                                    this.matchPredicate = new Func<Device, bool>(this.matcher.MatchesTarget);
                                }
                                // Takes the first Device in the owner's contentGroup set whose
                                // roshagaeoy equals the channel's laavyrtmtr. HashSet order is
                                // unspecified, so with duplicates any one of them may be chosen. A
                                // channel with no match is skipped.
                                this.match = lamps.FirstOrDefault<Device>(this.matchPredicate);
                                if (this.match == null)
                                {
                                    continue;
                                }
                                // Matches are synced one at a time. The loop waits for each
                                // SyncResourceAsync, and a fault ends the whole method.
                                syncAwaiter = this.owner.SyncResourceAsync(this.match).GetAwaiter();
                                if (!syncAwaiter.IsCompleted)
                                {
                                    this.step = 4;
                                    this.awaiter = syncAwaiter;
                                    this.builder.AwaitUnsafeOnCompleted<TaskAwaiter, CacheLoader.FetchOutcomeState>(ref syncAwaiter, ref this);
                                    disposeEnumerator = false;
                                    return;
                                }
                            }
                            syncAwaiter.GetResult();
                        }
                    }
                    finally
                    {
                        // Disposes only when leaving the loop for good, by completion or by
                        // exception, and not when suspending at step 4.
                        if (disposeEnumerator)
                        {
                            this.channelEnumerator.Dispose();
                        }
                    }
                }
                // On a resume at step 5, the saved rootFolder is reused instead of being looked up
                // again.
                if (!finished && resumeStep != 5)
                {
                    this.rootFolder = this.owner.FindRootFolder(this.device);
                    // With no root folder the folder sync is skipped, and the response is still
                    // returned.
                    finished = this.rootFolder == null;
                }
                if (!finished)
                {
                    TaskAwaiter folderAwaiter;
                    if (resumeStep != 5)
                    {
                        folderAwaiter = this.owner.SyncFolderAsync(this.rootFolder).GetAwaiter();
                        if (!folderAwaiter.IsCompleted)
                        {
                            this.step = 5;
                            this.awaiter = folderAwaiter;
                            this.builder.AwaitUnsafeOnCompleted<TaskAwaiter, CacheLoader.FetchOutcomeState>(ref folderAwaiter, ref this);
                            disposeEnumerator = false;
                            return;
                        }
                    }
                    else
                    {
                        folderAwaiter = this.awaiter;
                        this.awaiter = new TaskAwaiter();
                        this.step = -1;
                    }
                    folderAwaiter.GetResult();
                }
                // Null only when the ukanydolvr check stopped the method after step 0.
                result = this.response;
            }
            catch (Exception exception)
            {
                this.step = -2;
                this.builder.SetException(exception);
                return;
            }
            this.step = -2;
            this.builder.SetResult(result);
        }

        [DebuggerHidden]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            this.builder.SetStateMachine(stateMachine);
        }
    }

    private sealed class ControllerMatcher
    {
        public AddressRecord device;

        public ControllerMatcher()
        {
        }

        /// <summary>
        /// Only a Device with roshagaeoh type 5 can match. Its selpwcosrv must then equal the
        /// record's ymegtiqgve.
        /// </summary>
        public bool MatchesController(Device candidate)
        {
            if (candidate.roshagaeoh != (Oblania.Controller.Controller.DeviceTypes)5)
            {
                return false;
            }
            return candidate.selpwcosrv == this.device.ymegtiqgve;
        }
    }
}
