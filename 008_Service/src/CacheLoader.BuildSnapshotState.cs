/*
 * Sends lmgexrbdpa on the given unnshajbsc for a new DeviceChannel whose laavyrtmtr is 0. It
 * awaits the returned handle's jbiekpsxug task and completes with that same DeviceStatusHandle.
 * There is one suspension point, step 0. A fault of the awaited task fails the returned task
 * instead of being thrown from MoveNext.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class CacheLoader
{
    [StructLayout(LayoutKind.Auto)]
    private struct BuildSnapshotState : IAsyncStateMachine
    {
        public int step;

        public AsyncTaskMethodBuilder<DeviceStatusHandle> builder;

        public unnshajbsc commandSender;

        public DeviceChannel channel;

        public DeviceStatusHandle statusHandle;

        /// <summary>
        /// Holds the pending awaiter only while suspended at step 0, and is reset to default when
        /// MoveNext resumes.
        /// </summary>
        private TaskAwaiter awaiter;

        void IAsyncStateMachine.MoveNext()
        {
            DeviceStatusHandle handle;
            try
            {
                int currentState = this.step;
                TaskAwaiter taskAwaiter;
                if (currentState != 0)
                {
                    this.channel = new DeviceChannel()
                    {
                        laavyrtmtr = 0
                    };
                    // The channel is created only on first entry, so a resume awaits the same
                    // handle instead of sending again.
                    this.statusHandle = this.commandSender.lmgexrbdpa(this.channel);
                    taskAwaiter = this.statusHandle.jbiekpsxug.GetAwaiter();
                    if (!taskAwaiter.IsCompleted)
                    {
                        this.step = 0;
                        this.awaiter = taskAwaiter;
                        this.builder.AwaitUnsafeOnCompleted<TaskAwaiter, CacheLoader.BuildSnapshotState>(ref taskAwaiter, ref this);
                        return;
                    }
                }
                else
                {
                    taskAwaiter = this.awaiter;
                    TaskAwaiter emptyAwaiter = new TaskAwaiter();
                    this.awaiter = emptyAwaiter;
                    this.step = -1;
                }
                taskAwaiter.GetResult();
                // The handle is returned as is. Its status is not examined here, so only a faulted
                // task makes this method fail.
                handle = this.statusHandle;
            }
            catch (Exception exception)
            {
                this.step = -2;
                this.builder.SetException(exception);
                return;
            }
            this.step = -2;
            this.builder.SetResult(handle);
        }

        [DebuggerHidden]
        void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
        {
            this.builder.SetStateMachine(stateMachine);
        }
    }
}
