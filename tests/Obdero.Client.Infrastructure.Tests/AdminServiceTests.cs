using ApiServer;
using Obdero.Client.Infrastructure.Services.Api.AuthenticationSettings;
using Obdero.Client.Infrastructure.Services.Api.Branches;
using Obdero.Client.Infrastructure.Services.Api.Debtors;
using Obdero.Client.Infrastructure.Services.Api.Depots;
using Obdero.Client.Infrastructure.Services.Api.Devices;
using Obdero.Client.Infrastructure.Services.Api.Entities.Entity;
using Obdero.Client.Infrastructure.Services.Api.Entities.EntityFreight;
using Obdero.Client.Infrastructure.Services.Api.FtpSites;
using Obdero.Client.Infrastructure.Services.Api.FtpSites.DTClasses.GetFtpSite;
using Obdero.Client.Infrastructure.Services.Api.FtpUploads;
using Obdero.Client.Infrastructure.Services.Api.HandlingUnitTypes;
using Obdero.Client.Infrastructure.Services.Api.Licenses;
using Obdero.Client.Infrastructure.Services.Api.Notifications;
using Obdero.Client.Infrastructure.Services.Api.Notifications.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.Repository;
using Obdero.Client.Infrastructure.Services.Api.SenderReceivers;
using Obdero.Client.Infrastructure.Services.Api.Sessions;
using Obdero.Client.Infrastructure.Services.Api.ShippingUnits;
using Obdero.Client.Infrastructure.Services.Api.User;
using Obdero.Client.Infrastructure.Services.Api.User.DTClasses;
using Obdero.Client.Infrastructure.Services.Api.UserRoles;
using Obdero.Client.Infrastructure.Services.Authentication;
using Obdero.Client.Infrastructure.Services.ObderoDriver;
using Obdero.Client.Infrastructure.Services.Storage;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.ErpShared.Enums.Devices;
using Obdero.ErpShared.Enums.SenderReceiver;

namespace Obdero.Client.Infrastructure.Tests;

public class AdminServiceTests
{
    [Fact]
    public async Task AuthenticationSettings()
    {
        await using var erp = await Erp.StartAsync([]);
        var r = await erp.Get<IAuthenticationSettingsService>().UpdateAuthenticationSettingsAsync(true);
        Assert.Equal(ResultStatus.Success, r.StatusCode);
        // With no answers, the PUT is kept by the server and answered 200 with no body, which the
        // service must treat as success; the body shows the flag's camelCase name.
        Assert.Equal(new RecordedRequest("PUT", "erp/authentication-settings", """{"disableBasicAuthentication":true}"""), erp.Last);
    }

    [Fact]
    public async Task Authentication()
    {
        await using var erp = await Erp.StartAsync([], login: false);
        var auth = erp.Get<IAuthenticationService>();
        Assert.True((await auth.LoginAsync("ann", "pw", 101)).HasSucceeded);
        Assert.Equal(new RecordedRequest("POST", "erp/sessions", """{"username":"ann","password":"pw","applicationId":101}"""), erp.Last);
        // The token is compared with Erp.Jwt, so the service must store the access token it
        // received and then judge it valid.
        Assert.Equal(Erp.Jwt, (await auth.GetAccessTokenAsync()).Value);
        Assert.True((await auth.IsTokenValidAsync()).Value);
    }

    [Fact]
    public async Task Sessions()
    {
        // Answer paths are given without the "erp/" prefix, while the recorded request paths carry
        // it.
        await using var erp = await Erp.StartAsync([new("POST", "sessions/refresh", """{"accessToken":"A2","refreshToken":"R2"}""")], login: false);
        var r = await erp.Get<ISessionService>().RefreshUserSessionAsync("R1");
        Assert.Equal(new RecordedRequest("POST", "erp/sessions/refresh", """{"refreshToken":"R1"}"""), erp.Last);
        // The refresh body holds only the refresh token passed in, and both returned tokens must
        // be decoded from the camelCase answer.
        Assert.Equal("""{"AccessToken":"A2","RefreshToken":"R2"}""", Erp.Json(r.Value));
    }

