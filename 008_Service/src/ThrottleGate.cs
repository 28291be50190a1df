using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Admits at most a given number of callers at once; the slot is released when the handle that
/// EnterAsync returns is disposed.
/// </summary>
public class ThrottleGate
{
    private readonly SemaphoreSlim slots;

    public ThrottleGate(int count)
    {
        slots = new SemaphoreSlim(count, count);
    }

    public async Task<IDisposable> EnterAsync()
    {
        await slots.WaitAsync().ConfigureAwait(false);
        return new Slot(slots);
    }

    private sealed class Slot : IDisposable
    {
        private SemaphoreSlim owner;

        public Slot(SemaphoreSlim owner)
        {
            this.owner = owner;
        }

        public void Dispose()
        {
            Interlocked.Exchange(ref owner, null)?.Release();
        }
    }
}
