/*
 * Read model for a debtor's WMS freight consolidation settings, filled from the GET response in
 * DebtorService.GetDebtorWmsFreightConsolidationSettingsAsync and exposed as
 * IDebtorWmsFreightConsolidationSettings. Its properties match the update request field for field.
 */
using Obdero.Contracts.Frontend.Debtors.GetWmsFreightConsolidationSettings;
using Obdero.ErpShared.Enums.Debtor;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses;

internal class DTDebtorWmsFreightConsolidationSettings : IDebtorWmsFreightConsolidationSettings
{
    public bool EnableFreightConsolidation { get; set; }
    /// <summary>
    /// This is nullable, so the settings can carry no default shipping unit.
    /// </summary>
    public int? DefaultShippingUnitId { get; set; }
    public bool AllowMultiDocketConsolidation { get; set; }
    public bool EnableAutoConsolidation { get; set; }
    public WmsFreightConsolidationCalculatedBy AutoConsolidationCalculatedBy { get; set; }
    public bool AllowCrossProductGroupConsolidation { get; set; }
    public bool AllowCrossProductConsolidation { get; set; }
    public bool AllowCrossBatchConsolidation { get; set; }
    public bool AllowCrossDateConsolidation { get; set; }
    public bool AllowConfirmOnDocketConfirm { get; set; }
    public bool SsccAllowCrossFieldConsolidation { get; set; }
}
