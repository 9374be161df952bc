/*
 * Internal request item naming the licence plate to split, a base quantity and a number for the
 * split plate.
 */
using Obdero.Contracts.Frontend.Stock.SplitStock;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.SplitStock;

class DTLicensePlateToSplit : ILicensePlateToSplit
{
    public int LicensePlateId { get; set; }
    public int BaseQuantity { get; set; }
    public string SplitLicensePlateNumber { get; set; }
}
