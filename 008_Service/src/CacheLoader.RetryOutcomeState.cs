/*
 * Calls lmgexrbdnz for a channel on one AddressRecord and completes with a CommandResponse in both
 * outcomes. A nonzero oblaniaStatus in the returned DeviceReplyHandler logs a message and yields a
 * new CommandResponse filled from that Status, without throwing. Otherwise lmgexrbdny is sent to
 * the channel at ushort.MaxValue or 0, depending on useMaxLevel, with a point from
 * Callback.nmleyxxjaj.nmleyxxjas. Its jbiekpsxug task is awaited before that response is returned.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;

internal partial class CacheLoader
{
    [StructLayout(LayoutKind.Auto)]
    private struct RetryOutcomeState : IAsyncStateMachine
    {
        public int step;

        public AsyncTaskMethodBuilder<CommandResponse> builder;

        public CacheLoader owner;

        public AddressRecord address;

        public bool useMaxLevel;

        /// <summary>
        /// Passed whole to lmgexrbdnz but cast to byte for lmgexrbdny, so 256 becomes 0 there.
        /// </summary>
        public int channel;

        public DeviceReplyHandler identifyResult;

        public ushort level;

        public CommandResponse response;

        private TaskAwaiter<DeviceReplyHandler> handleAwaiter;

        private TaskAwaiter sendAwaiter;

        void IAsyncStateMachine.MoveNext()
        {
            // Set directly by the failure branch, or after the send's task completes on the
            // success path.
            CommandResponse result = null;
            try
            {
                int currentState = this.step;
                // False marks the failure branch, so the send await after the else block is
                // skipped.
                bool identified = true;
                TaskAwaiter sendTaskAwaiter = new TaskAwaiter();
                // A resume at step 1 goes straight to the send await, and lmgexrbdnz is not called
                // again.
                if (currentState == 1)
                {
                    sendTaskAwaiter = this.sendAwaiter;
                    TaskAwaiter emptySendAwaiter = new TaskAwaiter();
                    this.sendAwaiter = emptySendAwaiter;
                    this.step = -1;
                }
                else
                {
                    TaskAwaiter<DeviceReplyHandler> taskAwaiter;
                    if (currentState != 0)
                    {
                        taskAwaiter = this.owner.module[this.address].lmgexrbdnz(this.channel).GetAwaiter();
                        if (!taskAwaiter.IsCompleted)
                        {
                            this.step = 0;
                            this.handleAwaiter = taskAwaiter;
                            this.builder.AwaitUnsafeOnCompleted<TaskAwaiter<DeviceReplyHandler>, CacheLoader.RetryOutcomeState>(ref taskAwaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        taskAwaiter = this.handleAwaiter;
                        TaskAwaiter<DeviceReplyHandler> emptyHandleAwaiter = new TaskAwaiter<DeviceReplyHandler>();
                        this.handleAwaiter = emptyHandleAwaiter;
                        this.step = -1;
                    }
                    DeviceReplyHandler identifyOutcome = taskAwaiter.GetResult();
                    this.identifyResult = identifyOutcome;
                    // Any nonzero oblaniaStatus counts as failure. It is reported through the
                    // returned object's status, not as an exception.
                    if (this.identifyResult.Status.oblaniaStatus != 0)
                    {
                        LogManager.pnfgmioign.xtguwpfeci(ResourceStrings.lglrrmolmv(17801), new object[0]);
                        CommandResponse failure = new CommandResponse();
                        failure.kkjkyiutcl(this.identifyResult.Status);
                        result = failure;
                        identified = false;
                    }
                    else
                    {
                        // useMaxLevel true gives 65535 and false gives 0. No other level is
                        // possible.
                        ushort targetLevel = (this.useMaxLevel ? ushort.MaxValue : (ushort)0);
                        this.level = targetLevel;
                        unnshajbsc sender = this.owner.module[this.address];
                        byte channelByte = (byte)this.channel;
                        ushort channelLevel = this.level;
                        // Callback.nmleyxxjaj.nmleyxxjas is read once for X and again for Y. Each
                        // coordinate comes from the property's value at its own read.
                        Point point = Callback.nmleyxxjaj.nmleyxxjas;
                        double x = point.X;
                        point = Callback.nmleyxxjaj.nmleyxxjas;
                        this.response = sender.lmgexrbdny(channelByte, channelLevel, DeviceProtocolHelpers.CreateFixedPoint(x, point.Y), DeviceProtocolHelpers.ToPercentWord(50), DeviceProtocolHelpers.ToLevelPercentWordFromInt(75), DeviceProtocolHelpers.CreatePowerState(true), 200, null);
                        sendTaskAwaiter = this.response.jbiekpsxug.GetAwaiter();
                        if (!sendTaskAwaiter.IsCompleted)
                        {
                            this.step = 1;
                            this.sendAwaiter = sendTaskAwaiter;
                            this.builder.AwaitUnsafeOnCompleted<TaskAwaiter, CacheLoader.RetryOutcomeState>(ref sendTaskAwaiter, ref this);
                            return;
                        }
                    }
                }
                if (identified)
                {
                    // Rethrows a faulted send. Otherwise the response is returned without its
                    // status being checked.
                    sendTaskAwaiter.GetResult();
                    result = this.response;
                }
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
}
