/*
 * Async key-value store: values are set as object, read back typed as T, or removed by string key.
 */
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Storage
{
    public interface IStorageService
    {
        Task SetItemAsync(string key, object value);
        Task<T> GetItemAsync<T>(string key);
        Task RemoveItemAsync(string key);
    }
}
