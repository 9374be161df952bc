/*
 * Internal result item of a split: the split plate's id and number, its parent plate id and its
 * base quantity.
 */
using Obdero.Contracts.Frontend.Stock.SplitStock;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses.SplitStock;

class DTSplitLicensePlate : ISplitLicensePlate
{
    public int SplitLicensePlateId { get; set; }
    public string SplitLicensePlateNumber { get; set; }
    public int ParentLicensePlateId { get; set; }
    public int BaseQuantity { get; set; }
}
