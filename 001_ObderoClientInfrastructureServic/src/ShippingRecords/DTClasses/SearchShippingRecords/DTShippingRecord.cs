/*
 * Represents one shipping record returned by a search. It holds identifiers, status, receiver name
 * and address, caller and site contact details, order, invoice and reference text, freight,
 * service and subcontractor ids, instructions, dates, window and timeslot, and any linked
 * consignment. The fields from ReceiverId to Timeslot have the same names and types as
 * DTUpdateShippingRecordRequest.
 */
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecords;
using Obdero.ErpShared.Enums.Wms.FreightConsolidation;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.SearchShippingRecords
{
    internal class DTShippingRecord : IShippingRecord
    {
        public int ShippingRecordId { get; set; }
        public string Number { get; set; }
        /// <summary>
        /// The status uses the shared freight consolidation enum.
        /// </summary>
        public ShippingRecordStatus Status { get; set; }
        public int WarehouseId { get; set; }
        public int EntityId { get; set; }
        public int DebtorId { get; set; }
        /// <summary>
        /// The receiver id is optional, and the receiver name and address are stored as text beside
        /// it rather than looked up.
        /// </summary>
        public int? ReceiverId { get; set; }
        public string ReceiverName { get; set; }
        public string ReceiverAddress1 { get; set; }
        public string ReceiverAddress2 { get; set; }
        public string ReceiverAddress3 { get; set; }
        public string ReceiverSuburb { get; set; }
        public string ReceiverState { get; set; }
        public string ReceiverPostcode { get; set; }
        public string ReceiverCountry { get; set; }
        public int? ReceiverLocationId { get; set; }
        public string CallerName { get; set; }
        public string CallerPhone { get; set; }
        public string CallerEmail { get; set; }
        public string SiteContactName { get; set; }
        public string SiteContactPhone { get; set; }
        public string SiteContactEmail { get; set; }
        public string Information { get; set; }
        public string OrderNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string Reference { get; set; }
        /// <summary>
        /// The freight debtor, service and subcontractor are each an optional id, with no names
        /// carried here.
        /// </summary>
        public int? ChargeFreightToDebtorId { get; set; }
        public int? ServiceId { get; set; }
        public int? SubcontractorId { get; set; }
        public string GeneralInstructions { get; set; }
        public string ReceiverInstructions { get; set; }
        /// <summary>
        /// Both dates are nullable DateTimeOffset values, so the offset is kept with each time.
        /// </summary>
        public DateTimeOffset? DespatchDate { get; set; }
        public DateTimeOffset? DeliveryRequiredDate { get; set; }
        public int? Window { get; set; }
        public bool Timeslot { get; set; }

        /// <summary>
        /// The linked consignment is given as a nullable id and a number string; the two are set on
        /// their own.
        /// </summary>
        public int? ConsignmentId { get; set; }
        public string ConsignmentNumber { get; set; }
    }
}