    [Fact]
    public async Task User()
    {
        await using var erp = await Erp.StartAsync([]);
        var r = await erp.Get<IUserService>().ChangeCurrentUserPasswordAsync(new DTChangePasswordRequest { PreviousPassword = "old", NewPassword = "new" });
        Assert.True(r.HasSucceeded);
        Assert.Equal(new RecordedRequest("PUT", "erp/users/current/password", """{"previousPassword":"old","newPassword":"new"}"""), erp.Last);
    }

    [Fact]
    public async Task UserRoles()
    {
        // Stored without a query, this answer is the fallback for the request, which carries
        // applicationIds.
        await using var erp = await Erp.StartAsync([new("GET", "user-roles/5/purchase-order-approval-limit", """{"userRolePurchaseOrderApprovalLimits":[{"userRoleId":5,"applicationId":13,"approvalLimit":250.5}]}""")]);
        var r = await erp.Get<IUserRoleService>().GetUserRolePurchaseOrderApprovalLimitAsync(5, [13, 14]);
        // A list parameter becomes one repeated query key per item: [13, 14] gives
        // applicationIds=13&applicationIds=14.
        Assert.Equal("erp/user-roles/5/purchase-order-approval-limit?applicationIds=13&applicationIds=14", erp.Last.Path);
        Assert.Contains("\"ApprovalLimit\":250.5", Erp.Json(r.Value));
    }

    [Fact]
    public async Task Licenses()
    {
        await using var erp = await Erp.StartAsync([new("GET", "applications/ObderoScan/licenses", """{"totalLicenses":12}""")]);
        // The ApplicationId enum goes into the path by name, while branchId and entityId go into
        // the query.
        var r = await erp.Get<ILicenseService>().GetTotalLicensesAsync(1, 2, ErpShared.Enums.ApplicationId.ObderoScan);
        Assert.Equal("erp/applications/ObderoScan/licenses?branchId=1&entityId=2", erp.Last.Path);
        Assert.Equal("""{"TotalLicenses":12}""", Erp.Json(r.Value));
    }

    [Fact]
    public async Task Devices()
    {
        await using var erp = await Erp.StartAsync([new("PUT", "devices/9/fleet", "true")]);
        // The stored answer body is the bare JSON literal true, which the service returns as its
        // value.
        var r = await erp.Get<IDeviceService>().AssociateDeviceWithFleetAsync(9, 3, 2, 1, AllocationActiveStatus.Active);
        Assert.True(r.Value);
        // Here the enum AllocationActiveStatus.Active is sent in the body as its number, 1, unlike
        // the query enums in other tests, which go by name.
        Assert.Equal("""{"fleetId":3,"branchId":2,"entityId":1,"allocationActive":1}""", erp.Last.Body);
    }

    [Fact]
    public async Task Branches()
    {
        await using var erp = await Erp.StartAsync([new("GET", "branches", """{"list":[{"branchId":3,"name":"North","postalAddress":{"suburb":"Kew"}}]}""")]);
        var r = await erp.Get<IBranchService>().GetBranchesAsync(true);
        // The bool is written with .NET's ToString casing: true becomes "True".
        Assert.Equal("erp/branches?includeInactive=True", erp.Last.Path);
        // The nested postal address must be decoded too; Suburb appears only there.
        Assert.Contains("\"Suburb\":\"Kew\"", Erp.Json(r.Value.List.Single()));
    }

    [Fact]
    public async Task Depots()
    {
        await using var erp = await Erp.StartAsync([new("GET", "depots/4/geofence", """{"id":8,"name":"Yard","depotId":4,"shell":[{"latitude":-37.8,"longitude":144.9}]}""")]);
        var r = await erp.Get<IDepotService>().GetDepotGeofenceAsync(4);
        Assert.Equal("erp/depots/4/geofence", erp.Last.Path);
        // The geofence shell is a list of points, and each point's coordinates must survive
        // decoding.
        Assert.Contains("\"Shell\":[{\"Latitude\":-37.8,\"Longitude\":144.9}]", Erp.Json(r.Value));
    }

