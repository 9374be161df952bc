/*
 * Request body for updating a shipping record's editable details: receiver, contacts, references,
 * freight, service, subcontractor, instructions, dates, window and timeslot. It has no record id
 * or status, so the record to update must be named outside this object.
 */
using Obdero.Contracts.Frontend.ShippingRecords.UpdateShippingRecord;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.UpdateShippingRecord
{
    /// <summary>
    /// Public, unlike the other DT classes shown, which are internal.
    /// </summary>
    public class DTUpdateShippingRecordRequest : IUpdateShippingRecordRequest
    {
        /// <summary>
        /// Every property is nullable or a reference type except Timeslot, so a default instance
        /// holds nulls and false.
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
        public int? ChargeFreightToDebtorId { get; set; }
        public int? ServiceId { get; set; }
        public int? SubcontractorId { get; set; }
        public string GeneralInstructions { get; set; }
        public string ReceiverInstructions { get; set; }
        /// <summary>
        /// Dates use DateTimeOffset, as in DTShippingRecord, so values copied from a search result
        /// keep their offset.
        /// </summary>
        public DateTimeOffset? DespatchDate { get; set; }
        public DateTimeOffset? DeliveryRequiredDate { get; set; }
        public int? Window { get; set; }
        public bool Timeslot { get; set; }
    }
}
