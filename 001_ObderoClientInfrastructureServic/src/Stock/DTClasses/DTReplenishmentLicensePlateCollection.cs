/*
 * Wraps the list of replenishment license plates and exposes it through
 * IReplenishmentLicensePlateCollection.
 */
using Obdero.Contracts.Frontend.Stock.GetReplenishmentLicensePlate;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTReplenishmentLicensePlateCollection : IReplenishmentLicensePlateCollection
    {
        public List<DTReplenishmentLicensePlate> LicensePlates { get; set; }
        /// <summary>
        /// Returns the same list instance as the interface sequence.
        /// </summary>
        IEnumerable<IReplenishmentLicensePlate> IReplenishmentLicensePlateCollection.LicensePlates => this.LicensePlates;
    }
}
