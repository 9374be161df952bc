/*
 * Carries licence plate ids and a description for a request typed by IDeleteStockRequest; the
 * class is internal.
 */
using Obdero.Contracts.Frontend.Stock.DeleteStock;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

class DTUnlockStockRequest : IDeleteStockRequest
{
    public IEnumerable<int> LicensePlateIds { get; set; }
    public string Description { get; set; }
}
