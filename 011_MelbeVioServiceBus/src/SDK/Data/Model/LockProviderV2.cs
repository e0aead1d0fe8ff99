/*
 * Gives mutual exclusion per key. Each key maps to an InnerSemaphore with one free slot, held in a
 * static dictionary that all instances for the same T share. Callers pair Wait or WaitAsync with
 * Release on the same key. Release frees the slot, then removes and disposes the entry once its
 * counter shows no one else is waiting.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.SDK.Data.Model
{
    public class LockProviderV2<T>
    {
        private static readonly LazyConcurrentDictionary<T, InnerSemaphore> lockDictionary = new LazyConcurrentDictionary<T, InnerSemaphore>();

        public LockProviderV2()
        {
        }

        public bool Contains(T idToLock)
        {
            InnerSemaphore value;
            if (LockProviderV2<T>.lockDictionary.TryGetValue(idToLock, out value))
            {
                return true;
            }
            return false;
        }

        public void Wait(T idToLock)
        {
            // An initial count of 1 lets one holder in; later callers on the key block until
            // Release.
            LockProviderV2<T>.lockDictionary.GetOrAdd(idToLock, new InnerSemaphore(1, 1000)).Wait();
        }

        public async Task WaitAsync(T idToLock)
        {
            await LockProviderV2<T>.lockDictionary.GetOrAdd(idToLock, new InnerSemaphore(1, 1000)).WaitAsync();
        }

        public void Release(T idToUnlock)
        {
            InnerSemaphore innerSemaphore;
            if (LockProviderV2<T>.lockDictionary.TryGetValue(idToUnlock, out innerSemaphore))
            {
                innerSemaphore.Release();
                if (!innerSemaphore.HasWaiters && LockProviderV2<T>.lockDictionary.TryRemove(idToUnlock, out innerSemaphore))
                {
                    innerSemaphore.Dispose();
                }
            }
        }
    }
}
