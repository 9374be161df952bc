/*
 * A request body that carries the license plate ids to add as sources to a replenishment job, sent
 * as JSON by the service's add-source call.
 */
using Obdero.Contracts.Frontend.ReplenishmentJobs.AddSourceLicensePlatesToReplenishmentJob;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.ReplenishmentJobs.DTClasses.AddSourceLicensePlates
{
    internal class DTAddSourceLicensePlatesToReplenishmentJobRequest : IAddSourceLicensePlatesToReplenishmentJobRequest
    {
        /// <summary>
        /// Holds the caller's sequence as given, without copying it, and is only set after the
        /// service has rejected a null or empty sequence.
        /// </summary>
        public IEnumerable<int> LicensePlateIds { get; set; }
    }
}
