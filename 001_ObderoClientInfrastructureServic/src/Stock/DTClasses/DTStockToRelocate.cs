/*
 * Names one licence plate and the bin id it is to be relocated to.
 */
using Obdero.Contracts.Frontend.Stock.RelocateStock;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses;

public class DTStockToRelocate: IStockToRelocate
{
    public int LicensePlateId { get; set; }
    public int DestinationBinId { get; set; }
}
