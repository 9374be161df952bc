/*
 * Seven read-only boolean debtor WMS settings: automatic and manual substitution, serial scanning
 * rules, putaway license plate auto-select, SSCC and picked-before-confirmed.
 */
namespace Obdero.Contracts.Frontend.Debtors.GetWmsSettings;

public interface IDebtorWmsSettings
{
    bool AllowAutomaticSubstitution { get; }
    bool AllowManualSubstitution { get; }
    bool AllowSolteraSerialScanning { get; }
    bool AutoSelectLicensePlateOnPutaway { get; }
    bool EnableSscc { get; }
    bool EnforceUniqueSerialScanning { get; }
    bool RequirePickedBeforeConfirmed { get; }
}
