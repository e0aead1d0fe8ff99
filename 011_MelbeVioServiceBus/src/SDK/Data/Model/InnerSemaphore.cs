/*
 * Wraps a SemaphoreSlim and counts the callers that have entered Wait or WaitAsync but not yet
 * called Release, so a lock registry can tell when a per-key semaphore is idle and may be dropped.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.SDK.Data.Model
{
    public class InnerSemaphore : IDisposable
    {
        private SemaphoreSlim _semaphore;
        /// <summary>
        /// Incremented before blocking and decremented on release, so it counts both the current
        /// holder and anyone still queued.
        /// </summary>
        private int _waiters;
        public bool HasWaiters => Volatile.Read(ref _waiters) > 0;

        public InnerSemaphore(int initialCount, int maxCount)
        {
            this._semaphore = new SemaphoreSlim(initialCount, maxCount);
            this._waiters = 0;
        }

        public void Wait()
        {
            Interlocked.Increment(ref this._waiters);
            this._semaphore.Wait();
        }

        public async Task WaitAsync()
        {
            Interlocked.Increment(ref this._waiters);
            await this._semaphore.WaitAsync();
        }

        public void Release()
        {
            Interlocked.Decrement(ref this._waiters);
            this._semaphore.Release();
        }

        public void Dispose()
        {
            if (this._semaphore != null)
                this._semaphore.Dispose();
        }
    }
}
