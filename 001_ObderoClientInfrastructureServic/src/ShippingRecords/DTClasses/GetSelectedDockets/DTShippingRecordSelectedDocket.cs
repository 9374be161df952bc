/*
 * Describes one docket selected on a shipping record: its ids, number, owner, movement date,
 * warehouse, and the source, status, admin status and type, which are shared enums.
 */
using Obdero.Contracts.Frontend.ShippingRecords.GetSelectedDockets;
using Obdero.ErpShared.Enums.Docket;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetSelectedDockets
{
    internal class DTShippingRecordSelectedDocket : IShippingRecordSelectedDocket
    {
        public int ShippingRecordId { get; set; }
        public int DocketId { get; set; }
        public string DocketNumber { get; set; }
        /// <summary>
        /// The owner is identified by an id paired with a record type id, both plain ints with no
        /// lookup done here.
        /// </summary>
        public int AccountOwnerId { get; set; }
        public int AccountOwnerRecordTypeId { get; set; }
        /// <summary>
        /// A DateTime with no offset, unlike the DateTimeOffset fields used elsewhere in these
        /// shipping record classes.
        /// </summary>
        public DateTime MovementDate { get; set; }
        public int WarehouseId { get; set; }
        public DocketSource DocketSource { get; set; }
        public DocketStatus DocketStatus { get; set; }
        public DocketAdminStatus DocketAdminStatus { get; set; }
        public DocketType DocketType { get; set; }
    }
}
