/*
 * Declares the asynchronous contract for warehouse dockets. It covers searching dockets and
 * managing their service charges, allocating put items to bins, and creating, auto-generating and
 * releasing pick allocations. It also moves a docket through confirmation, picking and
 * cancellation. Each operation after the search is keyed by a docket id and returns a task of an
 * IResult, typed where data comes back. Only the search, service charge and pick allocation reads
 * accept a cancellation token.
 */
using Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.AutoAllocatePickDocket;
using Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.AutoAllocatePickDocketItems;
using Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PickAllocations;
using Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.PutAllocations;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.Dockets.GetDockets;
using Obdero.ErpShared.Enums.Docket;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obdero.Client.Infrastructure.Services.Api.Dockets
{
    public interface IDocketService
    {
        /// <summary>
        /// Warehouse ids and docket type are required. Every other filter defaults to null, from
        /// license plate ids and numbers through barcode, product code, SSCC, serial, batch and the
        /// GTIN-8, GTIN-13 and GTIN-14 codes to a nullable container movement id.
        /// </summary>
        Task<IResult<IDocketCollection>> SearchDocketsAsync(
            IEnumerable<int> warehouseIds,
            DocketType docketType,
            IEnumerable<int> licensePlateIds = null,
            IEnumerable<string> licensePlateNumbers = null,
            string barcode = null,
            string productCode = null,
            string sscc = null,
            string serial = null,
            string batch = null,
            string gtin8 = null,
            string gtin13 = null,
            string gtin14 = null,
            int? containerMovementId = default,
            CancellationToken cancelToken = default);

        /// <summary>
        /// deviceOnly is a required flag with no default value.
        /// </summary>
        Task<IResult<DTDocketServiceCharges>> GetDocketServiceChargesAsync(int docketId, bool deviceOnly, CancellationToken cancelToken = default);
        Task<IResult> UpdateDocketServiceChargeQuantityAsync(int docketId, int serviceChargeId, decimal quantity);
        /// <summary>
        /// Maps each docket item id to a bin id, and the bin value is nullable, so an entry may
        /// carry no bin.
        /// </summary>
        Task<IResult<DTPutAllocationOutcomes>> AllocatePutDocketItemsAsync(int docketId, IDictionary<int, int?> docketItemIdAndBinIds);
        /// <summary>
        /// confirmWithoutEdiResponse defaults to false, and MarkDocketAsPickedAsync takes the same
        /// flag with the same default.
        /// </summary>
        Task<IResult> ConfirmDocketAsync(int docketId, bool confirmWithoutEdiResponse = false);
        Task<IResult> MarkDocketAsPickedAsync(int docketId, bool confirmWithoutEdiResponse = false);
        Task<IResult> ConfirmPutDocketItemAsync(int docketId, int docketItemId);
        Task<IResult> PatchDocketItemAsync(int docketId, int docketItemId, DTDocketItemPatch patch);
        Task<IResult<DTDocketDetailedPickAllocationCollection>> GetPickAllocationsAsync(int docketId, CancellationToken cancelToken = default);
        Task<IResult<DTPickAllocations>> CreatePickAllocationAsync(int docketId, DTCreatePickAllocationsRequest request);
        /// <summary>
        /// Takes a sequence of pick allocation ids, so several allocations can be released in one
        /// call, and returns a typed outcome.
        /// </summary>
        Task<IResult<DTPickUnallocations>> UnallocatePickAllocationAsync(int docketId, IEnumerable<int> pickAllocationIds);
        /// <summary>
        /// Auto-allocation can be requested for selected items here or for the whole docket below,
        /// and both return the same collection type.
        /// </summary>
        Task<IResult<DTPickDocketItemAllocationsCollection>> AutoAllocatePickDocketItemsAsync(int docketId, DTAutoAllocatePickDocketItemsRequest request);
        Task<IResult<DTPickDocketItemAllocationsCollection>> AutoAllocatePickDocketAsync(int docketId, DTAutoAllocatePickDocketRequest request);
        /// <summary>
        /// Addresses a single pick allocation within the docket.
        /// </summary>
        Task<IResult> MarkPickAllocationAsPickedAsync(int docketId, int pickAllocationId);
        Task<IResult> CancelDocketAsync(int docketId);
    }
}
