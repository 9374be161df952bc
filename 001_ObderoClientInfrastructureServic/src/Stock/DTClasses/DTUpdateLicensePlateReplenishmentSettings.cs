/*
 * Holds replenishment settings for one licence plate: threshold and target base quantities and two
 * flags. It implements no contract interface.
 */
namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

public class DTUpdateLicensePlateReplenishmentSettings
{
    public int LicensePlateId { get; set; }
    public int ThresholdBaseQuantity { get; set; }
    public int TargetBaseQuantity { get; set; }
    public bool AutoReplenish { get; set; }
    public bool IsReplenishment { get; set; }
}
