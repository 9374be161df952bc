using Obdero.ErpShared.Enums.Docket;
using Obdero.Contracts.Frontend.Dockets.GetDockets;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses
{
    /// <summary>
    /// DTO to deserialise API responses into.
    /// </summary>
    public class DTDocket : IDocket
    {
        /// <inheritdoc cref="IDocket.DocketId" />
        public int DocketId { get; set; }

        /// <inheritdoc cref="IDocket.DocketNumber" />
        public string DocketNumber { get; set; }

        /// <inheritdoc cref="IDocket.AccountOwnerId" />
        public int AccountOwnerId { get; set; }

        /// <inheritdoc cref="IDocket.AccountOwnerRecordTypeId" />
        public int AccountOwnerRecordTypeId { get; set; }

        /// <inheritdoc cref="IDocket.MovementDate" />
        public DateTime MovementDate { get; set; }

        /// <inheritdoc cref="IDocket.WarehouseId" />
        public int WarehouseId { get; set; }

        /// <inheritdoc cref="IDocket.DocketSource" />
        public DocketSource DocketSource { get; set; }

        /// <inheritdoc cref="IDocket.DocketStatus" />
        public DocketStatus DocketStatus { get; set; }

        /// <inheritdoc cref="IDocket.DocketAdminStatus" />
        public DocketAdminStatus DocketAdminStatus { get; set; }

        /// <inheritdoc cref="IDocket.DocketType" />
        public DocketType DocketType { get; set; }
    }
}
