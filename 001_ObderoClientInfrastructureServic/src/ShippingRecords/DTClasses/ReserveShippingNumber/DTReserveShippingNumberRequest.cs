/*
 * Request that names the warehouse for which a shipping number is to be reserved.
 */
using Obdero.Contracts.Frontend.ShippingRecords.ReserveShippingNumber;

namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.ReserveShippingNumber
{
    internal class DTReserveShippingNumberRequest : IReserveShippingNumberRequest
    {
        public int WarehouseId { get; set; }
    }
}
