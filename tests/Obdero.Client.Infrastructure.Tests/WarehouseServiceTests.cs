/*
 * Checks the warehouse-side API services one by one against the local server. Each test registers
 * one answer, calls one method, then asserts the route, query string or exact JSON body the client
 * sent and reads one value back from the typed result. The exact body strings pin down property
 * order, camelCase naming, and that unset filters are sent as null rather than dropped, so
 * renaming or reordering a request property changes what these tests expect.
 */
using ApiServer;
using Obdero.Client.Infrastructure.Services.Api.Dockets;
using Obdero.Client.Infrastructure.Services.Api.GroupPickLabels;
using Obdero.Client.Infrastructure.Services.Api.LicensePlateAudits;
using Obdero.Client.Infrastructure.Services.Api.LicensePlateConsolidations;
using Obdero.Client.Infrastructure.Services.Api.LicensePlates;
using Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.PickAllocations;
using Obdero.Client.Infrastructure.Services.Api.PickDockets;
using Obdero.Client.Infrastructure.Services.Api.PickHeldStock;
using Obdero.Client.Infrastructure.Services.Api.Products;
using Obdero.Client.Infrastructure.Services.Api.PutDockets;
using Obdero.Client.Infrastructure.Services.Api.PutDockets.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.RelocationJobs;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentConfigurations;
using Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs;
using Obdero.Client.Infrastructure.Services.Api.ShippingRecords;
using Obdero.Client.Infrastructure.Services.Api.Stock;
using Obdero.Client.Infrastructure.Services.Api.Stocktakes;
using Obdero.Client.Infrastructure.Services.Api.StorageBins;

namespace Obdero.Client.Infrastructure.Tests;

public class WarehouseServiceTests
{
    [Fact]
    public async Task Dockets()
    {
        await using var erp = await Erp.StartAsync([new("POST", "dockets/12/put-allocations", """{"putAllocationOutcomes":[{"docketItemId":5,"storageBinId":9,"validationSuccessful":true}]}""")]);
        // The dictionary maps docket item 5 to bin 9, and in JSON its int key becomes the string
        // "5".
        var r = await erp.Get<IDocketService>().AllocatePutDocketItemsAsync(12, new Dictionary<int, int?> { [5] = 9 });
        Assert.Equal(new RecordedRequest("POST", "erp/dockets/12/put-allocations", """{"docketItemIdAndBinIds":{"5":9}}"""), erp.Last);
        // A property pattern checks two fields of the single outcome in one assertion.
        Assert.True(r.Value.PutAllocationOutcomes.Single() is { StorageBinId: 9, ValidationSuccessful: true });
    }

    [Fact]
    public async Task GroupPickLabels()
    {
        await using var erp = await Erp.StartAsync([new("GET", "group-pick-labels/GP1/dockets", """{"groupPickLabels":[{"number":"D100"}]}""")]);
        // The label GP1 goes straight into the path as a segment.
        var r = await erp.Get<IGroupPickLabelService>().GetDocketsByGroupPickLabelAsync("GP1");
        Assert.Equal("erp/group-pick-labels/GP1/dockets", erp.Last.Path);
        // The answer's groupPickLabels entries land on GroupPickLabels, each read through Number.
        Assert.Equal("D100", r.Value.GroupPickLabels.Single().Number);
    }

    [Fact]
    public async Task LicensePlateAudits()
    {
        await using var erp = await Erp.StartAsync([new("POST", "license-plate-audits/search", """{"licensePlateAudits":[{"licensePlateAuditId":8,"jobType":1,"baseQuantity":5}]}""")]);
        // Only the warehouse list and licensePlateNumber are given by name, so the other filters
        // go out as null.
        var r = await erp.Get<ILicensePlateAuditService>().SearchLicensePlateAuditsAsync([2], licensePlateNumber: "LP1");
        Assert.Equal(8, r.Value.LicensePlateAudits.Single().LicensePlateAuditId);
        // StartsWith is used because more properties follow licensePlateNumber in the body.
        Assert.StartsWith("""{"warehouseIds":[2],"debtorIds":null,"creditorIds":null,"licensePlateNumber":"LP1",""", erp.Last.Body);
    }

    [Fact]
    public async Task LicensePlateConsolidations()
    {
        await using var erp = await Erp.StartAsync([]);
        var r = await erp.Get<ILicensePlateConsolidationService>().RelocateConsolidationAsync(6, 9);
        Assert.True(r.HasSucceeded);
        // No answer is registered, so the assertion rests on success and on the destination bin
        // appearing in the body as destinationStorageBinId.
        Assert.Equal(new RecordedRequest("POST", "erp/license-plate-consolidations/6/relocate", """{"destinationStorageBinId":9}"""), erp.Last);
    }

