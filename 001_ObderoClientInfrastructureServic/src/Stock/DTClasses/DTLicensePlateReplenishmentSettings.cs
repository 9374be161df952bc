/*
 * Carries a license plate's replenishment threshold, target and auto-replenish flag. Unlike its
 * neighbours, it implements no contract interface.
 */
namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTLicensePlateReplenishmentSettings
    {
        public int LicensePlateId { get; set; }
        public string LicensePlateNumber { get; set; }
        public int ThresholdBaseQuantity { get; set; }
        public int TargetBaseQuantity { get; set; }
        public bool AutoReplenish { get; set; }
        public bool IsReplenishment { get; set; }
    }
}
