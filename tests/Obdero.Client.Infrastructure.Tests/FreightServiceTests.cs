/*
 * Checks the freight-side API services one by one. Each test answers a single route, calls one
 * service method, and asserts both the path, query string or body the client sent and one value of
 * the parsed result. Several tests serialize the result with Erp.Json, so a Contains check proves
 * that a camelCase field in the answer landed on the PascalCase property named in the string.
 */
using ApiServer;
using Obdero.Client.Infrastructure.Services.Api.Consignments;
using Obdero.Client.Infrastructure.Services.Api.ContainerMovements;
using Obdero.Client.Infrastructure.Services.Api.ContainerPreAdvices;
using Obdero.Client.Infrastructure.Services.Api.DriverAssistanceCodes;
using Obdero.Client.Infrastructure.Services.Api.DriverCustomPhotoRequiements;
using Obdero.Client.Infrastructure.Services.Api.Fleets;
using Obdero.Client.Infrastructure.Services.Api.Geofences;
using Obdero.Client.Infrastructure.Services.Api.GpsHistory;
using Obdero.Client.Infrastructure.Services.Api.GpsHistory.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.LinehaulManifests;
using Obdero.Client.Infrastructure.Services.Api.LinehaulManifests.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Runsheets;
using Obdero.Client.Infrastructure.Wrapper;

namespace Obdero.Client.Infrastructure.Tests;

public class FreightServiceTests
{
    [Fact]
    public async Task Consignments()
    {
        await using var erp = await Erp.StartAsync([new("GET", "consignments/7", """{"consignmentId":7,"consignmentNo":"C0007","status":3,"despatchDate":"2025-01-02T00:00:00"}""")]);
        var r = await erp.Get<IConsignmentService>().GetConsignmentByIdAsync(7);
        Assert.Equal("erp/consignments/7", erp.Last.Path);
        Assert.Contains("\"ConsignmentNo\":\"C0007\"", Erp.Json(r.Value));
    }

    [Fact]
    public async Task ContainerMovements()
    {
        await using var erp = await Erp.StartAsync([new("GET", "container-movements", """{"containerMovements":[{"containerNumber":"MSCU1234565","movementId":6}]}""")]);
        var r = await erp.Get<IContainerMovementService>().GetContainerMovementsAsync(1, [2]);
        // The entity id and the one-element branch list become two query parameters, entityId=1
        // and branchId=2. The answer was registered without a query, while the recorded path keeps
        // it.
        Assert.Equal("erp/container-movements?entityId=1&branchId=2", erp.Last.Path);
        Assert.Contains("\"ContainerNumber\":\"MSCU1234565\",\"MovementId\":6", Erp.Json(r.Value));
    }

    [Fact]
    public async Task ContainerPreAdvices()
    {
        // No answer is given, so the test rests only on the DELETE succeeding and on an empty
        // recorded body.
        await using var erp = await Erp.StartAsync([]);
        var r = await erp.Get<IContainerPreAdviceService>().CancelPreAdviceAsync(3);
        Assert.Equal(ResultStatus.Success, r.StatusCode);
        // Method, path and the empty body are compared together in one equality check.
        Assert.Equal(new RecordedRequest("DELETE", "erp/container-pre-advices/3", ""), erp.Last);
    }

    [Fact]
    public async Task CustomPhotoRequirements()
    {
        await using var erp = await Erp.StartAsync([new("GET", "driver-custom-photo-requirements", """{"requirements":[{"customPhotoRequirementId":1,"code":"SEAL","onDelivery":true}]}""")]);
        var r = await erp.Get<ICustomPhotoRequirementService>().GetCustomPhotoRequirementsAsync(2);
        // Only the entity id is passed, yet includeInactive still goes into the query, written as
        // False with a capital letter, as bool.ToString gives it.
        Assert.Equal("erp/driver-custom-photo-requirements?entityId=2&includeInactive=False", erp.Last.Path);
        Assert.Contains("\"Code\":\"SEAL\"", Erp.Json(r.Value));
    }