    [Fact]
    public async Task LicensePlates()
    {
        await using var erp = await Erp.StartAsync([new("POST", "license-plates/search", """{"licensePlates":[{"licensePlateId":7,"number":"LP1","lastTransactionDateTime":"2025-01-02T03:04:05+10:00"}]}""")]);
        var r = await erp.Get<ILicensePlateService>().SearchLicensePlatesAsync(new DTSearchLicensePlatesRequest { WarehouseIds = [2], LicensePlateNumbers = ["LP1"] });
        // LicensePlateIds was never set, yet it is still sent, as null, after the two filled
        // lists.
        Assert.Equal("""{"warehouseIds":[2],"licensePlateNumbers":["LP1"],"licensePlateIds":null}""", erp.Last.Body);
        // The answer's time is 03:04:05+10:00. An Hour of 3 matches the clock time as written,
        // whereas its UTC value would read 17.
        Assert.True(r.Value.LicensePlates.Single() is { LicensePlateId: 7, LastTransactionDateTime.Hour: 3 });
    }

    [Fact]
    public async Task PickAllocations()
    {
        await using var erp = await Erp.StartAsync([new("POST", "pick-allocations/substitute", """{"substitutedPickAllocations":[{"allocationId":21,"allocatedQuantity":3}]}""")]);
        // The ids are passed as a lazy Select sequence rather than an array, and they still arrive
        // as the array [11,12].
        var r = await erp.Get<IPickAllocationService>().SubstituteAsync(new[] { 11, 12 }.Select(id => id), 7);
        Assert.Equal("""{"pickAllocationIds":[11,12],"licensePlateId":7}""", erp.Last.Body);
        // AllocatedQuantity 3 comes from the one substituted allocation in the answer.
        Assert.Equal(3, r.Value.SubstitutedPickAllocations.Single().AllocatedQuantity);
    }

    [Fact]
    public async Task PickDockets()
    {
        await using var erp = await Erp.StartAsync([new("GET", "pick-dockets/active-groups", """{"pickGroups":[{"label":"G1","dockets":[{"docketId":5,"docketNumber":"D5"}]}]}""")]);
        var r = await erp.Get<IPickDocketService>().GetActiveGroupPicksAsync([2]);
        // A one-element warehouse list gives a single warehouseId parameter.
        Assert.Equal("erp/pick-dockets/active-groups?warehouseId=2", erp.Last.Path);
        // Label comes from the first group's label; the nested dockets are left unasserted.
        Assert.Equal("G1", r.Value.PickGroups.Single().Label);
    }

    [Fact]
    public async Task PickHeldStock()
    {
        await using var erp = await Erp.StartAsync([new("GET", "pick-held-stock", """{"pickHeldStock":[{"licensePlateId":7,"licensePlateNumber":"LP1","quantity":4}]}""")]);
        var r = await erp.Get<IPickHeldStockService>().SearchStockAsync(2, 5, false);
        // Warehouse 2, debtor 5 and the false flag map in order onto warehouseId, debtorId and
        // includeConfirmed, with the flag written as False.
        Assert.Equal("erp/pick-held-stock?warehouseId=2&debtorId=5&includeConfirmed=False", erp.Last.Path);
        Assert.Contains("\"LicensePlateNumber\":\"LP1\"", Erp.Json(r.Value));
    }

    [Fact]
    public async Task Products()
    {
        // The answer is a bare array. The result is that list in its original order, so the base
        // conversions read back as 1 then 12.
        await using var erp = await Erp.StartAsync([new("GET", "products/4/uom-config-sets/6/product-uoms", """[{"id":1,"name":"Each","baseConversion":1},{"id":2,"name":"Carton","baseConversion":12}]""")]);
        var r = await erp.Get<IProductService>().GetProductUomsByConfigSetAsync(4, 6);
        Assert.Equal("erp/products/4/uom-config-sets/6/product-uoms", erp.Last.Path);
        Assert.Equal([1, 12], r.Value.Select(u => u.BaseConversion));
    }

    [Fact]
    public async Task PutDockets()
    {
        await using var erp = await Erp.StartAsync([new("POST", "put-dockets", """{"putDocketIds":[31]}""")]);
        var r = await erp.Get<IPutDocketService>().CreatePutDocketAsync(new DTCreatePutDocketsRequest { PutDockets = [new DTCreatePutDocketRequest { Number = "PD1", WarehouseId = 2 }] });
        // Contains checks only the start of the first docket, whose number is serialized before
        // its other fields.
        Assert.Contains("""{"putDockets":[{"number":"PD1",""", erp.Last.Body);
        // The result serializes to the answer with only the first letter of the name changed, so
        // PutDocketIds holds 31.
        Assert.Equal("""{"PutDocketIds":[31]}""", Erp.Json(r.Value));
    }

    [Fact]
    public async Task RelocationJobs()
    {
        await using var erp = await Erp.StartAsync([new("POST", "relocation-jobs", """{"relocationJobId":11}""")]);
        // The DateTime has no kind set, so it is written without an offset, as
        // 2025-01-02T00:00:00.
        var r = await erp.Get<IRelocationJobService>().CreateJobAsync("RJ1", 2, new DateTime(2025, 1, 2));
        Assert.Equal(11, r.Value.RelocationJobId);
        Assert.Equal("""{"jobNumber":"RJ1","warehouseId":2,"movementDate":"2025-01-02T00:00:00"}""", erp.Last.Body);
    }

