/*
 * Storage type: an integer id and a flag for confirming by double location scan.
 */
namespace Obdero.Contracts.Frontend.Entities.StorageTypes;

public interface IStorageType
{
    int Id { get; }
    bool AllowDoubleLocationScanToConfirm { get; }
}
