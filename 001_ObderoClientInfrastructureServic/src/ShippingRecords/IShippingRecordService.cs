/*
 * Declares the shipping record calls used by the client. They reserve a number, create and update
 * a record, and select its dockets. They also build units and allocate pick allocations to them,
 * by hand or automatically, and manage additional references. Finally, they create a consignment
 * or cancel the record. Every member except creation, number reservation and search is scoped by a
 * record id. The read calls accept a cancellation token; the create, update, delete, reserve and
 * cancel calls do not.
 */
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.CreateShippingRecord;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.UpdateShippingRecord;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.Contracts.Frontend.ShippingRecords.CreateConsignment;
using Obdero.Contracts.Frontend.ShippingRecords.CreateShippingRecord;
using Obdero.Contracts.Frontend.ShippingRecords.CreateShippingRecordUnits;
using Obdero.Contracts.Frontend.ShippingRecords.GetSelectedDockets;
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordAdditionalReferences;
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordDataset;
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordPickAllocations;
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecords;
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordUnitAllocations;
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordUnits;
using Obdero.Contracts.Frontend.ShippingRecords.ReserveShippingNumber;
using System.Collections.Generic;
using System.Threading;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords;

public interface IShippingRecordService
{
    Task<IResult<ICreatedShippingRecord>> CreateShippingRecordAsync(DTCreateShippingRecordRequest createRequest);
    /// <summary>
    /// Takes the record's id as id, where the other members name it shippingRecordId.
    /// </summary>
    Task<IResult> UpdateShippingRecordAsync(int id, DTUpdateShippingRecordRequest updateRequest);
    Task<IResult<IReservedShippingNumber>> ReserveShippingNumberAsync(int warehouseId);
    Task<IResult<IShippingRecordPickAllocations>> GetShippingRecordPickAllocationsAsync(int shippingRecordId, CancellationToken cancelToken = default);
    /// <summary>
    /// warehouseIds is required; recordNumbers and docketIds are optional filters that default to
    /// null.
    /// </summary>
    Task<IResult<IShippingRecordCollection>> SearchShippingRecordsAsync(IEnumerable<int> warehouseIds, IEnumerable<string> recordNumbers = null, IEnumerable<int> docketIds = null, CancellationToken cancelToken = default);
    Task<IResult<IShippingRecord>> GetShippingRecordByIdAsync(int shippingRecordId, CancellationToken cancelToken = default);
    /// <summary>
    /// GetShippingRecordSelectedDocketsAsync reads back the dockets sent here.
    /// </summary>
    Task<IResult> UpdateShippingRecordSelectedDocketsAsync(int shippingRecordId, IEnumerable<int> docketIds);
    Task<IResult<IShippingRecordSelectedDocketCollection>> GetShippingRecordSelectedDocketsAsync(int shippingRecordId, CancellationToken cancelToken = default);
    /// <summary>
    /// Asks for count units of the given shipping unit on the record, so a count of 3 requests
    /// three.
    /// </summary>
    Task<IResult<ICreatedShippingRecordUnits>> CreateShippingRecordUnitsAsync(int shippingRecordId, int shippingUnitId, int count);
    Task<IResult<IShippingRecordUnits>> GetShippingRecordUnitsAsync(int shippingRecordId, CancellationToken cancelToken = default);
    /// <summary>
    /// Each tuple pairs a pick allocation id with the base quantity for the named unit. The result
    /// type is fully qualified because AutoAllocateAsync returns a different ICreatedAllocations
    /// from the AutoAllocateShippingRecord namespace.
    /// </summary>
    Task<IResult<Obdero.Contracts.Frontend.ShippingRecords.CreateShippingRecordUnitAllocations.ICreatedAllocations>> CreateShippingRecordUnitAllocationsAsync(int shippingRecordId, int shippingRecordUnitId, IEnumerable<(int PickAllocationId, int BaseQuantity)> allocationsToCreate);
    Task<IResult<IShippingRecordUnitAllocationCollection>> GetAllocationsAsync(int shippingRecordId, CancellationToken cancelToken = default);
    /// <summary>
    /// Removes the listed allocation ids within one unit of the record.
    /// </summary>
    Task<IResult> DeleteAllocationsAsync(int shippingRecordId, int shippingRecordUnitId, IEnumerable<int> allocationIds);
    Task<IResult> DeleteShippingRecordUnitAsync(int shippingRecordId, int shippingRecordUnitId);
    /// <summary>
    /// Takes only the record id, unlike CreateShippingRecordUnitAllocationsAsync, which names the
    /// unit and the quantities.
    /// </summary>
    Task<IResult<Obdero.Contracts.Frontend.ShippingRecords.AutoAllocateShippingRecord.ICreatedAllocations>> AutoAllocateAsync(int shippingRecordId);
    Task<IResult<IShippingRecordAdditionalReferences>> GetAdditionalReferencesAsync(int shippingRecordId, CancellationToken cancelToken = default);
    /// <summary>
    /// References are sent as plain strings; GetAdditionalReferencesAsync reads them for the same
    /// record.
    /// </summary>
    Task<IResult> UpdateAdditionalReferencesAsync(int shippingRecordId, IEnumerable<string> additionalReferences);
    Task<IResult<ICreatedConsignment>> CreateConsignmentAsync(int shippingRecordId);
    Task<IResult> CancelAsync(int shippingRecordId);
    Task<IResult<IShippingRecordDataset>> GetShippingRecordDatasetAsync(int shippingRecordId, CancellationToken cancelToken = default);
}
