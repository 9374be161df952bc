/*
 * Request body that DebtorService.CreateOnlineUserAsync posts as JSON to create an online user for
 * a debtor. It carries identity, credentials, optional contact details and a set of permission
 * flags. Every flag is a plain bool, so any flag left unset is sent as false.
 */
using Obdero.Contracts.Frontend.Debtors.OnlineUsers;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses;

public class DTCreateOnlineUserRequest : ICreateOnlineUserRequest
{
    /// <summary>
    /// FullName, LoginName and Password start as null despite their non-nullable types. The
    /// null-forgiving initializer only silences the compiler, so callers must set all three before
    /// posting.
    /// </summary>
    public string FullName { get; set; } = null!;
    public string LoginName { get; set; } = null!;
    public string Password { get; set; } = null!;
    public bool AllowConsignmentView { get; set; }
    public bool AllowConsignmentCreation { get; set; }
    public bool DisallowUserDefaults { get; set; }
    public bool AllowBookingCreation { get; set; }
    public bool AllowBookingView { get; set; }
    public bool AllowPrices { get; set; }
    public bool PrintPrices { get; set; }
    public bool AllowToAddSenderReceiver { get; set; }
    public bool AllowConsignmentNumberEntry { get; set; }
    public bool ForceConsignmentNumberEntry { get; set; }
    public bool AllowInvoiceView { get; set; }
    public bool AllowQuotes { get; set; }
    public bool AllowQuickQuotes { get; set; }
    public bool ShowAllGpsPositions { get; set; }
    public bool EnableWms { get; set; }
    public bool AllowViewStockOnHand { get; set; }
    public bool AllowStockOnHandBreakdown { get; set; }
    public bool AllowTrackAndTracemovements { get; set; }
    public bool ManageFrequentAddresses { get; set; }
    public bool DisallowSenderReceiverLookup { get; set; }
    public bool AllowWmsCreateOrders { get; set; }
    public bool AllowWmsUserDefaults { get; set; }
    public bool AllowWmsPrintRates { get; set; }
    public bool AllowWmsViewInvoices { get; set; }
    /// <summary>
    /// Mobile number and email are nullable and may be left out.
    /// </summary>
    public string? MobileNumber { get; set; }
    public string? EmailAddress { get; set; }
    public bool ForcePasswordResetOnNextLogin { get; set; }
    public bool AllowActivityReport { get; set; }
    public bool AllowTrailerLoadView { get; set; }
}
