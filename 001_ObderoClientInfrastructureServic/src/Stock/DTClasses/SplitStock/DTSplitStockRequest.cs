using Obdero.Contracts.Frontend.Stock.SplitStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.SplitStock;

/// <summary>
/// Holds the concrete items, so that each is written with its fields.
/// </summary>
class DTSplitStockRequest : ISplitStockRequest
{
    public IReadOnlyCollection<DTLicensePlateToSplit> LicensePlatesToSplit { get; set; }
}
