/*
 * Holds the filters for a license plate audit search behind ISearchLicensePlateAuditsRequest.
 * These are id and name lists for warehouses, debtors, creditors, owners, products, product groups
 * and units of measure, plus free-text docket, batch, serial, SSCC and reference fields. It also
 * carries audit job types, an optional date range and job id, and an optional result limit.
 */
using Obdero.Contracts.Frontend.LicensePlateAudits.SearchLicensePlateAudits;
using Obdero.ErpShared.Enums.Inventory.LicensePlate;

using System;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlateAudits.DTClasses.SearchLicensePlateAudits
{
    class DTSearchLicensePlateAuditsRequest : ISearchLicensePlateAuditsRequest
    {
        public IEnumerable<int> WarehouseIds { get; set; }

        public IEnumerable<int> DebtorIds { get; set; }

        public IEnumerable<int> CreditorIds { get; set; }

        public string LicensePlateNumber { get; set; }

        /// <summary>
        /// Both bounds are nullable, so a range may be open at either end or absent.
        /// </summary>
        public DateTimeOffset? StartDate { get; set; }

        public DateTimeOffset? EndDate { get; set; }

        public IEnumerable<AuditJobType> AuditJobTypes { get; set; }

        public IEnumerable<int> PickPutUomIds { get; set; }

        public IEnumerable<int> HandlingUomIds { get; set; }

        public IEnumerable<int> ProductIds { get; set; }

        public IEnumerable<string> ProductCodes { get; set; }

        public IEnumerable<int> ProductGroupIds { get; set; }

        public IEnumerable<string> ProductGroupNames { get; set; }

        public IEnumerable<string> AccountOwnerNames { get; set; }

        public int? JobId { get; set; }

        public string DocketInvoiceNumber { get; set; }

        public int? DocketSenderReceiverId { get; set; }

        public string DocketNumber { get; set; }

        public string DocketOrderNumber { get; set; }

        public string DocketReference { get; set; }

        public string Batch { get; set; }

        public string Serial { get; set; }

        public string Sscc { get; set; }

        public string ThirdPartyReference { get; set; }

        /// <summary>
        /// Nullable, so a request may carry no limit at all.
        /// </summary>
        public int? ResultLimit { get; set; }

        public IEnumerable<int> PickPutProductUomIds { get; set; }

        public IEnumerable<int> HandlingProductUomIds { get; set; }
    }
}
