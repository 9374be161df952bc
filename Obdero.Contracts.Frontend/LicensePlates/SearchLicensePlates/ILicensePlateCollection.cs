/*
 * Exposes license plate search results as an enumerable of ILicensePlate.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.LicensePlates.SearchLicensePlates;

public interface ILicensePlateCollection
{
    IEnumerable<ILicensePlate> LicensePlates { get; }
}
