/*
 * Request body that DebtorService.UpdateOnlineUserSettingsAsync sends with PUT to update one
 * online user's settings. It carries the same permission flags as DTCreateOnlineUserRequest but
 * has no name, login, password, mobile, email or forced password reset fields, so those cannot
 * change through this request. Each flag is a bool, so a flag left unset is sent as false rather
 * than omitted.
 */
using Obdero.Contracts.Frontend.Debtors.OnlineUsers;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses;

public class DTUpdateOnlineUserSettingsRequest : IUpdateOnlineUserSettingsRequest
{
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
    public bool AllowActivityReport { get; set; }
    public bool AllowTrailerLoadView { get; set; }
}
