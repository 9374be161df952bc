/*
 * Wraps SemaphoreSlim.WaitAsync so that a using block releases the slot. The awaited call enters
 * the semaphore, then returns a disposable whose Dispose calls Release once. If the wait is
 * cancelled it throws before any wrapper exists, so nothing is released.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Extensions
{
    internal static class SemaphoreSlimExtensions
    {
        public static async Task<IDisposable> UseWaitAsync(this SemaphoreSlim semaphore, CancellationToken cancelToken = default)
        {
            await semaphore.WaitAsync(cancelToken).ConfigureAwait(false);
            return new ReleaseWrapper(semaphore);
        }

        private sealed class ReleaseWrapper : IDisposable
        {
            private readonly SemaphoreSlim _semaphore;
            private          bool          _isDisposed;
            public ReleaseWrapper(SemaphoreSlim semaphore)
            {
                _semaphore = semaphore;
            }
            public void Dispose()
            {
                // Repeat disposal returns here, so a second Dispose cannot release the semaphore
                // again.
                if (_isDisposed)
                {
                    return;
                }
                _semaphore.Release();
                _isDisposed = true;
            }
        }
    }
}
