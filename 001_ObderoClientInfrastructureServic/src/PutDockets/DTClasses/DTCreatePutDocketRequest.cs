/*
 * Describes one put docket to create, sent inside DTCreatePutDocketsRequest to the put-dockets
 * endpoint. It groups header fields, the account owner and warehouse ids, a sender block, optional
 * freight ids and optional container and pre-advice details.
 */
using Obdero.Contracts.Frontend.PutDockets.CreatePutDockets;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.PutDockets.DTClasses
{
    public class DTCreatePutDocketRequest : ICreatePutDocket
    {
        public string Number { get; set; }
        /// <summary>
        /// A plain DateTime, with no offset, unlike the DateTimeOffset values elsewhere in these
        /// types.
        /// </summary>
        public DateTime MovementDate { get; set; }
        public string OrderNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string Reference { get; set; }
        public string Instructions { get; set; }

        public int AccountOwnerId { get; set; }
        public int AccountOwnerRecordTypeId { get; set; }
        public int WarehouseId { get; set; }

        /// <summary>
        /// The sender id is optional; the name and address lines are separate strings on the same
        /// record.
        /// </summary>
        public int? SenderId { get; set; }
        public string SenderName { get; set; }
        public string SenderAddress1 { get; set; }
        public string SenderAddress2 { get; set; }
        public string SenderAddress3 { get; set; }
        public string SenderSuburb { get; set; }
        public string SenderPostCode { get; set; }
        public string SenderState { get; set; }
        public string SenderCountry { get; set; }

        /// <summary>
        /// All three freight ids are nullable, so a docket can be created without freight details.
        /// </summary>
        public int? FreightChargeToId { get; set; }
        public int? FreightServiceId { get; set; }
        public int? FreightCarrierId { get; set; }

        public string ContainerNumber { get; set; }
        public int? ContainerMovementId { get; set; }
        public int? CpaPreAdviceId { get; set; }
    }
}
