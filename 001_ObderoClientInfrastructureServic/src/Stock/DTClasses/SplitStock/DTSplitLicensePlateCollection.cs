/*
 * Holds split results; IReadOnlyCollection is covariant, so the concrete collection is returned as
 * the contract type with no copy.
 */
using Obdero.Contracts.Frontend.Stock.SplitStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.SplitStock;

class DTSplitLicensePlateCollection : ISplitLicensePlateCollection
{
    public IReadOnlyCollection<DTSplitLicensePlate> SplitLicensePlates { get; set; }

    IReadOnlyCollection<ISplitLicensePlate> ISplitLicensePlateCollection.SplitLicensePlates => SplitLicensePlates;
}
