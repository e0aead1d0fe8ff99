/*
 * Stores each value behind a Lazy in a ConcurrentDictionary. When several threads add the same key
 * at once, only the wrapper that wins the insert has its value produced, and every caller gets
 * that one instance.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace MelbeVio.ServiceBus.SDK.Data.Model
{
    public class LazyConcurrentDictionary<TKey, TValue>
    {
        private readonly ConcurrentDictionary<TKey, Lazy<TValue>> _concurrentDictionary;

        public LazyConcurrentDictionary()
        {
            this._concurrentDictionary = new ConcurrentDictionary<TKey, Lazy<TValue>>();
        }

        public TValue GetOrAdd(TKey key, TValue value)
        {
            Lazy<TValue> lazyInstance =
                this._concurrentDictionary.GetOrAdd(key,
                    k => new Lazy<TValue>(() => value, LazyThreadSafetyMode.ExecutionAndPublication));

            return lazyInstance.Value;
        }

        /// <summary>
        /// The factory runs at most once per key. A losing thread's Lazy is dropped without being
        /// read, and ExecutionAndPublication makes the stored one run its factory only once.
        /// </summary>
        public TValue GetOrAdd(TKey key, Func<TKey, TValue> valueFactory)
        {
            Lazy<TValue> lazyInstance =
                this._concurrentDictionary.GetOrAdd(key,
                    k => new Lazy<TValue>(() => valueFactory(k), LazyThreadSafetyMode.ExecutionAndPublication));

            return lazyInstance.Value;
        }

        /// <summary>
        /// Reading Value here runs the factory if no caller has done so yet; on a miss, value is
        /// default.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            bool flag = this._concurrentDictionary.TryGetValue(key, out Lazy<TValue> lazyInstance);
            value = flag ? lazyInstance.Value : default(TValue);
            return flag;
        }

        public bool TryRemove(TKey key, out TValue value)
        {
            bool flag = this._concurrentDictionary.TryRemove(key, out Lazy<TValue> lazyInstance);
            value = flag ? lazyInstance.Value : default(TValue);
            return flag;
        }
    }
}
