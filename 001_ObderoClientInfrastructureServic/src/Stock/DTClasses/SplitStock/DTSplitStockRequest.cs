using Obdero.Contracts.Frontend.Stock.SplitStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.SplitStock;

/// <summary>
/// Holds interface-typed items, so the elements are whatever ILicensePlateToSplit implementations
/// the caller supplies.
/// </summary>
class DTSplitStockRequest : ISplitStockRequest
{
    public IReadOnlyCollection<ILicensePlateToSplit> LicensePlatesToSplit { get; set; }
}
