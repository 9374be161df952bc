/*
 * Storage type of one entity: its name, enabled, system and single-location flags, the double-scan
 * confirm switch, and an optional StorageType enum value.
 */
using Obdero.Contracts.Frontend.Entities.StorageTypes;
using Obdero.ErpShared.Enums.Inventory.Storage;

namespace Obdero.Client.Infrastructure.Services.Api.Entities.Entity.DTClasses.StorageTypes
{
    internal class DTStorageType : IStorageType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool IsSystem { get; set; }
        public bool SingleLocation { get; set; }
        public StorageType? StorageTypeEnum { get; set; }
        public bool AllowDoubleLocationScanToConfirm { get; set; }
        public int EntityId { get; set; }
    }
}
