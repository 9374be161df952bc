/*
 * Declares a single search over license plate audit records, with results wrapped as
 * DTLicensePlateAudits.
 */
using Obdero.Client.Infrastructure.Services.Api.LicensePlateAudits.DTClasses.SearchLicensePlateAudits;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.ErpShared.Enums.Inventory.LicensePlate;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlateAudits
{
    public interface ILicensePlateAuditService
    {
        /// <summary>
        /// Only warehouseIds is required, and every other filter defaults to null. The filters
        /// cover debtors, creditors, a date range, audit job types, units of measure, job and
        /// docket fields, batch, serial, SSCC, products, product groups, account owners and a
        /// third-party reference. Start and end dates are DateTimeOffset values, and resultLimit is
        /// a nullable int. Pick-put and handling units can be filtered twice, once by UOM ids and
        /// once by product UOM ids.
        /// </summary>
        Task<IResult<DTLicensePlateAudits>> SearchLicensePlateAuditsAsync(
            IEnumerable<int> warehouseIds,
            IEnumerable<int> debtorIds = null,
            IEnumerable<int> creditorIds = null,
            string licensePlateNumber = null,
            DateTimeOffset? startDate = null,
            DateTimeOffset? endDate = null,
            IEnumerable<AuditJobType> auditJobTypes = null,
            IEnumerable<int> pickPutUomIds = null,
            IEnumerable<int> handlingUomIds = null,
            int? jobId = null,
            string docketInvoiceNumber = null,
            int? docketSenderReceiverId = null,
            string docketNumber = null,
            string docketOrderNumber = null,
            string docketReference = null,
            string batch = null,
            string serial = null,
            string sscc = null,
            IEnumerable<int> productIds = null,
            IEnumerable<int> productGroupIds = null,
            IEnumerable<string> productGroupNames = null,
            IEnumerable<string> productCodes = null,
            IEnumerable<string> accountOwnerNames = null,
            string thirdPartyReference = null,
            int? resultLimit = null,
            IEnumerable<int> pickPutProductUomIds = null,
            IEnumerable<int> handlingProductUomIds = null,
            CancellationToken cancelToken = default);
    }
}
