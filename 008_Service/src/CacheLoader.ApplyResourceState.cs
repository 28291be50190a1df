/*
 * Runs one asynchronous operation for a Device on an AddressRecord as a resumable state machine
 * with two awaits. First it awaits the jbiekpsxug task of the handler returned by the module's
 * lmgexrbdoe for the target's key. Then it runs BuildRequestClosure.BuildRequest through
 * TaskRunner.dtorjpvppg and awaits the DeviceReplyHandler that comes back. If
 * unnshajbpr.eimgfvwmer returns true for that handler, the returned task faults with a kltrackrcd
 * that carries the target and the handler's Status. Otherwise the target's roshagaeog is set to
 * state 1.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class CacheLoader
{
    [StructLayout(LayoutKind.Auto)]
    private struct ApplyResourceState : IAsyncStateMachine
    {
        /// <summary>
        /// Resume point: -1 while running, 0 when suspended on the first await, 1 on the second,
        /// and -2 once the builder holds a result or an exception.
        /// </summary>
        public int step;

        public AsyncTaskMethodBuilder builder;

        public CacheLoader owner;

        public AddressRecord device;

        public Device target;

        public DeviceReplyHandler operation;

        public DeviceReplyHandler completedOperation;

        /// <summary>
        /// Created on first entry and kept across both awaits. Its BuildRequest method is the
        /// delegate handed to TaskRunner, so it must hold device, target and owner before that
        /// call.
        /// </summary>
        public CacheLoader.BuildRequestClosure context;

        /// <summary>
        /// Filled only while suspended at step 0, and cleared again on resume.
        /// </summary>
        private TaskAwaiter operationAwaiter;

        private TaskAwaiter<DeviceReplyHandler> processAwaiter;

        void IAsyncStateMachine.MoveNext()
        {
            try
            {
                int currentState = this.step;
                // On a resume at step 1 the whole first stage is skipped, and control goes
                // straight to collecting the second result.
                if (currentState != 1)
                {
                    TaskAwaiter taskAwaiter;
                    if (currentState != 0)
                    {
                        // Copies the parameters into a heap object, so BuildRequest can reach them
                        // when TaskRunner invokes it apart from this struct.
                        this.context = new CacheLoader.BuildRequestClosure();
                        this.context.device = this.device;
                        this.context.target = this.target;
                        this.context.owner = this.owner;
                        this.operation = this.owner.module[this.context.device].lmgexrbdoe(DeviceProtocolHelpers.ToDeviceKey(this.context.target));
                        taskAwaiter = this.operation.jbiekpsxug.GetAwaiter();
                        if (!taskAwaiter.IsCompleted)
                        {
                            this.step = 0;
                            this.operationAwaiter = taskAwaiter;
                            // The builder calls MoveNext again when the task finishes. Returning
                            // here leaves step at 0, so the resume branch below is taken.
                            this.builder.AwaitUnsafeOnCompleted<TaskAwaiter, CacheLoader.ApplyResourceState>(ref taskAwaiter, ref this);
                            return;
                        }
                    }
                    else
                    {
                        taskAwaiter = this.operationAwaiter;
                        // Clears the saved awaiter and marks the machine as running before
                        // GetResult. This way a second resume cannot reuse the finished task.
                        TaskAwaiter emptyAwaiter = new TaskAwaiter();
                        this.operationAwaiter = emptyAwaiter;
                        this.step = -1;
                    }
                    // Rethrows any fault of the jbiekpsxug task. The catch then stores it and the
                    // second stage never runs.
                    taskAwaiter.GetResult();
                }
                TaskAwaiter<DeviceReplyHandler> processTaskAwaiter;
                if (currentState != 1)
                {
                    // The module is indexed again by the closure's device. BuildRequest chooses
                    // which module call to make.
                    processTaskAwaiter = TaskRunner.dtorjpvppg<DeviceReplyHandler>(this.owner.module[this.context.device], new Func<DeviceReplyHandler>(this.context.BuildRequest), 3, 0).GetAwaiter();
                    if (!processTaskAwaiter.IsCompleted)
                    {
                        this.step = 1;
                        this.processAwaiter = processTaskAwaiter;
                        this.builder.AwaitUnsafeOnCompleted<TaskAwaiter<DeviceReplyHandler>, CacheLoader.ApplyResourceState>(ref processTaskAwaiter, ref this);
                        return;
                    }
                }
                else
                {
                    processTaskAwaiter = this.processAwaiter;
                    TaskAwaiter<DeviceReplyHandler> emptyProcessAwaiter = new TaskAwaiter<DeviceReplyHandler>();
                    this.processAwaiter = emptyProcessAwaiter;
                    this.step = -1;
                }
                DeviceReplyHandler result = processTaskAwaiter.GetResult();
                this.completedOperation = result;
                // A true result ends the method with a kltrackrcd, and roshagaeog is left
                // unchanged.
                if (unnshajbpr.eimgfvwmer(this.completedOperation))
                {
                    throw new kltrackrcd(new fsexorpefg<Device>(this.context.target, ResourceStrings.lglrrmolmv(17998), this.completedOperation.Status.ToString()));
                }
                // Reached only when the handler passed the check above.
                this.context.target.roshagaeog = (Device.DeviceState)1;
            }
            catch (Exception exception)
            {
                // Every exception, including the kltrackrcd thrown above, is handed to the builder
                // instead of escaping MoveNext.
                this.step = -2;
                this.builder.SetException(exception);
                return;
            }
            this.step = -2;
            this.builder.SetResult();
        }

        [DebuggerHidden]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            this.builder.SetStateMachine(stateMachine);
        }
    }

    private sealed class BuildRequestClosure
    {
        public CacheLoader owner;

        public AddressRecord device;

        public Device target;

        public BuildRequestClosure()
        {
        }

        /// <summary>
        /// Chooses between two module calls by the device's wgohdbygem.xdxjctnivj flag. Both pass
        /// the target's key and its vevsbkbmks value. The flagged path also passes the device
        /// address, a fixed point built from Callback.nmleyxxjam.nmleyxxjas, and further constant
        /// arguments.
        /// </summary>
        public DeviceReplyHandler BuildRequest()
        {
            if (this.device.wgohdbygem.xdxjctnivj)
            {
                return this.owner.module[this.device].lmgexrbdol(DeviceProtocolHelpers.ToDeviceKey(this.target), DeviceProtocolHelpers.ToDeviceAddress(this.device), this.target.vevsbkbmks, 0, 65535, DeviceProtocolHelpers.CreateFixedPoint(Callback.nmleyxxjam.nmleyxxjas.X, Callback.nmleyxxjam.nmleyxxjas.Y), DeviceProtocolHelpers.ToPercentWord(100), DeviceProtocolHelpers.ToLevelPercentWordFromInt(75), DeviceProtocolHelpers.CreatePowerState(true), false, true);
            }
            return this.owner.module[this.device].lmgexrbdok(DeviceProtocolHelpers.ToDeviceKey(this.target), this.target.vevsbkbmks);
        }
    }
}
