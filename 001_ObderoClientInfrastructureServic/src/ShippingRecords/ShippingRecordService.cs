/*
 * Wraps the ERP API's shipping record routes: creating and updating records, reserving numbers,
 * selected dockets, units, allocations, additional references, consignments, cancellation and the
 * dataset. Each public method only picks the HTTP verb, route and body in a lambda and hands it to
 * one of two private SendAsync overloads, which take the AUTHENTICATED_ERP client, run the lambda,
 * dispose the response and convert it. The generic overload reads the body into a named DT class
 * and returns it under its contract interface; the untyped one carries only success or failure.
 * Read calls accept a cancellation token; write calls do not.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Extensions;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.CreateConsignment;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.CreateShippingRecord;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.CreateShippingRecordUnitAllocations;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.CreateShippingRecordUnits;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.DeleteShippingRecordUnitAllocations;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetAdditionalReferences;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetSelectedDockets;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetShippingRecordAllocations;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetShippingRecordDataset;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetShippingRecordPickAllocations;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetShippingRecordUnits;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.ReserveShippingNumber;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.SearchShippingRecords;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.UpdateAdditionalReferences;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.UpdateSelectedDockets;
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
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Collections.Specialized;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords;

/// <summary>
/// Each call goes through SendAsync, which turns an exception into a failed result and logs it.
/// </summary>
internal sealed class ShippingRecordService : IShippingRecordService
{
    /// <summary>
    /// Collection route: a POST here creates a record.
    /// </summary>
    private const string _SHIPPING_RECORDS = "shipping-records";
    /// <summary>
    /// Search route; the whole query string fills {0}.
    /// </summary>
    private const string _SEARCH_SHIPPING_RECORDS = "shipping-records?{0}";
    private const string _RESERVE_SHIPPING_NUMBER = "shipping-records/reserve-number";
    /// <summary>
    /// One record by id, used by both the GET and the PUT: id 15 gives "shipping-records/15".
    /// </summary>
    private const string _SHIPPING_RECORD = "shipping-records/{0}";
    private const string _PICK_ALLOCATIONS = "shipping-records/{0}/pick-allocations";
    private const string _SELECTED_DOCKETS = "shipping-records/{0}/selected-dockets";
    private const string _UNITS = "shipping-records/{0}/units";
    /// <summary>
    /// {0} is the record id and {1} the unit id, e.g. (15, 3) gives "shipping-records/15/units/3".
    /// </summary>
    private const string _UNIT = "shipping-records/{0}/units/{1}";
    /// <summary>
    /// Per-unit allocations route, used by both the allocation POST and the allocation DELETE.
    /// </summary>
    private const string _UNIT_ALLOCATIONS = "shipping-records/{0}/units/{1}/allocations";
    /// <summary>
    /// Record-level allocations route, read by GetAllocationsAsync.
    /// </summary>
    private const string _ALLOCATIONS = "shipping-records/{0}/allocations";
    /// <summary>
    /// Action routes such as this one, consignment and cancel are POSTed with no body; the route
    /// alone names the action.
    /// </summary>
    private const string _AUTO_ALLOCATE = "shipping-records/{0}/auto-allocate";
    private const string _ADDITIONAL_REFERENCES = "shipping-records/{0}/additional-references";
    private const string _CONSIGNMENT = "shipping-records/{0}/consignment";
    private const string _CANCEL = "shipping-records/{0}/cancel";
    private const string _DATASET = "shipping-records/{0}/dataset";

    private readonly ILogger<ShippingRecordService> _logger;
    private readonly IHttpClientFactory _httpClientFactory;

    public ShippingRecordService(IServiceProvider serviceProvider)
    {
        _logger = serviceProvider.GetRequiredService<ILogger<ShippingRecordService>>();
        _httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
    }

    /// <summary>
    /// POSTs the request to the collection route and reads the reply as DTCreatedShippingRecord.
    /// </summary>
    public Task<IResult<ICreatedShippingRecord>> CreateShippingRecordAsync(DTCreateShippingRecordRequest createRequest)
        => SendAsync<ICreatedShippingRecord, DTCreatedShippingRecord>(c => c.PostAsJsonAsync(_SHIPPING_RECORDS, createRequest));

    /// <summary>
    /// The untyped SendAsync is chosen because no type arguments are given; the generic one cannot
    /// infer them from the lambda.
    /// </summary>
    public Task<IResult> UpdateShippingRecordAsync(int id, DTUpdateShippingRecordRequest updateRequest)
        => SendAsync(c => c.PutAsJsonAsync(string.Format(_SHIPPING_RECORD, id), updateRequest));

    /// <summary>
    /// The warehouse id travels in a DTReserveShippingNumberRequest body, not in the route.
    /// </summary>
    public Task<IResult<IReservedShippingNumber>> ReserveShippingNumberAsync(int warehouseId)
        => SendAsync<IReservedShippingNumber, DTReservedShippingNumber>(c => c.PostAsJsonAsync(_RESERVE_SHIPPING_NUMBER, new DTReserveShippingNumberRequest { WarehouseId = warehouseId }));

    public Task<IResult<IShippingRecordPickAllocations>> GetShippingRecordPickAllocationsAsync(int shippingRecordId, CancellationToken cancelToken = default)
        => SendAsync<IShippingRecordPickAllocations, DTShippingRecordPickAllocations>(c => c.GetAsync(string.Format(_PICK_ALLOCATIONS, shippingRecordId), cancelToken));

    /// <summary>
    /// One parameter per value, e.g. "shipping-records?warehouseIds=1&amp;numbers=SR1".
    /// </summary>
    public async Task<IResult<IShippingRecordCollection>> SearchShippingRecordsAsync(IEnumerable<int> warehouseIds, IEnumerable<string>? recordNumbers = null, IEnumerable<int>? docketIds = null, CancellationToken cancelToken = default)
    {
        // Null and empty both fail here, before any request is sent and without logging: for null,
        // warehouseIds?.Any() is null, and null != true is true.
        if (warehouseIds?.Any() != true)
        {
            return DTResult<IShippingRecordCollection>.Fail("At least one Warehouse Id is required.");
        }

        // The query is built before SendAsync, outside its try; only the GET itself runs inside
        // it.
        var query = new NameValueCollection();
        query.AddRange("warehouseIds", warehouseIds);
        query.AddRange("numbers", recordNumbers);
        query.AddRange("docketIds", docketIds);
        // Awaited here because the method is async for its early return; CallerMemberName still
        // records SearchShippingRecordsAsync.
        return await SendAsync<IShippingRecordCollection, DTShippingRecordCollection>(c => c.GetAsync(string.Format(_SEARCH_SHIPPING_RECORDS, query.ToQueryString()), cancelToken)).ConfigureAwait(false);
    }

    public Task<IResult<IShippingRecord>> GetShippingRecordByIdAsync(int shippingRecordId, CancellationToken cancelToken = default)
        => SendAsync<IShippingRecord, DTShippingRecord>(c => c.GetAsync(string.Format(_SHIPPING_RECORD, shippingRecordId), cancelToken));

    /// <summary>
    /// docketIds.ToList() runs inside the lambda, so a null list throws within SendAsync's try and
    /// comes back as a failed result.
    /// </summary>
    public Task<IResult> UpdateShippingRecordSelectedDocketsAsync(int shippingRecordId, IEnumerable<int> docketIds)
        => SendAsync(c => c.PutAsJsonAsync(string.Format(_SELECTED_DOCKETS, shippingRecordId), new DTUpdateShippingRecordSelectedDocketsRequest { SelectedDocketIds = docketIds.ToList() }));

    public Task<IResult<IShippingRecordSelectedDocketCollection>> GetShippingRecordSelectedDocketsAsync(int shippingRecordId, CancellationToken cancelToken = default)
        => SendAsync<IShippingRecordSelectedDocketCollection, DTShippingRecordSelectedDocketCollection>(c => c.GetAsync(string.Format(_SELECTED_DOCKETS, shippingRecordId), cancelToken));

    /// <summary>
    /// Asks for count new units of one shipping unit; count is sent as given, with no check here.
    /// </summary>
    public Task<IResult<ICreatedShippingRecordUnits>> CreateShippingRecordUnitsAsync(int shippingRecordId, int shippingUnitId, int count)
        => SendAsync<ICreatedShippingRecordUnits, DTCreatedShippingRecordUnits>(c => c.PostAsJsonAsync(string.Format(_UNITS, shippingRecordId), new { ShippingUnitId = shippingUnitId, Count = count }));

    public Task<IResult<IShippingRecordUnits>> GetShippingRecordUnitsAsync(int shippingRecordId, CancellationToken cancelToken = default)
        => SendAsync<IShippingRecordUnits, DTShippingRecordUnits>(c => c.GetAsync(string.Format(_UNITS, shippingRecordId), cancelToken));

    public Task<IResult<Obdero.Contracts.Frontend.ShippingRecords.CreateShippingRecordUnitAllocations.ICreatedAllocations>> CreateShippingRecordUnitAllocationsAsync(int shippingRecordId, int shippingRecordUnitId, IEnumerable<(int PickAllocationId, int BaseQuantity)> allocationsToCreate)
    {
        // Tuple element names exist only at compile time and ValueTuple keeps its values in
        // fields, which System.Text.Json skips by default, so without this copy each pair would go
        // out as {}; (PickAllocationId: 4, BaseQuantity: 10) is sent as
        // {"pickAllocationId":4,"baseQuantity":10}. This runs before SendAsync, so a null
        // allocationsToCreate throws to the caller instead of becoming a failed result.
        var request = new { Allocations = allocationsToCreate.Select(a => new { a.PickAllocationId, a.BaseQuantity }).ToList() };
        // The contract is written out in full because two ICreatedAllocations interfaces exist;
        // DTCreatedAllocations implements both, and AutoAllocateAsync uses the other one.
        return SendAsync<Obdero.Contracts.Frontend.ShippingRecords.CreateShippingRecordUnitAllocations.ICreatedAllocations, DTCreatedAllocations>(c => c.PostAsJsonAsync(string.Format(_UNIT_ALLOCATIONS, shippingRecordId, shippingRecordUnitId), request));
    }

    public Task<IResult<IShippingRecordUnitAllocationCollection>> GetAllocationsAsync(int shippingRecordId, CancellationToken cancelToken = default)
        => SendAsync<IShippingRecordUnitAllocationCollection, DTShippingRecordUnitAllocationCollection>(c => c.GetAsync(string.Format(_ALLOCATIONS, shippingRecordId), cancelToken));

    /// <summary>
    /// Allocation ids go in the body of a DELETE to the same route the allocations were created on;
    /// the list is copied inside the lambda, so a null list becomes a failed result.
    /// </summary>
    public Task<IResult> DeleteAllocationsAsync(int shippingRecordId, int shippingRecordUnitId, IEnumerable<int> allocationIds)
        => SendAsync(c => c.DeleteAsJsonAsync(string.Format(_UNIT_ALLOCATIONS, shippingRecordId, shippingRecordUnitId), new DTDeleteShippingRecordUnitAllocationsRequest { AllocationIds = allocationIds.ToList() }));

    /// <summary>
    /// Deletes one unit; no body and no cancellation token.
    /// </summary>
    public Task<IResult> DeleteShippingRecordUnitAsync(int shippingRecordId, int shippingRecordUnitId)
        => SendAsync(c => c.DeleteAsync(string.Format(_UNIT, shippingRecordId, shippingRecordUnitId)));

    /// <summary>
    /// A POST with null content: the route is the whole request, and the reply is read into the
    /// same DTCreatedAllocations as a manual allocation.
    /// </summary>
    public Task<IResult<Obdero.Contracts.Frontend.ShippingRecords.AutoAllocateShippingRecord.ICreatedAllocations>> AutoAllocateAsync(int shippingRecordId)
        => SendAsync<Obdero.Contracts.Frontend.ShippingRecords.AutoAllocateShippingRecord.ICreatedAllocations, DTCreatedAllocations>(c => c.PostAsync(string.Format(_AUTO_ALLOCATE, shippingRecordId), null));

    public Task<IResult<IShippingRecordAdditionalReferences>> GetAdditionalReferencesAsync(int shippingRecordId, CancellationToken cancelToken = default)
        => SendAsync<IShippingRecordAdditionalReferences, DTShippingRecordAdditionalReferences>(c => c.GetAsync(string.Format(_ADDITIONAL_REFERENCES, shippingRecordId), cancelToken));

    /// <summary>
    /// The references are copied to a list inside the lambda and sent together in one PUT.
    /// </summary>
    public Task<IResult> UpdateAdditionalReferencesAsync(int shippingRecordId, IEnumerable<string> additionalReferences)
        => SendAsync(c => c.PutAsJsonAsync(string.Format(_ADDITIONAL_REFERENCES, shippingRecordId), new DTUpdateAdditionalReferencesRequest { AdditionalReferences = additionalReferences.ToList() }));

    public Task<IResult<ICreatedConsignment>> CreateConsignmentAsync(int shippingRecordId)
        => SendAsync<ICreatedConsignment, DTCreatedConsignment>(c => c.PostAsync(string.Format(_CONSIGNMENT, shippingRecordId), null));

    public Task<IResult> CancelAsync(int shippingRecordId)
        => SendAsync(c => c.PostAsync(string.Format(_CANCEL, shippingRecordId), null));

    public Task<IResult<IShippingRecordDataset>> GetShippingRecordDatasetAsync(int shippingRecordId, CancellationToken cancelToken = default)
        => SendAsync<IShippingRecordDataset, DTShippingRecordDataset>(c => c.GetAsync(string.Format(_DATASET, shippingRecordId), cancelToken));

    /// <summary>
    /// TDT must be a class that implements TResult, so the object ToResultAsync builds can be
    /// returned as the contract type. CallerMemberName fills method with the calling public
    /// method's name, e.g. "GetAllocationsAsync".
    /// </summary>
    private async Task<IResult<TResult>> SendAsync<TResult, TDT>(Func<HttpClient, Task<HttpResponseMessage>> send, [CallerMemberName] string method = "")
        where TDT : class, TResult
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            // The lambda runs inside the try, so exceptions from building the body, sending or
            // cancellation all reach the catch.
            using var response = await send(httpClient).ConfigureAwait(false);
            // Awaited before leaving the using scope, so the response is still open while its body
            // is read.
            return await response.ToResultAsync<TDT>().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // Logs the caller's name from CallerMemberName, not this helper's, so each failure
            // points at the public method.
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(ShippingRecordService), method);
            return DTResult<TResult>.Fail(ex.Message);
        }
    }

    /// <summary>
    /// Same steps as the generic overload, for calls that return no value, only success or failure.
    /// </summary>
    private async Task<IResult> SendAsync(Func<HttpClient, Task<HttpResponseMessage>> send, [CallerMemberName] string method = "")
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(HttpClientNames.AUTHENTICATED_ERP);
            using var response = await send(httpClient).ConfigureAwait(false);
            return await response.ToResultAsync().ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception in {class}.{method}", nameof(ShippingRecordService), method);
            return DTResult.Fail(ex.Message);
        }
    }
}
