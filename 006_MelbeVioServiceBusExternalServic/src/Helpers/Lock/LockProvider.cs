/*
 * Gives each key its own semaphore so callers run one at a time per key. The dictionary is static,
 * so every instance with the same T shares it, and entries are never removed.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.ExternalServices.Api.Helpers.Lock
{
    public class LockProvider<T>
    {
        private static readonly ConcurrentDictionary<T, SemaphoreSlim> lockDictionary = new ConcurrentDictionary<T, SemaphoreSlim>();

        public void Wait(T idToLock)
        {
            // Initial count 1 admits one holder; each Wait or WaitAsync must be paired with one
            // Release for the same key.
            var semaphore = lockDictionary.GetOrAdd(idToLock, new SemaphoreSlim(1, 1000));
            semaphore.Wait();
        }

        public async Task WaitAsync(T idToLock)
        {
            var semaphore = lockDictionary.GetOrAdd(idToLock, new SemaphoreSlim(1, 1000));
            await semaphore.WaitAsync();
        }

        public void Release(T idToUnlock)
        {
            SemaphoreSlim semaphore;
            if (lockDictionary.TryGetValue(idToUnlock, out semaphore))
                semaphore.Release();
        }
    }
}
