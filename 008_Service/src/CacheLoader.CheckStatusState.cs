/*
 * Requests a status report for one Device and fails when the report is flagged. The module's
 * sender for the device is captured in a StatusReportClosure. A DeviceChannel from the sender's
 * lmgexrbdno is kept for the error text. RequestStatus then runs through TaskRunner.dtorjpvppg.
 * When unnshajbpr.eimgfvwmer flags the report, the device's roshagaeol and roshagaeok are written
 * before a kltrackrcd is thrown; otherwise the method completes with no result.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class CacheLoader
{
    [StructLayout(LayoutKind.Auto)]
    private struct CheckStatusState : IAsyncStateMachine
    {
        public int step;

        public AsyncTaskMethodBuilder builder;

        public CacheLoader owner;

        public Device device;

        public DeviceChannel request;

        public DeviceReplyHandler statusHandle;

        /// <summary>
        /// Shared with the delegate passed to TaskRunner. Its sender and target must be set before
        /// RequestStatus runs.
        /// </summary>
        public CacheLoader.StatusReportClosure context;

        private TaskAwaiter<unnshajbud> reportAwaiter;

        void IAsyncStateMachine.MoveNext()
        {
            try
            {
                int currentState = this.step;
                TaskAwaiter<unnshajbud> taskAwaiter;
                if (currentState != 0)
                {
                    this.context = new CacheLoader.StatusReportClosure();
                    this.context.target = this.device;
                    this.context.sender = this.owner.module[this.context.target];
                    // Taken before the report is requested. Only its laavyrtmtr is used, and only
                    // in the failure message.
                    this.request = this.context.sender.lmgexrbdno();
                    taskAwaiter = TaskRunner.dtorjpvppg<unnshajbud>(this.context.sender, new Func<unnshajbud>(this.context.RequestStatus), 3, 0).GetAwaiter();
                    if (!taskAwaiter.IsCompleted)
                    {
                        this.step = 0;
                        this.reportAwaiter = taskAwaiter;
                        this.builder.AwaitUnsafeOnCompleted<TaskAwaiter<unnshajbud>, CacheLoader.CheckStatusState>(ref taskAwaiter, ref this);
                        return;
                    }
                }
                else
                {
                    taskAwaiter = this.reportAwaiter;
                    TaskAwaiter<unnshajbud> emptyAwaiter = new TaskAwaiter<unnshajbud>();
                    this.reportAwaiter = emptyAwaiter;
                    this.step = -1;
                }
                // Rethrows a fault from the TaskRunner task. The check below is then skipped and
                // no device fields change.
                unnshajbud result = taskAwaiter.GetResult();
                unnshajbud report = result;
                this.statusHandle = report;
                // The device fields are written before the throw, so a failed check still leaves
                // the message text and the Status on the Device.
                if (unnshajbpr.eimgfvwmer(this.statusHandle))
                {
                    this.context.target.roshagaeol = ResourceStrings.lglrrmolmv(27181);
                    this.context.target.roshagaeok = this.statusHandle.Status;
                    // Joins two resource strings. The second is formatted with the device's
                    // roshagaeoy and the request's laavyrtmtr.
                    throw new kltrackrcd(new fsexorpefg<Device>(this.context.target, string.Concat(ResourceStrings.lglrrmolmv(17913), string.Format(ResourceStrings.lglrrmolmv(17861), this.context.target.roshagaeoy, this.request.laavyrtmtr)), this.statusHandle.Status.ToString()));
                }
            }
            catch (Exception exception)
            {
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
}