    [Fact]
    public async Task Entity()
    {
        await using var erp = await Erp.StartAsync([new("GET", "entities/4/warehouse-settings", """{"entityId":4,"allowServiceChargesOnDevice":true}""")]);
        var r = await erp.Get<IEntityService>().GetWarehouseSettingsAsync(4);
        Assert.Equal("erp/entities/4/warehouse-settings", erp.Last.Path);
        Assert.True(r.Value.AllowServiceChargesOnDevice);
    }

    [Fact]
    public async Task EntityFreightSettings()
    {
        await using var erp = await Erp.StartAsync([new("GET", "entities/5/freight-settings", """{"entityId":5,"enableManifestAutoArrive":true}""")]);
        // default is passed for the second argument; the test asserts only the path and one flag.
        var r = await erp.Get<IEntityFreightSettingsService>().GetFreightEntitySettingsAsync(5, default);
        Assert.Equal("erp/entities/5/freight-settings", erp.Last.Path);
        Assert.True(r.Value.EnableManifestAutoArrive);
    }

    [Fact]
    public async Task Debtors()
    {
        await using var erp = await Erp.StartAsync([new("GET", "debtors/7/wms-settings", """{"allowManualSubstitution":true,"docketPrefix":"DB"}""")]);
        var r = await erp.Get<IDebtorService>().GetDebtorWmsSettingsAsync(7);
        Assert.Equal("erp/debtors/7/wms-settings", erp.Last.Path);
        Assert.True(r.Value.AllowManualSubstitution);
    }

    [Fact]
    public async Task SenderReceivers()
    {
        await using var erp = await Erp.StartAsync([new("GET", "sender-receivers", "{}")]);
        // An empty JSON object is enough for the call to succeed; only the request shape is
        // checked.
        var r = await erp.Get<ISenderReceiverService>().SearchSenderReceiversAsync(1, [SenderReceiverStatus.Approved]);
        Assert.True(r.HasSucceeded);
        // Unlike the Devices body, the enum list goes into the query by name: Approved gives
        // statuses=Approved.
        Assert.Equal("erp/sender-receivers?entityId=1&statuses=Approved", erp.Last.Path);
    }

    [Fact]
    public async Task ShippingUnits()
    {
        await using var erp = await Erp.StartAsync([new("GET", "shipping-units", """{"shippingUnits":[{"id":4,"name":"Pallet","maxWeight":1000}]}""")]);
        var r = await erp.Get<IShippingUnitsService>().SearchShippingUnitsAsync([1]);
        // When only entity ids are passed, includeInactive is still sent as False.
        Assert.Equal("erp/shipping-units?entityId=1&includeInactive=False", erp.Last.Path);
        Assert.Contains("\"Name\":\"Pallet\",\"MaxWeight\":1000", Erp.Json(r.Value));
    }

    [Fact]
    public async Task HandlingUnitTypes()
    {
        await using var erp = await Erp.StartAsync([new("GET", "entities/2/handling-unit-types", "{}")]);
        var r = await erp.Get<IHandlingUnitTypesService>().GetHandlingUnitTypesAsync(2);
        Assert.True(r.HasSucceeded);
        Assert.Equal("erp/entities/2/handling-unit-types", erp.Last.Path);
    }

    [Fact]
    public async Task Notifications()
    {
        await using var erp = await Erp.StartAsync([]);
        var r = await erp.Get<INotificationService>().EnqueueSmsNotificationAsync(new DTEnqueueSmsNotificationRequest { EntityId = 1, Body = "On its way", PhoneNumber = "0400000000" });
        Assert.True(r.HasSucceeded);
        Assert.Equal("erp/notifications/sms", erp.Last.Path);
        // No answer is stored, so the POST is kept and answered 200 with no body; only the body's
        // two text fields are checked.
        Assert.Contains("\"body\":\"On its way\",\"phoneNumber\":\"0400000000\"", erp.Last.Body);
    }

    [Fact]
    public async Task ObderoDriverApi()
    {
        await using var erp = await Erp.StartAsync([new("POST", "driver-messages", """{"queued":true}""")]);
        // The body string is sent unchanged, and the raw response comes back; the test must
        // dispose it.
        using var response = await erp.Get<IObderoDriverApiService>().PostQueuedMessageAsync("driver-messages", """{"jobId":4}""", HttpMethod.Post);
        Assert.Equal("""{"queued":true}""", await response.Content.ReadAsStringAsync());
        Assert.Equal(new RecordedRequest("POST", "erp/driver-messages", """{"jobId":4}"""), erp.Last);
    }

