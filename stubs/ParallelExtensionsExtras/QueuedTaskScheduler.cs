// Stand-in for ParallelExtensionsExtras' System.Threading.Tasks.Schedulers.QueuedTaskScheduler (not served by any
// registry). As the project's callers use it (005 PersistenceService, 008 CloudHub/LightingScope,
// 009 DesktopSyncService): `new QueuedTaskScheduler(n)` used as a TaskScheduler, then Dispose().
// Tasks run in the order they were queued on n dedicated background threads (n = 1 runs them one at a time).
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace System.Threading.Tasks.Schedulers
{
    public sealed class QueuedTaskScheduler : TaskScheduler, IDisposable
    {
        private readonly BlockingCollection<Task> _queue = new BlockingCollection<Task>();
        private readonly Thread[] _threads;
        private readonly CancellationTokenSource _disposed = new CancellationTokenSource();

        [ThreadStatic]
        private static QueuedTaskScheduler _runningOn;

        public QueuedTaskScheduler(int threadCount)
        {
            if (threadCount < 1) throw new ArgumentOutOfRangeException(nameof(threadCount));
            _threads = new Thread[threadCount];
            for (int i = 0; i < threadCount; i++)
            {
                _threads[i] = new Thread(Work) { IsBackground = true, Name = "QueuedTaskScheduler " + i };
                _threads[i].Start();
            }
        }

        public override int MaximumConcurrencyLevel => _threads.Length;

        private void Work()
        {
            _runningOn = this;
            try
            {
                foreach (Task task in _queue.GetConsumingEnumerable(_disposed.Token))
                {
                    TryExecuteTask(task);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        protected override void QueueTask(Task task)
        {
            if (_disposed.IsCancellationRequested) throw new ObjectDisposedException(GetType().Name);
            _queue.Add(task);
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            // Only on this scheduler's own threads: a queued task that waits for another one of this scheduler
            // runs it there instead of waiting forever. A task already run from the queue is not run again.
            return _runningOn == this && TryExecuteTask(task);
        }

        protected override IEnumerable<Task> GetScheduledTasks() => _queue.ToArray();

        /// <summary>Stops the threads; tasks still queued do not run.</summary>
        public void Dispose()
        {
            if (_disposed.IsCancellationRequested) return;
            _disposed.Cancel();
            _queue.CompleteAdding();
        }
    }
}
