/*
 * Exposes replenishment license plates as an enumerable sequence of items.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Stock.GetReplenishmentLicensePlate;

public interface IReplenishmentLicensePlateCollection
{
    IEnumerable<IReplenishmentLicensePlate> LicensePlates { get; }
}
