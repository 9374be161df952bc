/*
 * Holds one storage bin's location and activity figures as plain settable properties behind
 * IDetailedStorageBin. StorageBinService asks ToResultAsync to build these inside
 * DTDetailedStorageBinCollection from the detailed storage-bin response. No property is checked or
 * derived here.
 */
using Obdero.Contracts.Frontend.StorageBins;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.StorageBins.DTClasses
{
    public class DTDetailedStorageBin : IDetailedStorageBin
    {
        /// <summary>
        /// The bin is placed by its tier, bay and row, each given with its own id, name and order
        /// value, and by its warehouse id and name.
        /// </summary>
        public int BinId { get; set; }

        public int WarehouseId { get; set; }

        public string WarehouseName { get; set; }

        public string FullLocationName { get; set; }

        public string Barcode { get; set; }

        public bool Enabled { get; set; }

        public string BinName { get; set; }

        public int BinOrder { get; set; }

        public int BinWidth { get; set; }

        /// <summary>
        /// SleCapacity and SleUsed are decimals, so fractional amounts keep their precision, unlike
        /// the integer size fields around them.
        /// </summary>
        public decimal SleCapacity { get; set; }

        public bool CanMixProducts { get; set; }

        public bool IsQuarantined { get; set; }

        public int TierId { get; set; }

        public string TierName { get; set; }

        public int TierHeight { get; set; }

        public int TierOrder { get; set; }

        public int TierWeight { get; set; }

        public int BayId { get; set; }

        public int BayDepth { get; set; }

        public int BayHeight { get; set; }

        public string BayName { get; set; }

        public int BayOrder { get; set; }

        public int BayWidth { get; set; }

        public int RowId { get; set; }

        public string RowName { get; set; }

        public int RowOrder { get; set; }

        public int StorageTypeId { get; set; }

        public string StorageTypeName { get; set; }

        public bool SingleLocation { get; set; }

        /// <summary>
        /// The stocktake and first or last in and out dates are nullable, so a bin with no such
        /// event can carry null instead of a default date.
        /// </summary>
        public DateTimeOffset? LastStocktakeDateTime { get; set; }

        public int InwardsMovementCount { get; set; }

        public int OutwardsMovementCount { get; set; }

        public decimal SleUsed { get; set; }

        public DateTimeOffset? FirstInDate { get; set; }

        public DateTimeOffset? LastInDate { get; set; }

        public DateTimeOffset? FirstOutDate { get; set; }

        public DateTimeOffset? LastOutDate { get; set; }

        public int LicensePlateCount { get; set; }
    }
}