    [Fact]
    public async Task Repository()
    {
        await using var erp = await Erp.StartAsync([new("GET", "repository-files/12", """{"id":12,"name":"pod","position":{"latitude":-37.8,"longitude":144.9}}""")]);
        var r = await erp.Get<IRepositoryService>().GetRepositoryFileMetadataByIdAsync(12);
        Assert.Equal("erp/repository-files/12", erp.Last.Path);
        Assert.Contains("\"Position\":{\"Latitude\":-37.8,\"Longitude\":144.9}", Erp.Json(r.Value));
    }

    /// <summary>
    /// A 200 answer must be cached, so the second call sends nothing (1 request). A 404 must not be
    /// cached, so both calls reach the server (2 requests).
    /// </summary>
    [Theory]
    [InlineData(200, 1)]
    [InlineData(404, 2)]
    public async Task FtpSites_cached(int status, int requests)
    {
        // For 404, the body is null, so the server sets only the status and writes no content.
        await using var erp = await Erp.StartAsync([new("GET", "ftp-sites/2", status == 200 ? """{"id":2,"name":"Depot","port":21}""" : null, status)]);
        await erp.Get<IFtpSitesService>().GetFtpSiteByIdAsync(2);
        var r = await erp.Get<IFtpSitesService>().GetFtpSiteByIdAsync(2);
        Assert.Equal(requests, erp.Sent.Length);
        // After a 404, the value is null or not a DTFtpSite, and the cast gives null.
        Assert.Equal(status == 200 ? "Depot" : null, (r.Value as DTFtpSite)?.Name);
    }

    [Fact]
    public async Task FtpUploads()
    {
        // Only the two POSTs that hand back ids have answers; the later PUT and DELETE get the
        // server's default 200 for writes.
        await using var erp = await Erp.StartAsync([new("POST", "ftp-uploads", """{"ftpUploadId":5}"""), new("POST", "ftp-uploads/5/files", """{"fileId":8}""")]);
        var r = await erp.Get<IFtpUploadsService>().UploadSingleFileAsync(new MemoryStream("hello"u8.ToArray()), "pod", "txt", 2, 1);
        Assert.True(r.HasSucceeded);
        // The upload takes four requests in this order. The ftpUploadId 5 from the first answer is
        // used in every later path, and the fileId 8 from the second is used in the data path.
        Assert.Equal(["POST erp/ftp-uploads", "POST erp/ftp-uploads/5/files", "PUT erp/ftp-uploads/5/files/8/data", "DELETE erp/ftp-uploads/5/hold"], erp.Sent.Select(q => q.Method + " " + q.Path));
        // Parent fields left unset are still sent, as explicit nulls.
        Assert.Equal("""{"ftpSiteId":2,"entityId":1,"parentId":null,"parentRecordTypeId":null}""", erp.Sent[0].Body);
        // Only the presence of the file's text in the data PUT is checked, not how the bytes are
        // framed.
        Assert.Contains("hello", erp.Sent[2].Body);
    }

    [Fact]
    public async Task Storage_in_memory()
    {
        // No server request is involved; storage is checked on its own.
        await using var erp = await Erp.StartAsync([], login: false);
        var storage = erp.Get<IStorageService>();
        await storage.SetItemAsync("k", "a");
        await storage.SetItemAsync("k", "b");
        // The second Get must see the value set through the first, and the later set must
        // overwrite the earlier one.
        Assert.Equal("b", await erp.Get<IStorageService>().GetItemAsync<string>("k"));
        // Reading the stored string "b" as an int gives 0, the type's default, rather than an
        // error.
        Assert.Equal(0, await storage.GetItemAsync<int>("k"));
        await storage.RemoveItemAsync("k");
        // Removing a key that is already gone must not throw; a missing key then reads as null.
        await storage.RemoveItemAsync("k");
        Assert.Null(await storage.GetItemAsync<string>("k"));
    }
}
