/*
 * Request body that DebtorService.UpdateDebtorWmsFreightConsolidationSettingsAsync sends with PUT
 * to update a debtor's WMS freight consolidation settings. Its properties mirror
 * DTDebtorWmsFreightConsolidationSettings one for one, so a caller can copy every value across,
 * change some and send the whole set back.
 */
using Obdero.Contracts.Frontend.Debtors.UpdateWmsFreightConsolidationSettings;
using Obdero.ErpShared.Enums.Debtor;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses;

public class DTUpdateDebtorWmsFreightConsolidationSettingsRequest : IUpdateDebtorWmsFreightConsolidationSettingsRequest
{
    public bool EnableFreightConsolidation { get; set; }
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
