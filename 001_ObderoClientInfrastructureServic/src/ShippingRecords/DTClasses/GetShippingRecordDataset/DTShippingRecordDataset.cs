/*
 * IShippingRecordDataset implementation whose unit list starts empty rather than null until
 * something assigns it.
 */
using Obdero.Contracts.Frontend.ShippingRecords.GetShippingRecordDataset;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.GetShippingRecordDataset;

internal class DTShippingRecordDataset : IShippingRecordDataset
{
    public IReadOnlyCollection<DTShippingRecordUnitDataset> ShippingRecordUnits { get; set; } = [];
}
