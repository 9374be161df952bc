/*
 * Holds one source entry for confirming a replenishment job: a source license plate id and a base
 * quantity.
 */
using Obdero.Contracts.Frontend.ReplenishmentJobs.ConfirmReplenishmentJobs;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.ConfirmReplenishmentJob
{
    /// <summary>
    /// Implementing IConfirmReplenishmentJobItem lets this object be used wherever that contract is
    /// expected.
    /// </summary>
    public class DTReplenishmentJobSource : IConfirmReplenishmentJobItem
    {
        public int SourceLicensePlateId { get; set; }
        /// <summary>
        /// Unset properties keep the int default of zero.
        /// </summary>
        public int BaseQuantity { get; set; }
    }
}
