/*
 * Keeps string-keyed values in a process-local concurrent dictionary behind the async storage
 * interface. Every method does its work synchronously and returns an already completed task.
 * Values are stored as object and read back as the requested type.
 */
using System.Collections.Concurrent;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Obdero.Client.Infrastructure.Services.Storage;

public class InMemoryStorageService : IStorageService
{
    private readonly ILogger<InMemoryStorageService> _logger;

    private readonly ConcurrentDictionary<string, object> _keyValuePairs = new();

    public InMemoryStorageService(IServiceProvider serviceProvider)
    {
        _logger = serviceProvider.GetRequiredService<ILogger<InMemoryStorageService>>();
    }

    public Task<T?> GetItemAsync<T>(string key)
    {
        // A missing key and a stored value of another type both give default; for example, an int
        // 5 read as string yields null.
        T? output = _keyValuePairs.TryGetValue(key, out object? value) && value is T t ? t : default;

        return Task.FromResult(output);
    }

    public Task RemoveItemAsync(string key)
    {
        // Removing an absent key only logs an error; it does not throw.
        if (!_keyValuePairs.TryRemove(key, out _))
        {
            _logger.LogError("{service}.{method} Failed to remove value with key: {key}", nameof(InMemoryStorageService), nameof(RemoveItemAsync), key);
        }

        return Task.CompletedTask;
    }

    public Task SetItemAsync(string key, object value)
    {
        // Adds the key, or replaces any existing value, so the last write wins.
        _keyValuePairs.AddOrUpdate(key, value, (existingKey, existingValue) => value);

        return Task.CompletedTask;
    }
}
