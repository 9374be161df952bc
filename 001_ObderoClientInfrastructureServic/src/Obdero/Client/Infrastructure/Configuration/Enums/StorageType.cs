/*
 * Chooses the IStorageService backend; InMemory has value zero, so it is the default.
 */
namespace Obdero.Client.Infrastructure.Configuration.Enums;

internal enum StorageType
{
    InMemory = 0,
    LocalStorage = 1,
}
