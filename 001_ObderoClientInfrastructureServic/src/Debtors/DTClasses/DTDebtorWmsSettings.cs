/*
 * Read model for a debtor's WMS settings, built from the GET response in
 * DebtorService.GetDebtorWmsSettingsAsync. Because the class is internal, callers see it only
 * through IDebtorWmsSettings. It is mostly bool switches, plus enum-valued substitution and
 * order-number rules.
 */
using Obdero.Contracts.Frontend.Debtors.GetWmsSettings;
using Obdero.ErpShared.Enums.Debtor;
using Obdero.ErpShared.Enums.Inventory.Allocation;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses;

internal class DTDebtorWmsSettings : IDebtorWmsSettings
{
    public bool RequirePickedBeforeConfirmed { get; set; }
    public bool AutoQuarantineIncomingStock { get; set; }
    public bool RequireDocketReferenceToConfirmPick { get; set; }
    public bool EnableSscc { get; set; }
    public bool RequireBarcodePerScannedQuantity { get; set; }
    public bool EnforceUniqueSerialScanning { get; set; }
    public bool AutoSelectLicensePlateOnPutaway { get; set; }
    public bool AllowSolteraSerialScanning { get; set; }
    public bool AllowManualSubstitution { get; set; }
    public bool AllowAutomaticSubstitution { get; set; }
    public bool AllowAllocatedSubstitution { get; set; }
    /// <summary>
    /// These three take values of the SubstitutionPermissions enum instead of a bool.
    /// </summary>
    public SubstitutionPermissions AllowDifferentBatch { get; set; }
    public SubstitutionPermissions AllowDifferentSerial { get; set; }
    public SubstitutionPermissions AllowDifferentDateRequirement { get; set; }
    public bool PutDocketRequiresService { get; set; }
    public bool PutDocketRequiresCarrier { get; set; }
    public OrderNumberRequirements RequiresUniqueOrderNumber { get; set; }
    /// <summary>
    /// DocketPrefix is nullable and may be absent from the response.
    /// </summary>
    public string? DocketPrefix { get; set; }
}