    [Fact]
    public async Task ReplenishmentConfigurations()
    {
        await using var erp = await Erp.StartAsync([new("POST", "replenishment-configurations/search", """{"replenishmentConfigurations":[{"id":3,"productCode":"P1","storageBinFullOrder":{"rowOrder":1,"binOrder":4}}]}""")]);
        var r = await erp.Get<IReplenishmentConfigurationService>().SearchReplenishmentConfigurationsAsync(warehouseIds: [2]);
        // Only warehouseIds is passed, so the other filters go out as null and enabled goes out as
        // true.
        Assert.Equal("""{"storageBinIds":null,"productIds":null,"warehouseIds":[2],"accountOwnerIds":null,"accountOwnerRecordTypeId":null,"enabled":true}""", erp.Last.Body);
        // The nested storageBinFullOrder object maps onto its own type, whose BinOrder reads 4.
        Assert.Equal(4, r.Value.ReplenishmentConfigurations.Single().StorageBinFullOrder.BinOrder);
    }

    [Fact]
    public async Task ReplenishmentJobs()
    {
        await using var erp = await Erp.StartAsync([new("GET", "replenishment-jobs/5/allocatable-stock", """{"stockCollection":[{"licensePlateId":7,"baseQuantity":40,"receivedDate":"2025-01-02T00:00:00+00:00"}]}""")]);
        var r = await erp.Get<IReplenishmentJobService>().GetAllocatableStockAsync(5);
        Assert.Equal("erp/replenishment-jobs/5/allocatable-stock", erp.Last.Path);
        // BaseQuantity 40 is read from the single stockCollection entry, whose receivedDate
        // carries an offset.
        Assert.Equal(40, r.Value.StockCollection.Single().BaseQuantity);
    }

    [Fact]
    public async Task ShippingRecords()
    {
        await using var erp = await Erp.StartAsync([new("POST", "shipping-records/reserve-number", """{"reservedShippingNumber":"SR100"}""")]);
        var r = await erp.Get<IShippingRecordService>().ReserveShippingNumberAsync(2);
        // The warehouse id travels in the POST body, not in the path or the query.
        Assert.Equal(new RecordedRequest("POST", "erp/shipping-records/reserve-number", """{"warehouseId":2}"""), erp.Last);
        // The reserved number comes back under the PascalCase name ReservedShippingNumber.
        Assert.Equal("""{"ReservedShippingNumber":"SR100"}""", Erp.Json(r.Value));
    }

    [Fact]
    public async Task Stock()
    {
        await using var erp = await Erp.StartAsync([new("POST", "stock/split", """{"splitLicensePlates":[{"splitLicensePlateId":8,"splitLicensePlateNumber":"LP2","parentLicensePlateId":7,"baseQuantity":5}]}""")]);
        var r = await erp.Get<IStockService>().SplitStockAsync(7, 5, "LP2");
        // One split is sent as a one-item licensePlatesToSplit array carrying plate 7, quantity 5
        // and the new number LP2.
        Assert.Equal("""{"licensePlatesToSplit":[{"licensePlateId":7,"baseQuantity":5,"splitLicensePlateNumber":"LP2"}]}""", erp.Last.Body);
        Assert.Contains("\"SplitLicensePlateId\":8", Erp.Json(r.Value));
    }

    [Fact]
    public async Task Stocktakes()
    {
        await using var erp = await Erp.StartAsync([new("GET", "stocktakes/4/license-plates/7", """{"licensePlateId":7,"observedBaseQuantity":9,"observedAt":"2025-01-02T03:04:05+00:00"}""")]);
        // Both ids go into the path: stocktake 4, then license plate 7.
        var r = await erp.Get<IStocktakeService>().GetObservableStockAsync(4, 7);
        Assert.Equal("erp/stocktakes/4/license-plates/7", erp.Last.Path);
        Assert.Equal(9, r.Value.ObservedBaseQuantity);
    }

    [Fact]
    public async Task StorageBins()
    {
        // sleCapacity is given as a fractional number, 1.5.
        await using var erp = await Erp.StartAsync([new("GET", "storage-bins/detailed", """{"storageBinStatistics":[{"binId":5,"fullLocationName":"A-01-1","sleCapacity":1.5}]}""")]);
        var r = await erp.Get<IStorageBinService>().GetDetailedStorageBinsAsync([2, 3]);
        // Two warehouses repeat the key, as warehouseId=2&warehouseId=3, rather than joining the
        // values in one parameter.
        Assert.Equal("erp/storage-bins/detailed?warehouseId=2&warehouseId=3", erp.Last.Path);
        Assert.Equal("A-01-1", r.Value.StorageBinStatistics.Single().FullLocationName);
    }
}