    [Fact]
    public async Task DriverAssistanceCodes()
    {
        await using var erp = await Erp.StartAsync([new("GET", "driver-assistance-codes", """{"driverAssistanceCodes":[{"driverAssistanceCodeId":1,"code":"TL","description":"Tail lift"}]}""")]);
        var r = await erp.Get<IDriverAssistanceCodeService>().GetDriverAssistanceCodesAsync(2);
        Assert.Equal("erp/driver-assistance-codes?entityId=2&includeInactive=False", erp.Last.Path);
        // CompoundDescription is derived by joining code and description with " - ", so TL and
        // Tail lift give TL - Tail lift.
        Assert.Contains("\"CompoundDescription\":\"TL - Tail lift\"", Erp.Json(r.Value));
    }

    [Fact]
    public async Task Fleets()
    {
        await using var erp = await Erp.StartAsync([new("GET", "fleets/3/details", """{"fleetId":3,"optimisationPalletCapacity":22}""")]);
        var r = await erp.Get<IFleetService>().GetFleetExtendedDetailsByIdAsync(3);
        Assert.Equal("erp/fleets/3/details", erp.Last.Path);
        Assert.Equal(22, r.Value.OptimisationPalletCapacity);
    }

    [Fact]
    public async Task Geofences()
    {
        await using var erp = await Erp.StartAsync([new("GET", "geofences", """{"geofences":[{"id":4,"name":"Yard","holes":[[{"latitude":1,"longitude":2}]]}]}""")]);
        var r = await erp.Get<IGeofenceService>().GetGeofencesAsync(1, false);
        Assert.Equal("erp/geofences?entityId=1&includeInactive=False", erp.Last.Path);
        // Holes is a list of rings, each a list of points, so the nested [[...]] shape must
        // survive into the result.
        Assert.Contains("\"Holes\":[[{\"Latitude\":1,\"Longitude\":2}]]", Erp.Json(r.Value));
    }

    [Fact]
    public async Task GpsHistory()
    {
        await using var erp = await Erp.StartAsync([new("POST", "gps-history/search", "{}")]);
        // A request left at its defaults serializes to {}, and the empty answer still counts as
        // success.
        var r = await erp.Get<IGpsHistoryService>().GetGpsHistoryAsync(new DTSearchDeviceGpsPositionRequest());
        Assert.True(r.HasSucceeded);
        Assert.Equal(new RecordedRequest("POST", "erp/gps-history/search", "{}"), erp.Last);
    }

    [Fact]
    public async Task LinehaulManifests()
    {
        await using var erp = await Erp.StartAsync([new("POST", "linehaul-manifests/7/depart", """{"warningMessage":"Late"}""")]);
        var r = await erp.Get<ILinehaulManifestService>().DepartManifestAsync(7, new DTManifestDepartRequest { DepartDateTimeOffset = new DateTimeOffset(2025, 1, 2, 3, 4, 5, TimeSpan.Zero), DepartedViaMobilityDevice = true });
        Assert.Equal("""{"WarningMessage":"Late"}""", Erp.Json(r.Value));
        // The request body uses camelCase names and writes the DateTimeOffset with its +00:00
        // offset, while the result uses PascalCase names.
        Assert.Equal("""{"departDateTimeOffset":"2025-01-02T03:04:05+00:00","departedViaMobilityDevice":true}""", erp.Last.Body);
    }

    [Fact]
    public async Task Runsheets()
    {
        // This route answers with a bare JSON array rather than an object that wraps one, and the
        // result is the list itself.
        await using var erp = await Erp.StartAsync([new("GET", "runsheets/3/driver-checklists", """[{"driverChecklistId":5,"fleetCode":"T1","accepted":"2025-01-02T03:04:05"}]""")]);
        var r = await erp.Get<IRunsheetService>().GetDriverChecklistsAsync(3);
        Assert.Equal("erp/runsheets/3/driver-checklists", erp.Last.Path);
        Assert.Equal("T1", r.Value.Single().FleetCode);
    }
}
