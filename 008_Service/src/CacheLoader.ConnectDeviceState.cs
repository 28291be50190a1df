/*
 * Awaits ugmqksbreb on the owner's clientContext.xwrjhqxchk for one Device. It then fails with a
 * kltrackrcd carrying the device's roshagaepd when DeviceVersionExtensions.DeviceMeetsProtocolKind
 * returns false. DeviceIdMatcher is the predicate FetchOutcomeState uses to find the Device whose
 * roshagaeoy equals a channel's laavyrtmtr.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal partial class CacheLoader
{
    private partial struct ConnectDeviceState : IAsyncStateMachine
    {
        void IAsyncStateMachine.MoveNext()
        {
            try
            {
                int currentState = this.state;
                TaskAwaiter taskAwaiter;
                if (currentState != 0)
                {
                    taskAwaiter = this.owner.clientContext.xwrjhqxchk.ugmqksbreb(this.device).GetAwaiter();
                    if (!taskAwaiter.IsCompleted)
                    {
                        this.state = 0;
                        this.awaiter = taskAwaiter;
                        this.builder.AwaitUnsafeOnCompleted<TaskAwaiter, CacheLoader.ConnectDeviceState>(ref taskAwaiter, ref this);
                        return;
                    }
                }
                else
                {
                    taskAwaiter = this.awaiter;
                    TaskAwaiter emptyAwaiter = new TaskAwaiter();
                    this.awaiter = emptyAwaiter;
                    this.state = -1;
                }
                taskAwaiter.GetResult();
                // The check runs only after the awaited call completes without fault. A fault
                // skips it and fails the task with that exception.
                if (!DeviceVersionExtensions.DeviceMeetsProtocolKind(this.device))
                {
                    throw new kltrackrcd(new DeviceFault<Device>(this.device, ResourceStrings.lglrrmolmv(18036), this.device.roshagaepd));
                }
            }
            catch (Exception exception)
            {
                this.state = -2;
                this.builder.SetException(exception);
                return;
            }
            this.state = -2;
            this.builder.SetResult();
        }

        [DebuggerHidden]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            this.builder.SetStateMachine(stateMachine);
        }
    }

    private sealed class DeviceIdMatcher
    {
        public DeviceChannel Target;

        public DeviceIdMatcher()
        {
        }

        /// <summary>
        /// Target must be set before this is called. A null Target throws here instead of returning
        /// false.
        /// </summary>
        public bool MatchesTarget(Device candidate)
        {
            return candidate.roshagaeoy == this.Target.laavyrtmtr;
        }
    }
}
