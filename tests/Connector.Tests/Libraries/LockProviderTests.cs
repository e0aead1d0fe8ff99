/*
 * Checks LockProviderV2's per-key locking. A second WaitAsync on a held key stays pending until
 * Release, while a different key is granted at once. After its last holder releases, a key is no
 * longer reported by Contains.
 */
using System.Threading.Tasks;
using MelbeVio.ServiceBus.SDK.Data.Model;
using Xunit;

namespace Connector.Tests.Libraries
{
    public class LockProviderTests
    {
        [Fact]
        public async Task OneHolderPerKeyAndOtherKeysRunFree()
        {
            var locks = new LockProviderV2<string>();
            await locks.WaitAsync("stock_1_1");

            var second = locks.WaitAsync("stock_1_1");
            await Task.Delay(100);
            Assert.False(second.IsCompleted);

            var other = locks.WaitAsync("price_1_1");
            // The one-second delay works as a timeout: the lock is granted only if its task
            // finishes first.
            Assert.Same(other, await Task.WhenAny(other, Task.Delay(1000)));
            locks.Release("price_1_1");
            Assert.False(locks.Contains("price_1_1"));

            locks.Release("stock_1_1");
            // Releasing the first holder hands the key to the waiting second call.
            Assert.Same(second, await Task.WhenAny(second, Task.Delay(1000)));
            locks.Release("stock_1_1");
            Assert.False(locks.Contains("stock_1_1"));
        }
    }
}
